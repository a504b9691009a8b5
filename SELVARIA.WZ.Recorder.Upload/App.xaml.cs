using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Shell;

using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.Enums;
using garnoRen;
using WZRecorderUpload.View;


namespace SELVARIA.WZ.Recorder.Upload
{
    public partial class App : Application
    {
        #region Private Members

        /// <summary>
        /// Name under which errors from this starter are logged.
        /// </summary>
        private const string ASDESKTOP_APP = "ElraNor";
        
        internal UsageInfoWZ usageInfoObject;
        
        private enum ShowWindowConstants : int
        {
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 10,
            SW_OTHERUNZOOM = 4,
            SW_OTHERZOOM = 2,
            SW_PARENTCLOSING = 1,
            SW_PARENTOPENING = 3
        }

        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdWindow);
        #endregion

        public App()
        {
            this.Startup += new StartupEventHandler(App_Startup);
            this.Exit += new ExitEventHandler(App_Exit);
        }

        /// <summary>
        /// Called everytime when our application exits
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void App_Exit(object sender, ExitEventArgs e)
        {            
            //Save usage information
            try
            {
                // Usage data exists once App_Startup has loaded it. Otherwise nothing is saved.
                if (usageInfoObject != null)
                    usageInfoObject.Save();
            }
            catch(Exception exp)
            {
                // A failed save is logged so shutdown still finishes.
                DRARAREN.CustomException.Error.WriteLog(ASDESKTOP_APP, exp.ToString());
            }
          
            //Unwire the startup and exit events
            this.Startup -= new StartupEventHandler(App_Startup);
            // Handlers are removed on exit so the application object keeps no references to them
            // after shutdown.
            this.Exit -= new ExitEventHandler(App_Exit);
        }

        /// <summary>
        /// Called everytime when our application starts
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void App_Startup(object sender, StartupEventArgs e)
        {
            string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            try
            {
                usageInfoObject = UsageInfoWZ.Load();
                SingleCaptureWindow.usageInfoObject = usageInfoObject;
                DRARAREN.CustomException.Error.Version = version;
                using (Config config = new Config())
                {
                    // The upload form's category and licence lists are written once, when absent.
                    if (config.GetConfigSettings(ConfigKeyNames.Categories).Length == 0)
                        config.SetConfigSettings(ConfigKeyNames.Categories, "Arts,Business,Education ,Music,Science,Technology");
                    if (config.GetConfigSettings(ConfigKeyNames.License).Length == 0)
                        config.SetConfigSettings(ConfigKeyNames.License, "All rights reserved,Creative Commons Attribution,Creative Commons Attribution-ShareAlike");
                }
                if (new Config().GetSendInfoSettings(ConfigKeyNames.SendInfo, true))
                    usageInfoObject.UploadData();
            }
            catch (Exception exp)
            {
                DRARAREN.CustomException.Error.WriteLog(ASDESKTOP_APP, exp.ToString());
            }

            //If Tags are sent with argument
            if (e.Args != null && e.Args.Length == 2)
            {
                ShowWindows(e.Args[0], e.Args[1]);
                // A mode that opened no window has nothing left to do.
                if (Windows.Count == 0)
                    Shutdown();
            }
            else
            {
                //Start intro window
                Intro objIntro = new Intro();
                // Exactly two arguments are needed for the Explorer modes. Any other count,
                // including none, shows the intro screen.
                objIntro.Show();
                try
                {
                    // The quiet check runs once the intro is shown, so an alerts window it closes
                    // unshown is never the last window.
                    new WebHandles().CheckForUpdates(version, false, false);
                }
                catch (Exception exp)
                {
                    DRARAREN.CustomException.Error.WriteLog(ASDESKTOP_APP, exp.ToString());
                }
            }
         }

        private void ShowWindows(string _windowType,string _parameter)
        {
            // Failures while building tags or opening a window are logged instead of thrown, so a
            // bad argument does not crash startup.
            try
            {
                // The mode letter is case-insensitive. Any mode other than "s" or "u" opens no
                // window.
                switch (_windowType.ToLower())
                {
                    case "s":
                        //Opening as search file window
                        string queryString = CreateSearchTags(_parameter);
                        ShowSearchWindow(queryString);
                        break;

                    case "u":
                        //Opening as upload file window with selected PowerPoint files in explorer
                        ShowUploadWindow(_parameter);
                        break;

                    default:

                        break;
                }
            }
            catch(Exception exp)
            {
                DRARAREN.CustomException.Error.WriteLog(ASDESKTOP_APP, exp.ToString());
            }

        }

        private void ShowUploadWindow(string _pptPathsFile)
        {
            // One PowerPoint path a line; a missing list file throws to ShowWindows, which logs it.
            foreach (string pptFile in File.ReadAllLines(_pptPathsFile))
            {
                if (File.Exists(pptFile.Trim()))
                {
                    SingleCaptureWindow uploadWindow = new SingleCaptureWindow();
                    uploadWindow.Show();
                    uploadWindow.StartUpload(pptFile.Trim());
                }
            }
        }

        /// <summary>
        /// Function to fetch tags from a file name by removing stop words and special characters
        /// </summary>
        /// <param name="pptFile"></param>
        /// <returns></returns>
        private string CreateSearchTags(string pptFile)
        {
            // Split removes these substrings anywhere in the name, not only as whole words, so a
            // name containing "other" loses its "the". Matching is on lowercased text, so every
            // entry must stay lowercase.
            string[] stringToRemove = {" ", "+", "-", "_", "&", ".pptx", ".ppt", ".pps", "of", "with", "and", "for", "the", "when", "tags", "tag" };
            FileInfo objFile = new FileInfo(pptFile);
            // Only the file name part is used, so folders in the path never become tags.
            // RemoveEmptyEntries drops the empty pieces left by adjacent separators, e.g.
            // "Intro_of_Sales.pptx" gives "intro", "sales".
            string[] arrFileName = objFile.Name.ToLower().Split(stringToRemove, StringSplitOptions.RemoveEmptyEntries);
            string tags = "";

            // Pieces are joined with "+", so the example above gives "intro+sales". An empty array
            // returns an empty string.
            for (int i = 0; i < arrFileName.Length; i++)
            {
                if (i != arrFileName.Length - 1)
                {
                    tags = tags + arrFileName[i] + "+";
                }
                else
                {
                    tags += arrFileName[i];
                }
            }
           return tags;
        }

        private void ShowSearchWindow(string queryString)
        {
            try
            {
                // An empty query, such as from a name made only of stop words, is ignored.
                if (!string.IsNullOrEmpty(queryString))
                {
                    System.Diagnostics.Process.Start("http://www.sharing-portal.example/search/?q=" + queryString);
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.ToString());
            }
        }
    }
}
