/*
 * Appends formatted log entries to a file per hour under a caller-supplied folder, in plain text
 * or HTML form. The constructor fixes the format, meaning the extension, separator, line break and
 * colour tags, and both WriteLog overloads build an entry from these and the current time. Each
 * write recomputes the hourly file name, opens the file in append or create mode, writes UTF-8
 * bytes and closes it. When a write throws, the entry and the error message go through
 * WriteInnerLog to a fallback file one folder higher, and failures there are dropped silently.
 */
using System;
using System.IO;
using System.Text;

namespace ALW_ManageLog
{
    public class authorLiveLog : IauthorLiveLog
    {
        #region enumerator
        /// <summary>
        /// Selects both the file extension and whether entries use plain-text or HTML separators
        /// and colouring.
        /// </summary>
        public enum ALW_enmLogType
        {
            Html, Text
        }
        #endregion

        #region private members
        /// <summary>
        /// Path pieces: the folder as given, and the file name that starts with a backslash so the
        /// two can be concatenated directly.
        /// </summary>
        string m_strLogFilesPath, m_strLogFileName, m_LogFileExtension;
        /// <summary>
        /// Formatting tokens chosen once by the constructor and reused by every entry and fallback
        /// message.
        /// </summary>
        string m_strLine, m_strLnBreak, m_strColor, m_strColorEnd;
        static int m_staticLogCounter;
        #endregion

        #region constructors
        /// <summary>
        /// Kept private so an instance always has a folder and format set.
        /// </summary>
        private authorLiveLog() { }
        public authorLiveLog(string p_strLogFilesPath, ALW_enmLogType p_enmFileType)
        {
            // Only Text gives plain output; every other enum value falls to the HTML branch.
            if (p_enmFileType == ALW_enmLogType.Text)
            {
                m_LogFileExtension = ".log";
                m_strLine = "-------------------------------------------------------------------------------" + Environment.NewLine;
                m_strLnBreak = Environment.NewLine;
                m_strColor = "";
                m_strColorEnd = "";
            }
            else
            {
                m_LogFileExtension = ".html";
                m_strLine = "<hr>";
                m_strLnBreak = "<br>";
                m_strColor = "<font color='red'>";
                m_strColorEnd = "</font>";
            }

            m_strLogFilesPath = p_strLogFilesPath;
            // Log plus day, month, two-digit year and hour, so at hour 14 the name ends in 14
            // followed by the extension; every write rebuilds this value.
            m_strLogFileName = "\\Log" + System.DateTime.Now.ToString("ddMMyyHH") + m_LogFileExtension;
            m_staticLogCounter = 1;
        }
        #endregion

        #region interface implementation
        public void WriteLog(string p_strText, string p_strSessionCode, string p_strOtherInfo)
        {
            // Millisecond precision separates entries that land in the same second.
            string strDT = "DateTime: " + System.DateTime.Now.ToString("dd/MM/yy HH:mm:ss:fff");
            try
            {
                // Overwrites the parameter so that both catch blocks log the fully formatted entry
                // rather than the bare message.
                p_strText = m_strLnBreak + m_strLine + strDT + m_strLnBreak + "Session Code: "
                            + p_strSessionCode + m_strLnBreak + "Message: " + p_strText + m_strLnBreak
                            + "OtherInfo: " + p_strOtherInfo;

                // Rebuilt on each call so an entry written after the hour changes opens a new file
                // instead of extending the old one.
                m_strLogFileName = "\\Log" + System.DateTime.Now.ToString("ddMMyyHH") + m_LogFileExtension;

                FileStream fs;

                if (System.IO.File.Exists(m_strLogFilesPath + m_strLogFileName))
                {
                    fs = new FileStream(m_strLogFilesPath + m_strLogFileName, System.IO.FileMode.Append);
                }
                else
                {
                    fs = new FileStream(m_strLogFilesPath + m_strLogFileName, System.IO.FileMode.Create);
                }

                // UTF-8 keeps accented and non-Latin text. The stream is closed even when the
                // write fails.
                using (fs)
                {
                    UTF8Encoding utf8 = new UTF8Encoding();
                    byte[] fileContent = utf8.GetBytes(p_strText);
                    fs.Write(fileContent, 0, fileContent.Length);

                    fs.Flush();
                    fs.Close();
                }
            }
            catch (System.IO.IOException ex)
            {
                // On file I/O errors the formatted entry and the error text go to the fallback
                // file.
                WriteInnerLog("SessionCode: " + p_strSessionCode + m_strLnBreak + "Message: " + p_strText + m_strLnBreak
                    + "LogFileError: " + ex.Message);
            }
            catch (Exception ex)
            {
                // For any other error, writes the entry and then a red-tagged error record as two
                // separate appends.
                WriteInnerLog(p_strText);
                WriteInnerLog(m_strColor + m_strLnBreak + "SessionCode: " + p_strSessionCode + m_strLnBreak + "Message: " +
                    p_strText + m_strLnBreak + "LogFileError: " + ex.Message + m_strColorEnd);
            }
        }

