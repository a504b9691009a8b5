/*
 * Holds the state of one capture session and writes its slide data out as XML files.
 * aSDCaptureStruct gathers settings, user and upload details, the PowerPoint application and the
 * slide timings in objSlides. WriteAGN and WriteTranscript both read objSlides, so it must be
 * filled first, and each writes to FileLocation plus a fixed file name. FixTime brings each time
 * string to hours, minutes, seconds and milliseconds before it is written. The remaining classes
 * and structs are plain data holders.
 */
using System;
using System.Collections;
using Microsoft.Office.Interop.PowerPoint;
using System.Xml;
using DRARAREN.CustomException;

namespace garnoRen
{
    /// <summary>
    /// Define the structure
    /// </summary>

    public class aSDCaptureStruct
    {
        public AudioOnlyCapture obj_audioOnlyCapture = null;
        public const Int32 AUDIO_CAPTURE = 0;
        public const Int32 VIDEO_CAPTURE = 1;
        public const Int32 PRE_AUDIO_CAPTURE = 2;
        public const Int32 PRE_VIDEO_CAPTURE = 3;
        public const Int32 SETTING_CAPTURE = 4;

        public staSDMediaCaptureSetting stmediaSettings; //Media Setting Structure     
        public stUserDetails stuserdetails; //User Details Struct
        public stCurrentUploadDetails stCurrentUploadDetails;
        public stSlides objSlides; //Slide Details
        public int RecordStatus = 0;
        public ArrayList arrSlideName;
        public Microsoft.Office.Interop.PowerPoint.Application objPPTApp;
        public string fileToPlayPath = String.Empty;
        public string presentationTitle = String.Empty;
        public string videoDuration = String.Empty;
        public string FileLocation = String.Empty;
        public string ProjectName = string.Empty;
        public Int16 settingFrom = 0;
        public int ffmpegId;
        public Double VideoWidth;
        public Double VideoHeight;

        public enum SettingFrom
        {
            FirstTimeSignIn = 0,
            FromRibbion = 1,
            FromCaptureWindow = 2,
            FromCaptureButton = 3,
            FromShareButton = 4,
            FromUploadHistry = 5
        }

        /// <summary>
        /// objSlides is a struct and is not set here, so its duration and slide array stay null
        /// until assigned.
        /// </summary>
        public aSDCaptureStruct()
        {
            this.stmediaSettings = new staSDMediaCaptureSetting();
            this.arrSlideName = new ArrayList();
            this.stuserdetails = new stUserDetails();
            this.stCurrentUploadDetails = new stCurrentUploadDetails();
        }

        public bool WriteAGN()
        {
            XmlTextWriter objXMLAGN = null;
            try
            {

                // FileLocation is joined without a separator, so it must end with one for the file
                // to land inside that folder. An existing file of that name is overwritten.
                string strFileName = FileLocation + "Prefix.agn";
                objXMLAGN = new XmlTextWriter(strFileName, System.Text.Encoding.UTF8);
                objXMLAGN.Formatting = Formatting.Indented;

                //Writing Header
                objXMLAGN.WriteStartElement("agn");
                objXMLAGN.WriteElementString("creator", "aSDCapture");



                objXMLAGN.WriteStartElement("powerpoint");
                objXMLAGN.WriteElementString("path", "Powerpoint");
                objXMLAGN.WriteEndElement();

                objXMLAGN.WriteStartElement("screenresolution");
                objXMLAGN.WriteElementString("screenwidth", System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width.ToString());
                objXMLAGN.WriteElementString("screenheight", System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height.ToString());
                objXMLAGN.WriteEndElement();

                objXMLAGN.WriteStartElement("slides");
                // Total duration and slide count come from objSlides. If the slide array is null,
                // the call throws, the catch closes the writer and the method returns false.
                objXMLAGN.WriteElementString("totalduration", FixTime(this.objSlides.strDuration));
                objXMLAGN.WriteElementString("totalslides", this.objSlides.objSlide.Length.ToString());

                for (int i = 0; i < this.objSlides.objSlide.Length; i++)
                {
                    objXMLAGN.WriteStartElement("slide");
                    // Slide ids are 1-based positions in the array.
                    objXMLAGN.WriteAttributeString("id", (i + 1).ToString());
                    objXMLAGN.WriteElementString("title", this.objSlides.objSlide[i].strSlideTitle);
                    objXMLAGN.WriteElementString("name", this.objSlides.objSlide[i].strSlideName);
                    objXMLAGN.WriteElementString("start", FixTime(this.objSlides.objSlide[i].strStartTime));

                    string strEndTime;
                    // Each slide ends where the next one begins, and the last ends at the total
                    // duration. With starts "00:05" and "01:10" and a duration of "02:00", slide 1
                    // runs from 00:00:05.000 to 00:01:10.000 and slide 2 ends at 00:02:00.000.
                    if (i < (this.objSlides.objSlide.Length - 1))
                    {
                        strEndTime = this.objSlides.objSlide[i + 1].strStartTime;
                    }
                    else
                    {
                        strEndTime = this.objSlides.strDuration;
                    }
                    objXMLAGN.WriteElementString("end", FixTime(strEndTime));

                    objXMLAGN.WriteEndElement();


                }
                // Only the slides element is ended here; Close then ends the still-open agn root
                // before closing the file.
                objXMLAGN.WriteEndElement();



                //Closing the XML Structure
                objXMLAGN.Close();
                objXMLAGN = null;
                return true;

            }
            catch (Exception)
            {
                if (objXMLAGN != null)
                    objXMLAGN.Close();
                return false;
            }
        }

