/*
 * Talks to a usage and update service. It checks for updates or alerts and shows the result in a
 * CheckAlerts window, records usage events, and sends info text. Each call reads the unique key
 * from Config first, and CheckForUpdates and SendInfo write it back afterwards. The usage handler
 * is created lazily and dropped when the wait window is cancelled. The alerts window is static, so
 * every instance shares it.
 */
using System;
using System.Windows;
using SELVARIA.AS.Desktop.Common.Enums; 
using CustomException = DRARAREN.CustomException;

namespace SELVARIA.AS.Desktop.Common
{
    public class WebHandles : IDisposable
    {
        private aSWeb.brireNix aSDWebhandler;
        /// <summary>
        /// Created on first use by each public method, and set to null by the wait window's cancel
        /// handler so the next call builds a new one.
        /// </summary>
        private UsageInfoWzq usageHandler = null;
        WaitWindow waitWindow = null;

        /// <summary>
        /// This class never sets the field back to null, so once a window exists any later
        /// CheckForUpdates call only re-shows it and makes no query.
        /// </summary>
        public static CheckAlerts alertsWindow = null;
        
        /// <summary>
        /// Used with forAlerts true it queries alerts. Otherwise it queries updates and, if that
        /// returns an empty message, queries alerts instead. showWait marks an interactive check:
        /// it shows the wait window, forces the result window, and shows a "no updates" window when
        /// there is no message.
        /// </summary>
        public void CheckForUpdates(string assemblyVersion, bool forAlerts, bool showWait)
        {
            try
            {
                if (alertsWindow != null)
                {
                    alertsWindow.Show();
                    alertsWindow.Activate();
                }
                else
                {
                    if (showWait)
                    {
                        this.StartWait("Checking for Updates...");
                    }

                    // The key read here goes to the service, and the key the service returns is
                    // saved below.
                    long uniqueKey = 0;
                    using (Config config = new Config())
                    {
                        uniqueKey = config.GetUniqueKey();
                    }
                    if (usageHandler == null) usageHandler = new UsageInfoWzq();
                    string itemToGet = "32bit";
                    ConfigKeyNames key = ConfigKeyNames.ChkUpdates;

                    AlertsInfo alertInfo;
                    if (forAlerts)
                    {                            
                       alertInfo =  usageHandler.CheckForAlertsElraNor(Convert.ToInt32(assemblyVersion.Replace(".", string.Empty)), uniqueKey, 2, itemToGet);
                       key = ConfigKeyNames.ShowAlerts;
                    }
                    else
                    {                         
                        alertInfo = usageHandler.CheckForUpdatesElraNor(Convert.ToInt32(assemblyVersion.Replace(".", string.Empty)), uniqueKey, 1, itemToGet);
                        key = ConfigKeyNames.ChkUpdates;                       

                        //Check for alerts, if message is not available for updates, show the message if any, else, show message for no updates

                        if (alertInfo.Message != null)
                        {
                            // An empty update message falls back to an alerts query, which reuses
                            // the key the update call just returned. A null message skips this
                            // fallback and counts as no message below.
                            if (alertInfo.Message.Length < 1)
                            {
                                alertInfo = usageHandler.CheckForAlertsElraNor(Convert.ToInt32(assemblyVersion.Replace(".", string.Empty)), alertInfo.UniqueKey, 2, itemToGet);
                                key = ConfigKeyNames.ShowAlerts;
                            }
                        }
                    }                    
                    
                    // Takes the key from whichever service call ran last and persists it.
                    uniqueKey = alertInfo.UniqueKey;
                    using (Config config = new Config())
                    {
                        config.SetConfigSettings(ConfigKeyNames.UniqueKey, uniqueKey.ToString());
                    }
                    // The wait window is closed before any result window appears.
                    if (waitWindow != null)
                    {
                        waitWindow.Close();
                        waitWindow = null;
                    }

                    if (!string.IsNullOrEmpty(alertInfo.Message))
                    {
                        alertsWindow = new CheckAlerts(key, assemblyVersion);
                        alertsWindow.CurrentAlertInfo = alertInfo;

                        // The window is created for any non-empty message, but it only appears
                        // when GetDefaultSetting returns true or showWait is set; otherwise it
                        // is closed again.
                        if (alertsWindow.GetDefaultSetting() || showWait)
                        {
                            alertsWindow.Show();
                            alertsWindow.Activate();
                        }
                        else
                        {
                            // A window that is never shown would keep the program running.
                            alertsWindow.Close();
                        }
                    }
                    else
                    {
                        // With no message, a silent check shows nothing and an interactive one
                        // shows the no-updates window.
                        if (showWait)
                        {
                            key = ConfigKeyNames.NoUpdates;
                            alertsWindow = new CheckAlerts(key, assemblyVersion);
                            alertsWindow.Show();
                            alertsWindow.Activate();
                        }
                    }
                }          
            }
            catch (System.Exception)
            {
                // The wait window is closed so it does not stay open on failure, and the exception
                // is then rethrown to the caller.
                if (waitWindow != null)
                {
                    waitWindow.Close();
                    waitWindow = null;
                }
                throw;
            }
        }