        public void WriteLog(Exception p_expObject, string p_strSessionCode, string p_strOtherInfo)
        {
            string strExceptionLog = "";

            try
            {
                // Message, source, optional inner exception and stack trace are joined with the
                // format's line break.
                strExceptionLog = p_expObject.Message + m_strLnBreak + "Source: " + p_expObject.Source + m_strLnBreak;

                if(p_expObject.InnerException != null)
                    strExceptionLog += "InnerException: " + p_expObject.InnerException.ToString() + m_strLnBreak;
                strExceptionLog += "StackTrace: " + p_expObject.StackTrace;


                string strDT = "DateTime: " + System.DateTime.Now.ToString("dd/MM/yy HH:mm:ss:fff");

                // Unlike text entries, exception entries are wrapped in the colour tags, which are
                // red in HTML and empty in text mode.
                strExceptionLog = m_strColor + m_strLnBreak + m_strLine + strDT + m_strLnBreak + "Session Code: "
                            + p_strSessionCode + m_strLnBreak + "Message: " + strExceptionLog + m_strLnBreak
                            + "OtherInfo: " + p_strOtherInfo + m_strColorEnd;

                m_strLogFileName = "\\Log" + System.DateTime.Now.ToString("ddMMyyHH") + m_LogFileExtension;

                FileStream fs;

                if (System.IO.File.Exists(m_strLogFilesPath + m_strLogFileName))
                    fs = new FileStream(m_strLogFilesPath + m_strLogFileName, System.IO.FileMode.Append);
                else
                    fs = new FileStream(m_strLogFilesPath + m_strLogFileName, System.IO.FileMode.Create);

                using (fs)
                {
                    UTF8Encoding utf8 = new UTF8Encoding();
                    byte[] fileContent = utf8.GetBytes(strExceptionLog);
                    fs.Write(fileContent, 0, fileContent.Length);

                    fs.Flush();
                    fs.Close();
                }
            }
            catch (System.IO.IOException ex)
            {
                WriteInnerLog("SessionCode: " + p_strSessionCode + m_strLnBreak + "Message: " + strExceptionLog + m_strLnBreak
                    + "LogFileError: " + ex.Message);
            }
            catch (Exception ex)
            {
                WriteInnerLog(strExceptionLog);
                // Reports the original exception's message instead of the full built entry, which
                // the line above has already written.
                WriteInnerLog(m_strColor + m_strLnBreak + "SessionCode: " + p_strSessionCode + m_strLnBreak + "Message: " +
                    p_expObject.Message + m_strLnBreak + " LogFileError: " + ex.Message + m_strColorEnd);
            }
        }
        #endregion

        #region help methods/properties
        /// <summary>
        /// Fallback writer used only by the catch blocks, so it must not throw: every error here is
        /// caught and the entry is lost.
        /// </summary>
        void WriteInnerLog(string p_strError)
        {
            try
            {
                FileStream fs;
                // Takes the folder's parent and prefixes the current file name with Inner, so
                // C:\Logs\App gives C:\Logs\InnerLog… with the same hour suffix; a path without a
                // backslash makes Substring throw, and the catch drops the entry.
                string InnerLogFile = m_strLogFilesPath.Substring(0, m_strLogFilesPath.LastIndexOf("\\")) + "\\Inner" + m_strLogFileName.Substring(1);

                if (System.IO.File.Exists(InnerLogFile))
                    fs = new FileStream(InnerLogFile, System.IO.FileMode.Append);
                else
                    fs = new FileStream(InnerLogFile, System.IO.FileMode.Create);

                using (fs)
                {
                    UTF8Encoding utf8 = new UTF8Encoding();
                    byte[] fileContent = utf8.GetBytes(p_strError);
                    fs.Write(fileContent, 0, fileContent.Length);

                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