        public void WriteTranscript()
        {
            XmlTextWriter objXMLTrans = null;
            try
            {

                // Written beside Prefix.agn under the same FileLocation rule, with each slide's
                // title, transcript and speaker notes. Errors are caught after the writer is
                // closed, and the method returns nothing either way.
                string strFileName = FileLocation + "search.xml";
                objXMLTrans = new XmlTextWriter(strFileName, System.Text.Encoding.UTF8);
                objXMLTrans.Formatting = Formatting.Indented;

                //Writing Header
                objXMLTrans.WriteStartElement("Presentation");


                for (int i = 0; i < this.objSlides.objSlide.Length; i++)
                {
                    objXMLTrans.WriteStartElement("slide");
                    objXMLTrans.WriteAttributeString("id", (i + 1).ToString());
                    objXMLTrans.WriteElementString("title", this.objSlides.objSlide[i].strSlideTitle);
                    objXMLTrans.WriteElementString("transcript", this.objSlides.objSlide[i].strSlideTranscript);
                    objXMLTrans.WriteElementString("speakernotes", this.objSlides.objSlide[i].strSlideSpeakerNotes);
                    objXMLTrans.WriteEndElement();


                }

                objXMLTrans.WriteEndElement();



                //Closing the XML Structure
                objXMLTrans.Close();
                objXMLTrans = null;

            }
            catch (Exception)
            {
                if (objXMLTrans != null)
                    objXMLTrans.Close();
            }
        }

        public string FixTime(string strTime)
        {
            // Lengths are measured on the trimmed string. "12:34" has length 5 and becomes
            // "00:12:34", which at length 8 gains ".000". "00:12:34.5678" has length 13 and is cut
            // to "00:12:34.567". Other lengths pass through unchanged. strTime must not be null.
            if (strTime.Trim().Length == 5) strTime = "00:" + strTime;
            if (strTime.Trim().Length > 12) return strTime.Substring(0, 12);
            else if (strTime.Trim().Length == 8) return strTime + ".000";
            else return strTime;
        }
    }

    /// <summary>
    /// Define the class for slide details
    /// </summary>

    public class stSlideInfo
    {
        public Slide objSlide;
        public bool bAnimation;
        public string dtStartTime;
        public ArrayList arrlstAnimation;
        /// <summary>
        /// These status codes are static fields, not constants, so every instance shares them and
        /// they can be changed at run time.
        /// </summary>
        public static int RECORDING = 1;
        public static int PAUSED = 2;
        public static int RERECORD = 3;
        public static int CONTINUE = 4;
        public static int RESTART = 5;
        public int nRecStatus;
        public int nSlideNum;
        public string slideTranscript;
        public string slideSpeakerNotes;
    }

    /// <summary>
    /// Media settings of a capture.
    /// </summary>
    public class staSDMediaCaptureSetting
    {
    }

    /// <summary>
    /// The signed-in account a capture belongs to.
    /// </summary>
    public class stUserDetails
    {
        public long UserId;
        public string UserType = string.Empty;
    }

    /// <summary>
    /// Details of the upload in progress.
    /// </summary>
    public class stCurrentUploadDetails
    {
    }

    /// <summary>
    /// Slide timings of a capture.
    /// </summary>
    public struct stSlides
    {
        public string strDuration;
        /// <summary>
        /// The array sits inside a struct, so copies of stSlides share the same array. WriteAGN and
        /// WriteTranscript use its order as the slide order.
        /// </summary>
        public stSlide[] objSlide;
    }

    /// <summary>
    /// One slide of stSlides.
    /// </summary>
    public struct stSlide
    {
        public string strSlideTitle;
        public string strSlideName;
        /// <summary>
        /// Holds a start time in a form FixTime accepts, such as "mm:ss" or "hh:mm:ss". It also
        /// serves as the previous slide's end time.
        /// </summary>
        public string strStartTime;
        public string strSlideTranscript;
        public string strSlideSpeakerNotes;
    }
}
