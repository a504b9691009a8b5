/*
 * Logs errors to a per-day text file under the user's personal folder and shows them in ErrorUI
 * dialogs. Each Show overload first appends the code and trace through WriteLog, which builds the
 * log path on first use through SetLogPath. Log and LogOnly stop there, while other modes open a
 * modal ErrorUI and return the result it records. ReportOk also hands the whole current log file,
 * read by ReadLog, to the dialog. Windows for code AS_CP_009 are kept in a static field so Close
 * can shut them, and GetUploadErrorDetails reuses ErrorUI's text lookup without showing a window.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;


namespace DRARAREN.CustomException
{
    /// <summary>
    /// Shows Error Dialog
    /// </summary>
    public static class Error
    {
        public enum MessageMode { OK = 0, OKCancel = 1, Yes = 2, YesNo = 3, YesAll = 4, NoAll = 5, YesNoAll = 6, ReportOk = 7, SaveCancel = 8, Log = 9, Exit = 10, LogOnly = 11 }
        public enum MessageResult { OK = 0, Cancel = 1, Yes = 2, No = 3, YesAll = 4, NoAll = 5, Report = 6, Save = 7 }
        public enum MessageType { Information = 0, Error = 1, Exclaimation = 2, Question = 3 }
        
        /// <summary>
        /// Empty until the first WriteLog call or a LogFilePath set fills it; an empty length is
        /// the signal for WriteLog to run SetLogPath.
        /// </summary>
        private static string mLogFilePath = String.Empty;
        /// <summary>
        /// Holds only the latest AS_CP_009 window; each new one replaces the reference, so Close
        /// reaches only that last window.
        /// </summary>
        private static ErrorUI errorNewWindow = null;
        
        /// <summary>
        /// Shows Error Dialog
        /// </summary>
        static public Error.MessageResult Show(string errorCode,  string errorTrace, Error.MessageMode messageMode )
        {
            try
            {
                // Logging comes before the mode check and before any dialog, so every mode leaves
                // a log entry even if the dialog later fails. It also sets mLogFilePath, which
                // ReadLog below depends on.
                WriteLog(errorCode, errorTrace);
                // Log and LogOnly only write the log: no dialog is built.
                if (messageMode == MessageMode.Log || messageMode == MessageMode.LogOnly)
                    return MessageResult.OK;
                ErrorUI winError = null;

                // Both branches build and show the same dialog; the AS_CP_009 branch differs only
                // in storing the window in errorNewWindow so Close can reach it.
                if (errorCode != "AS_CP_009")
                {
                    winError = new ErrorUI(errorCode, errorTrace, String.Empty);
                    winError.CurrentMessageMode = messageMode;

                    if (messageMode == MessageMode.ReportOk)
                        winError.LogString = ReadLog();
                    
                    // ShowDialog returns when the window closes, and only then is
                    // CurrentMessageResult read.
                    winError.ShowDialog();
                    return winError.CurrentMessageResult;
                }
                else
                {
                    errorNewWindow = new ErrorUI(errorCode, errorTrace, String.Empty);
                    errorNewWindow.CurrentMessageMode = messageMode;

                    if (messageMode == MessageMode.ReportOk)
                        errorNewWindow.LogString = ReadLog();

                    errorNewWindow.ShowDialog();

                    return errorNewWindow.CurrentMessageResult;
                }
            }
            catch (Exception ex)
            {
                // Any failure, in logging setup or in the dialog, comes back as OK, so callers
                // cannot tell it from the user pressing OK.
                Console.WriteLine(ex.ToString());
                return MessageResult.OK;
            }
        }

          /// <summary>
        /// Shows Error Dialog
        /// </summary>
        static public Error.MessageResult Show(string errorCode,  string errorTrace, Error.MessageMode messageMode , string formattedMsg )
        {
            try
            {
                WriteLog(errorCode, errorTrace);
                if (messageMode == MessageMode.Log || messageMode == MessageMode.LogOnly)
                    return MessageResult.OK;
                ErrorUI winError = null;

                if (errorCode != "AS_CP_009")
                {
                    // Same flow as the three-argument overload, with formattedMsg passed as an
                    // extra ErrorUI argument.
                    winError = new ErrorUI(errorCode, errorTrace, String.Empty, formattedMsg);
                    winError.CurrentMessageMode = messageMode;

                    if (messageMode == MessageMode.ReportOk)
                        winError.LogString = ReadLog();
                    
                    winError.ShowDialog();
                    return winError.CurrentMessageResult;
                }
                else
                {
                    errorNewWindow = new ErrorUI(errorCode, errorTrace, String.Empty, formattedMsg);
                    errorNewWindow.CurrentMessageMode = messageMode;

                    if (messageMode == MessageMode.ReportOk)
                        errorNewWindow.LogString = ReadLog();

                    errorNewWindow.ShowDialog();

                    return errorNewWindow.CurrentMessageResult;
                }

                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return MessageResult.OK;
            }
        }

        /// <summary>
        /// Shows Error Dialog
        /// </summary>
        static public Error.MessageResult Show(string errorCode, string errorMessageAddOn, string errorTrace, Error.MessageMode messageMode)
        {
            try
            {
                WriteLog(errorCode, errorTrace);
                if (messageMode == MessageMode.Log || messageMode == MessageMode.LogOnly)
                    return MessageResult.OK;
                // errorMessageAddOn fills the third ErrorUI argument that the other overloads
                // leave empty; this overload has no AS_CP_009 branch, so Close cannot reach its
                // windows.
                ErrorUI winError = new ErrorUI(errorCode, errorTrace, errorMessageAddOn);
                winError.CurrentMessageMode = messageMode;

                if (messageMode == MessageMode.ReportOk)
                    winError.LogString = ReadLog();

                winError.ShowDialog();

                return winError.CurrentMessageResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return MessageResult.OK;
            }
        }

        /// <summary>
        /// Does nothing for any other code, or when no AS_CP_009 window has been created yet.
        /// </summary>
        static public void Close(string errorCode)
        {
            if (errorCode == "AS_CP_009")
            {
                if (errorNewWindow != null)
                    errorNewWindow.Close();
            }
        }
        public struct UploadError
        {
            public string ErrorHeading;
            public string ErrorSubHeading;
            public string ErrorDescription;
            public string IconImageSource;

        }
        /// <summary>
        /// The ErrorUI is built only to read its text and icon fields and is never shown. If
        /// anything throws, the struct comes back with the fields set so far and the rest null.
        /// </summary>
        static public UploadError GetUploadErrorDetails(string errorCode, string errorTrace)
        {
            UploadError uploadError = new UploadError();
            try
            {
                WriteLog(errorCode, errorTrace);
                ErrorUI winError = new ErrorUI(errorCode, errorTrace, String.Empty);

                uploadError.ErrorHeading = winError.ErrorHeading;
                uploadError.ErrorDescription = winError.ErrorDescription;
                uploadError.ErrorSubHeading = winError.ErrorSubHeading;
                uploadError.IconImageSource = winError.IconImageSource;
                
                return uploadError;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return uploadError;
            }
        

        }

        public static void WriteLog(string errorCode,string errorTrace)
        {
            FileStream fs = null;
            StreamWriter sw = null;
            // The path is built once per process and later calls reuse it, so the dated file name
            // stays the one from the first write. A path set through LogFilePath skips SetLogPath
            // and its folder creation.
            if (mLogFilePath.Length == 0)
            {
                SetLogPath();
            }
            try
            {

                // An existing file is appended to and a missing one is created. FileShare.Read
                // lets ReadLog or other readers open the file while it is being written.
                if (File.Exists(mLogFilePath))
                {
                    fs = new FileStream(mLogFilePath, FileMode.Append, FileAccess.Write, FileShare.Read);
                }
                else
                {
                    fs = new FileStream(mLogFilePath, FileMode.Create, FileAccess.Write, FileShare.Read);
                }


                sw = new StreamWriter(fs);
                // Each entry is two lines: the local time in the current culture's format, "---"
                // and the code, then the trace as given.
                sw.WriteLine(DateTime.Now + "---" + errorCode);
                sw.WriteLine(errorTrace);
                // The writer is only dropped, never closed, so this Flush is what moves its
                // buffered text into fs before fs.Close in finally; without it the entry could be
                // lost.
                sw.Flush();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
            }
            finally   // Do this irrespective of whether an exception occurs 
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                    if (sw != null)
                    {
                        sw = null;
                    }
                }

            }
            
        }
        /// <summary>
        /// Returns the whole log file as one string, or an empty string if the file is missing or
        /// cannot be read. It does not build the path itself, so it relies on WriteLog having run
        /// first.
        /// </summary>
        private static string ReadLog()
        {
            FileStream fs = null;
            StreamReader sr = null;
            string logs = string.Empty;
            try
            {
                if (File.Exists(mLogFilePath))
                {
                    fs = new FileStream(mLogFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);

                    sr = new StreamReader(fs);
                    logs = sr.ReadToEnd();
                }
                return logs;
            }
            catch (Exception)
            {
                return logs;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                    if (sr != null)
                    {
                        sr = null;
                    }
                }

            }

        }

        private static void SetLogPath()
        {
            // Environment.SpecialFolder.Personal is the user's documents folder on Windows. The
            // subfolder is created if missing, and only then is the file name appended.
            mLogFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ElraNor Recordor\Logs";

            if (!Directory.Exists(mLogFilePath))
            {
                Directory.CreateDirectory(mLogFilePath);
            }

            // Day, month and year are joined with two-digit day and month, so no two days share a
            // file. For example, 5 March 2012 gives "05032012log.txt".
            mLogFilePath = mLogFilePath + @"\" + DateTime.Now.ToString("ddMMyyyy") + "log.txt";
        }

        /// <summary>
        /// Setting this before the first WriteLog replaces the default dated path; setting it to an
        /// empty string makes the next WriteLog rebuild the default.
        /// </summary>
        public static string LogFilePath
        {
            get { return mLogFilePath; }
            set { mLogFilePath = value; }
        }
      
        private static string mVersion;

        public static string Version
        {
            get { return mVersion; }
            set { mVersion = value; }
        }



    }
}