        /// <summary>
        /// returns version of the application in string format
        /// </summary>
        /// <returns></returns>
        private string GetAssemblyVersion()
        {
            // Also stores the version on Error.Version for logging. It returns an empty string if
            // reading the version fails.
            string assemblyVersion = string.Empty;
            try
            {
                assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                CustomException.Error.Version = assemblyVersion;
            }
            catch (Exception ex)
            {
                CustomException.Error.Show(string.Empty, ex.ToString(), CustomException.Error.MessageMode.Log);
            }
            return assemblyVersion;
        }

        /// <summary>
        /// SaveWZUsageInfoInDB
        /// </summary>
        public void SaveWZUsageInfoInDB(long userId, Enum type)
        {
            // The enum is sent as its underlying integer value through Convert.ToInt32. Any
            // exception reaches the caller unchanged.
            try
            {
                long uniqueKey = 0;
                if (usageHandler == null) usageHandler = new UsageInfoWzq(); 
                using (Config config = new Config())
                {
                    uniqueKey = config.GetUniqueKey();
                }                              
                string assemblyVersion = GetAssemblyVersion();
                string itemToGet = "32bit";                
                usageHandler.SaveWZUsageInfoInDB(userId, Convert.ToInt32(type), assemblyVersion, itemToGet, uniqueKey);
            }
            catch (Exception)
            {
                throw;
            }       
        }

        /// <summary>
        /// Sends the info to the server
        /// </summary>
        /// <param name="assemblyVersion"></param>
        /// <param name="info"></param>
        public void SendInfo(int assemblyVersion, string info)
        {
            // The key is read, sent, and written back, and the LastInfoUpdate time is saved in the
            // local culture's format. If sending fails, the error is logged and not rethrown, and
            // neither setting is written.
            try
            {
                if (usageHandler == null) usageHandler = new UsageInfoWzq();

                long uniqueKey = 0;
                string itemToGet = "32bit";
                using (Config config = new Config())
                {
                    uniqueKey = config.GetUniqueKey();
                }
                usageHandler.SaveWZInfo(info, "Info", assemblyVersion, uniqueKey, itemToGet);
                using (Config config = new Config())
                {
                    config.SetConfigSettings(ConfigKeyNames.UniqueKey, uniqueKey.ToString());
                    config.SetConfigSettings(ConfigKeyNames.LastInfoUpdate, DateTime.Now.ToString());
                }
            }
            catch (Exception ex)
            {
                CustomException.Error.WriteLog("WebHandles:SendInfo", ex.ToString());
            }
        }

        /// <summary>
        /// Initializes the web service.
        /// </summary>
        private void InitializeWebService()
        {
            // Only a client created here is disposed by Dispose.
            aSDWebhandler = new aSWeb.brireNix();
        }

        /// <summary>
        /// Starts the wait.
        /// </summary>
        /// <param name="waitMessage">The wait message.</param>
        private void StartWait(string waitMessage)
        {
            // A closed window can't be shown again, so each check that waits creates its window
            // and cancel handler anew.
            if (waitWindow == null)
            {
                // The cancel handler is attached only when a new window is created, so each window
                // has exactly one subscription.
                waitWindow = new WaitWindow();
                waitWindow.CancelCallEvent += new WaitWindow.CancelCall(waitWindow_CancelCallEvent);
            }
            waitWindow.SetMessage(waitMessage);
            waitWindow.Show();
        }

        /// <summary>
        /// Waits the window_ cancel call event.
        /// </summary>
        private void waitWindow_CancelCallEvent()
        {
            // Cancelling drops the usage handler only if one exists, then disposes, which unhooks
            // and forgets the wait window.
            try
            {
                if (usageHandler != null)
                {
                    usageHandler = null;
                    this.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Destroys this instance.
        /// </summary>
        public void Dispose()
        {
            // Unhooks the cancel handler and forgets the wait window without closing it. It
            // disposes the web client only if one was created, and logs any error instead of
            // throwing.
            try
            {
                if (waitWindow != null)
                {
                    waitWindow.CancelCallEvent -= new WaitWindow.CancelCall(waitWindow_CancelCallEvent);
                    waitWindow = null;
                }
                if (aSDWebhandler != null)
                {
                    aSDWebhandler.Dispose();
                }
            }
            catch (Exception ex)
            {
                CustomException.Error.WriteLog("AS", ex.ToString());
            }
        }

    }
}
