/*
 * Stores and reads the application's settings in a per-user XML config file, with each setting
 * kept as one appSettings entry whose text packs records separated by "--" and fields separated by
 * "**". Writes go through CreateValueString, which flattens a list of field dictionaries into that
 * text. A SetConfigSettings overload then replaces the entry or appends to it. Reads go through
 * GetConfigSettings and CreateList, which rebuild the dictionaries for the requested key. Both
 * paths unprotect the appSettings section, then protect it again with the DPAPI provider and save
 * it, so even a read rewrites the file. The class also exposes static paths, message texts, a
 * chart color and a wait animation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media.Animation;
using SELVARIA.AS.Desktop.Common.Enums;
using System.Windows.Media;
using DRARAREN.CustomException;

namespace SELVARIA.AS.Desktop.Common
{
    /// <summary>
    /// To hold application level constants.
    /// </summary>
    public class Config : IDisposable
    {
        #region Variables

        /// <summary>
        /// The maximum number of items a page can hold.
        /// </summary>
        public static uint PAGE_ITEM_COUNT = 20;
        public static int App_Version;
        // Gets the back color of the chart.
        private static System.Windows.Media.Color LINE_STYLE = System.Windows.Media.Colors.LightGray;

        /// <summary>
        /// These status texts are public static fields, not constants, so any code can replace them
        /// at run time and every later reader sees the new text.
        /// </summary>
        public static string INSERT_SINGLE_IMAGE = "The selected image has been inserted in slide successfully.";
        public static string INSERT_MULTIPLE_IMAGES = "The selected images have been inserted in slide successfully.";
        public static string INSERT_SINGLE_VIDEO = "The selected video has been inserted in slide successfully.";
        public static string INSERT_MULTIPLE_VIDEOS = "The selected videos have been inserted in slide successfully.";

        public static string INSERT_MULTIPLE_ITEMS = "Selected items has been inserted in slide successfully";
        public static string REMOVE_SINGLE_ITEM = "The selected item has been removed from your collection.";
        public static string REMOVE_MULTIPLE_ITEMS = "The selected items has been removed from your collection.";
        public static string REMOVE_SINGLE_IMAGE = "The selected image has been removed from your collection.";
        public static string REMOVE_MULTIPLE_IMAGES = "The selected images has been removed from your collection.";
        public static string REMOVE_SINGLE_VIDEO = "The selected video has been removed from your collection.";
        public static string REMOVE_MULTIPLE_VIDEOS = "The selected videos has been removed from your collection.";

        public static string NOPPT_Msg = "Application (unknown member) : Invalid request.  There is no active presentation.";
        public static string RECOVEREDPPT_ERROR_MSG = "Presentation (unknown member) : This presentation is read-only and must be saved with a different name.";

        #region paths

        /// <summary>
        /// Where to store all temporary files.
        /// </summary>
        private static string tempPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + "ElraNorRecordor\\";
        /// <summary>
        /// Where to load and save user data configs.
        /// </summary>
        private static string userConfigFilePath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\ElraNor Recordor\\Settings\\wiziqrecordor.config";
        /// <summary>
        /// Where to load and save user data.
        /// </summary>
        private static string userDataFilePath = (Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\ElraNor Recordor\\Settings\\wiziqrecordor.bin");

        /// <summary>
        /// The folder is created on the first access if it is missing, and again on any later
        /// access after it was deleted. The returned path ends with a backslash, so a file name can
        /// be appended directly. CommonApplicationData is shared by all users of the machine.
        /// </summary>
        public static string GetTempPath { get { if (!System.IO.Directory.Exists(Config.tempPath)) { System.IO.Directory.CreateDirectory(tempPath); } return Config.tempPath; } }
        /// <summary>
        /// Returns the fixed path under the per-user roaming ApplicationData folder without
        /// creating the folder or the file.
        /// </summary>
        public static string GetUserDataFilePath { get { return Config.userDataFilePath; } }
        /// <summary>
        /// This is the file every read and write below maps as its configuration. GetConfigSettings
        /// checks that it exists before opening it; the write methods open it without that check.
        /// </summary>
        public static string GetUserConfigFilePath { get { return Config.userConfigFilePath; } }

        /// <summary>
        /// Gets the line style to show on the line graph by default.
        /// </summary>
        public static Color LineStyle
        {
            // Color is a struct, so each caller gets its own copy, and changing that copy does not
            // alter LINE_STYLE.
            get
            {
                return LINE_STYLE;
            }
        }

        /// <summary>
        /// Gets the wait animation to show until back data gets loaded.
        /// </summary>
        public static ColorAnimation WaitAnimation
        {
            get
            {
                // The animation fades from WhiteSmoke to OrangeRed in 500 ms.
                ColorAnimation animation = new ColorAnimation(System.Windows.Media.Colors.WhiteSmoke, System.Windows.Media.Colors.OrangeRed,
                    new System.Windows.Duration(TimeSpan.FromMilliseconds(500)));


                // AutoReverse runs the color back from OrangeRed to WhiteSmoke, so one full cycle
                // takes 1000 ms. RepeatBehavior.Forever keeps it cycling until the animation is
                // stopped or removed.
                animation.AutoReverse = true;
                animation.RepeatBehavior = RepeatBehavior.Forever;
                // A new animation is built on every access, so a caller can change or freeze its
                // instance without affecting other callers.
                return animation;
            }
        }

        #endregion

        #endregion


        #region Methods
        /// <summary>
        /// Reads the Uploads entry and turns it into one dictionary per stored upload; an empty or
        /// missing entry gives an empty list. The null return is reached only if an exception
        /// escapes both helpers, since GetConfigSettings and CreateList each log and return on
        /// their own errors.
        /// </summary>
        public List<Dictionary<SettingFields, string>> GetUploads()
        {
            try
            {
                return CreateList(GetConfigSettings(ConfigKeyNames.Uploads), ConfigKeyNames.Uploads);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Gets the list of media settings
        /// </summary>
        /// <returns>list of media settings</returns>
        public List<Dictionary<SettingFields, string>> GetMediaSettings()
        {
            try
            {
                // An AudioDeviceName record holds a single field, so each dictionary carries only
                // the SettingFields.AudioDeviceName key.
                return CreateList(GetConfigSettings(ConfigKeyNames.AudioDeviceName), ConfigKeyNames.AudioDeviceName);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Gets the mediaupload path information
        /// </summary>
        /// <returns>mediaupload path.</returns>
        public List<Dictionary<SettingFields, string>> GetMediaUploadDetails()
        {
            try
            {
                // Each record has three required fields and optional trailing ones; the
                // MediaUploadDetails case in CreateList shows which keys appear for which record
                // length.
                return CreateList(GetConfigSettings(ConfigKeyNames.MediaUploadDetails), ConfigKeyNames.MediaUploadDetails);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Gets the list of saved recordings
        /// </summary>
        /// <returns>list of recordings.</returns>
        public List<Dictionary<SettingFields, string>> GetVideoUploadDetails()
        {
            try
            {
                // Reads the same CapturePrjDetails entry as GetCaptureList, so both methods return
                // equal lists.
                return CreateList(GetConfigSettings(ConfigKeyNames.CapturePrjDetails), ConfigKeyNames.CapturePrjDetails);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns both search defaults keyed by their ConfigKeyNames. A setting that was never
        /// stored comes back as an empty string rather than a missing key, because
        /// GetConfigSettings returns empty text in that case.
        /// </summary>
        public Dictionary<ConfigKeyNames, string> GetDefaultSearchEngines()
        {
            Dictionary<ConfigKeyNames, string> configInfo = new Dictionary<ConfigKeyNames, string>();

            try
            {
                configInfo.Add(ConfigKeyNames.DefaultImageSearch, GetConfigSettings(ConfigKeyNames.DefaultImageSearch));
                configInfo.Add(ConfigKeyNames.DefaultVideoSearch, GetConfigSettings(ConfigKeyNames.DefaultVideoSearch));
                return configInfo;
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                // On failure the dictionary is returned as filled so far, so it can hold zero, one
                // or both keys.
                return configInfo;
            }
        }

        public Dictionary<SettingFields, string> GetSettingsInfo(ConfigKeyNames optionType)
        {
            Dictionary<SettingFields, string> configInfo = null;

            try
            {
                // Only the first record is kept. For the search-option keys, CreateValueString
                // writes no "--", so their whole setting is that first record.
                List<Dictionary<SettingFields, string>> list = CreateList(GetConfigSettings(optionType), optionType);

                // An empty stored value yields an empty list, so the method returns null rather
                // than an empty dictionary, and callers must check for null.
                if (list != null && list.Count > 0)
                {
                    configInfo = list[0];
                }

                return configInfo;
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());

                return configInfo;
            }
        }

        public List<Dictionary<SettingFields, string>> GetAccounts(out string defaultAccountName)
        {
            List<Dictionary<SettingFields, string>> preAccounts = null;

            try
            {
                preAccounts = CreateList(GetConfigSettings(ConfigKeyNames.Accounts), ConfigKeyNames.Accounts);
                // The default account is kept under its own key, apart from the Accounts list. The
                // DefaultAccount case of CreateValueString writes it as the user ID followed by
                // "--".
                string defaultUserId = GetConfigSettings(ConfigKeyNames.DefaultAccount);

                // A "--" written after the ID by the list overload is dropped.
                if (defaultUserId != null && defaultUserId.Length > 0)
                {
                    // For a stored value "42--", the split gives ["42", ""], so defaultAccountName
                    // becomes "42".
                    defaultAccountName = defaultUserId.Split(new string[] { KEY_SEPARATOR }, StringSplitOptions.None)[0];
                }
                else
                {
                    defaultAccountName = string.Empty;
                }

                return preAccounts;
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_001", ex.ToString());
                // An out parameter must be assigned on every path, so the failure branch sets it
                // as well. The returned list may then be null or only partly read.
                defaultAccountName = string.Empty;
                return preAccounts;
            }
        }

        public bool GetAlertSettings(ConfigKeyNames alertType)
        {
            try
            {
                string alertValue = GetConfigSettings(alertType);

                // An empty value, which means the key was never stored or the file is missing,
                // counts as enabled. "TRUE" and "True" also match because the comparison ignores
                // case. Any other text, such as "false" or "0", disables the alert.
                if (alertValue.Equals("true", StringComparison.CurrentCultureIgnoreCase) || alertValue.Length == 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                // A failure also falls back to enabled, so errors never silence an alert.
                return true;
            }
        }

        public bool GetSendInfoSettings(ConfigKeyNames alertType, bool chkDate)
        {
            try
            {
                string alertValue = GetConfigSettings(alertType);

                if (alertValue.Equals("true", StringComparison.CurrentCultureIgnoreCase) || alertValue.Length == 0)
                {
                    // chkDate adds a time gate: an enabled setting then returns true only if
                    // SendInfo finds the last update old enough. A disabled setting returns false
                    // whatever chkDate is.
                    if (chkDate)
                    {
                        return SendInfo();
                    }
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                // A failure falls back to true, like GetAlertSettings.
                return true;
            }
        }

        private bool SendInfo()
        {
            try
            {
                // Returns true when more than CUSTOMER_INFO_PERIOD whole days have passed since
                // the time stored under LastInfoUpdate.
                string lastDate = this.GetConfigSettings(ConfigKeyNames.LastInfoUpdate);

                // No stored time counts as never sent, so the method returns true.
                if (lastDate != string.Empty)
                {
                    // Convert.ToDateTime parses with the current culture, so the stored text must
                    // be in a form that culture reads. A parse failure lands in the catch and
                    // returns true.
                    DateTime lastLogin = Convert.ToDateTime(lastDate);

                    // TimeSpan.Days counts whole days only. A time 8 days and 2 hours ago gives 8
                    // > 7 and returns true, while 7 days and 23 hours ago gives 7 and returns
                    // false. A stored time in the future gives a negative count and returns false.
                    if (DateTime.Now.Subtract(lastLogin).Days > CUSTOMER_INFO_PERIOD)
                    {
                        return true;
                    }
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                return true;
            }
        }

        public long GetUniqueKey()
        {
            // An empty value, from a missing key or a missing file, gives 0.
            string key = GetConfigSettings(ConfigKeyNames.UniqueKey);

            if (key.Length > 0)
            {
                // This method has no try block, so non-numeric text throws FormatException and a
                // number beyond the long range throws OverflowException to the caller.
                return Convert.ToInt64(key);
            }

            return 0;
        }

        #region Write to config

        //To store general key values.
        public void SetConfigSettings(ConfigKeyNames _keyName, string _keyValue)
        {
            try
            {
                // Mapping the per-user file as the exe configuration makes ConfigurationManager
                // open that file instead of the application's own config file.
                System.Configuration.ExeConfigurationFileMap filemap = new System.Configuration.ExeConfigurationFileMap();
                filemap.ExeConfigFilename = GetUserConfigFilePath;

                System.Configuration.Configuration config =
                    System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                    filemap, System.Configuration.ConfigurationUserLevel.None);

                // If the file has no appSettings section, the section is null and the method
                // writes nothing and logs nothing.
                System.Configuration.AppSettingsSection section = (System.Configuration.AppSettingsSection)config.GetSection("appSettings");

                if (section != null)
                {
                    // The section is decrypted in memory first so its settings can be read and
                    // changed.
                    section.SectionInformation.UnprotectSection();
                    // Remove and then Add replaces the value. Calling Add on a key that already
                    // exists would instead join the old and new values with a comma.
                    if (config.AppSettings.Settings[_keyName.ToString()] != null)
                    {
                        config.AppSettings.Settings.Remove(_keyName.ToString());
                    }
                    config.AppSettings.Settings.Add(_keyName.ToString(), _keyValue);

                    // ConfigurationSaveMode.Full writes every property of the section, not only
                    // the changed ones.
                    config.Save(System.Configuration.ConfigurationSaveMode.Full);
                    System.Configuration.ConfigurationManager.RefreshSection("appSettings");

                    // The section is then encrypted with the DPAPI provider and saved a second
                    // time, so the file on disk ends in protected form.
                    if (!section.SectionInformation.IsProtected)
                    {
                        section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    }

                    config.Save(System.Configuration.ConfigurationSaveMode.Full);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller gets no signal that the value was
                // not saved.
                Error.WriteLog("AS_CN_004", ex.ToString());
            }
        }

        /// <summary>
        /// Sets the multi values for a single config key in system config file
        /// </summary>
        /// <param name="_keyName">Key name</param>
        /// <param name="_keyValues">List of values for key</param>
        /// <param name="_retainOld">If you want to retain old values or not</param>
        public void SetConfigSettings(ConfigKeyNames _keyName, List<Dictionary<SettingFields, string>> _keyValues, bool _retainOld)
        {
            try
            {
                System.Configuration.ExeConfigurationFileMap filemap = new System.Configuration.ExeConfigurationFileMap();
                filemap.ExeConfigFilename = userConfigFilePath;

                System.Configuration.Configuration config =
                    System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                    filemap, System.Configuration.ConfigurationUserLevel.None);
                System.Configuration.AppSettingsSection section = (System.Configuration.AppSettingsSection)config.GetSection("appSettings");

                if (section != null)
                {
                    section.SectionInformation.UnprotectSection();
                    string keyValue = string.Empty;

                    // With _retainOld, the old text is kept and the new records are appended after
                    // it. For example, an old "a**b--" plus one new record "c**d" gives
                    // "a**b--c**d--". Without _retainOld, the entry is replaced.
                    if (_retainOld)
                    {
                        if (config.AppSettings.Settings[_keyName.ToString()] != null)
                        {
                            keyValue = config.AppSettings.Settings[_keyName.ToString()].Value;
                            config.AppSettings.Settings.Remove(_keyName.ToString());
                        }
                    }
                    else
                    {
                        if (config.AppSettings.Settings[_keyName.ToString()] != null)
                        {
                            config.AppSettings.Settings.Remove(_keyName.ToString());
                        }
                    }

                    // Appending keeps records apart only for keys whose CreateValueString case
                    // ends each record with "--". The search-option and AudioDeviceName cases
                    // write no such separator.
                    keyValue += CreateValueString(_keyName, _keyValues);
                    config.AppSettings.Settings.Add(_keyName.ToString(), keyValue);
                    // This overload follows the same order as the single-value one: save, refresh,
                    // protect, then save again.
                    config.Save(System.Configuration.ConfigurationSaveMode.Full);
                    System.Configuration.ConfigurationManager.RefreshSection("appSettings");

                    if (!section.SectionInformation.IsProtected)
                    {
                        section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    }

                    config.Save(System.Configuration.ConfigurationSaveMode.Full);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so a failed write is silent to the caller.
                // The file keeps its earlier contents because no save ran.
                Error.WriteLog("AS_CN_004", ex.ToString());
            }
        }
        #endregion

        #region Read from config

        /// <summary>
        /// Forms a list of dictionaries for the input string
        /// </summary>
        /// <param name="storedValues">Stored values string</param>
        /// <param name="infoFor">to form he list for what type of config</param>
        /// <returns>the list of dictioanries</returns>
        private List<Dictionary<SettingFields, string>> CreateList(string storedValues, ConfigKeyNames infoFor)
        {
            List<Dictionary<SettingFields, string>> list = null;

            try
            {
                // Records are split on "--" with empty entries removed, so a trailing separator
                // adds no record, and an empty stored value gives an empty list.
                string[] infoArray = storedValues.Split(new string[] { KEY_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                string[] detailsArray = new string[] { FIELD_SEPARATOR };
                list = new List<Dictionary<SettingFields, string>>();

                foreach (string s in infoArray)
                {
                    // Empty fields are kept, so every field keeps its position. For example,
                    // "u1****n1" splits into ["u1", "", "n1"].
                    string[] item = s.Split(detailsArray, StringSplitOptions.None);
                    Dictionary<SettingFields, string> dict = new Dictionary<SettingFields, string>();

                    switch (infoFor)
                    {
                        case ConfigKeyNames.DefaultAccount:
                            dict.Add(SettingFields.UserID, item[0]);
                            break;

                        case ConfigKeyNames.Accounts:
                            // Five fields are required. A sixth, TimeZoneId, is read when present,
                            // which matches the two forms CreateValueString writes.
                            // "u1**m1**p1**n1**t1" gives a dictionary with five keys.
                            dict.Add(SettingFields.UserID, item[0]);
                            dict.Add(SettingFields.MailID, item[1]);
                            dict.Add(SettingFields.Password, item[2]);
                            dict.Add(SettingFields.FirstName, item[3]);
                            dict.Add(SettingFields.UserType, item[4]);

                            if (item.Length > 5)
                                dict.Add(SettingFields.TimeZoneId, item[5]);
                            break;

                        case ConfigKeyNames.Uploads:
                            dict.Add(SettingFields.UserID, item[0]);
                            dict.Add(SettingFields.Title, item[1]);
                            dict.Add(SettingFields.URL, item[2]);
                            dict.Add(SettingFields.Thumbnail, item[3]);
                            dict.Add(SettingFields.Embed, item[4]);
                            dict.Add(SettingFields.UploadDate, item[5]);

                            // A six-field record gets Isprivate "0" and an empty UniqueName, so
                            // every Uploads dictionary holds both keys that CreateValueString
                            // later reads.
                            if (item.Length > 6)
                            {
                                dict.Add(SettingFields.Isprivate, item[6]);    //downward-compatible 28-8-2013
                            }
                            else
                            {
                                dict.Add(SettingFields.Isprivate, "0");         //downward-compatible 28-8-2013
                            }

                            if (item.Length > 7)
                            {
                                dict.Add(SettingFields.UniqueName, item[7]);    //downward-compatible 29-8-2013
                            }
                            else
                            {
                                dict.Add(SettingFields.UniqueName, string.Empty);
                            }

                            break;

                        case ConfigKeyNames.YTSearchOptions:
                            // Search-option entries are stored with no "--", so this case runs
                            // once and yields a single dictionary.
                            dict.Add(SettingFields.Time, item[0]);
                            dict.Add(SettingFields.OrderBy, item[1]);
                            break;

                        case ConfigKeyNames.VimeoSearchOptions:
                            dict.Add(SettingFields.OrderBy, item[0]);
                            break;

                        case ConfigKeyNames.BingSearchOptions:
                            dict.Add(SettingFields.Size, item[0]);
                            dict.Add(SettingFields.Aspect, item[1]);
                            dict.Add(SettingFields.Color, item[2]);
                            dict.Add(SettingFields.Face, item[3]);
                            break;

                        case ConfigKeyNames.FlickRSearchOptions:
                            dict.Add(SettingFields.Size, item[0]);
                            dict.Add(SettingFields.Color, item[1]);
                            dict.Add(SettingFields.FlickRLicense, item[2]);
                            dict.Add(SettingFields.FlickRType, item[3]);
                            break;

                        case ConfigKeyNames.AudioDeviceName:
                            dict.Add(SettingFields.AudioDeviceName, item[0]);
                            break;

                        case ConfigKeyNames.MediaUploadDetails:
                            dict.Add(SettingFields.UserID, item[0]);
                            dict.Add(SettingFields.AudioDeviceName, item[1]);
                            dict.Add(SettingFields.IsAutoUpload, item[2]);
                            // Trailing fields are optional. A three-field record gives only
                            // UserID, AudioDeviceName and IsAutoUpload, and later keys are added
                            // as the record grows.
                            if (item.Length > 3)
                            {
                                dict.Add(SettingFields.VideoDeviceName, item[3]);
                                dict.Add(SettingFields.CapturePosition, item[4]);
                            }
                            if (item.Length > 5)
                                dict.Add(SettingFields.VideoPrivacyType, item[5]);
                            if (item.Length > 6)
                                dict.Add(SettingFields.IsDownloadAllowed, item[6]);
                            break;

                        case ConfigKeyNames.CapturePrjDetails:
                            // The indexes follow the stored order: UserID, VideoTitle,
                            // VideoDuration, FinalVideoPath, VideoFolderName, UploadedStatus,
                            // PresentationID, VideoUploadDate. The Add calls list duration before
                            // title, but they still read the right positions.
                            dict.Add(SettingFields.UserID, item[0]);
                            dict.Add(SettingFields.VideoDuration, item[2]);
                            dict.Add(SettingFields.VideoTitle, item[1]);
                            dict.Add(SettingFields.FinalVideoPath, item[3]);
                            dict.Add(SettingFields.VideoFolderName, item[4]);
                            dict.Add(SettingFields.UploadedStatus, item[5]);
                            dict.Add(SettingFields.PresentationID, item[6]);
                            dict.Add(SettingFields.VideoUploadDate, item[7]);
                            break;

                        case ConfigKeyNames.VideoUploadedHis:
                            // Fifteen fields, indexes 0 to 14, in the same order CreateValueString
                            // writes them. A shorter record throws when it reaches the first
                            // missing index.
                            dict.Add(SettingFields.UserID, item[0]);
                            dict.Add(SettingFields.Username, item[1]);
                            dict.Add(SettingFields.VideoTitle, item[2]);
                            dict.Add(SettingFields.VideoDuration, item[3]);
                            dict.Add(SettingFields.VideoFolderName, item[4]);
                            dict.Add(SettingFields.UploadedStatus, item[5]);
                            dict.Add(SettingFields.PresentationID, item[6]);
                            dict.Add(SettingFields.URL, item[7]);
                            dict.Add(SettingFields.VideoUploadDate, item[8]);
                            dict.Add(SettingFields.TotalFileSize, item[9]);
                            dict.Add(SettingFields.ElraNorUrl, item[10]);
                            dict.Add(SettingFields.TransferedSize, item[11]);
                            dict.Add(SettingFields.ZipFilePath, item[12]);
                            dict.Add(SettingFields.MailID, item[13]);
                            dict.Add(SettingFields.ZipFileSize, item[14]);
                            break;

                        case ConfigKeyNames.TrayUploadHis:
                            // Nine fields, laid out like the first nine of VideoUploadedHis.
                            dict.Add(SettingFields.UserID, item[0]);
                            dict.Add(SettingFields.Username, item[1]);
                            dict.Add(SettingFields.VideoTitle, item[2]);
                            dict.Add(SettingFields.VideoDuration, item[3]);
                            dict.Add(SettingFields.VideoFolderName, item[4]);
                            dict.Add(SettingFields.UploadedStatus, item[5]);
                            dict.Add(SettingFields.PresentationID, item[6]);
                            dict.Add(SettingFields.URL, item[7]);
                            dict.Add(SettingFields.VideoUploadDate, item[8]);
                            break;
                        // These key types read no fields, so each of their records becomes an
                        // empty dictionary.
                        case ConfigKeyNames.UploadsCommonInfo:
                            break;

                        case ConfigKeyNames.VideoDeviceName:
                            break;

                        case ConfigKeyNames.CapturePosition:
                            break;

                        case ConfigKeyNames.Categories:
                            break;

                        case ConfigKeyNames.License:
                            break;
                    }
                    // A dictionary is added for every record, including the empty ones from the
                    // cases that read nothing.
                    list.Add(dict);
                }

                return list;
            }
            catch (Exception ex)
            {
                // A record with too few fields throws IndexOutOfRangeException. The list returned
                // then holds only the records parsed before it, and the rest are dropped.
                Error.WriteLog("AS_CN_002", ex.ToString());
                return list;
            }
        }

        //To store general key values.
        public string GetConfigSettings(ConfigKeyNames _keyName)
        {
            // The value starts as empty text, so a missing file, section or key returns "" rather
            // than null.
            string keyValue = string.Empty;

            try
            {
                // When the file does not exist, nothing is opened, created or written.
                if (System.IO.File.Exists(GetUserConfigFilePath))
                {
                    System.Configuration.ExeConfigurationFileMap filemap = new System.Configuration.ExeConfigurationFileMap();
                    filemap.ExeConfigFilename = GetUserConfigFilePath;

                    System.Configuration.Configuration config =
                        System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                        filemap, System.Configuration.ConfigurationUserLevel.None);

                    System.Configuration.AppSettingsSection section = (System.Configuration.AppSettingsSection)config.GetSection("appSettings");

                    if (section != null)
                    {
                        // Decrypting the section in memory lets the stored value be read as plain
                        // text.
                        section.SectionInformation.UnprotectSection();
                        if (config.AppSettings.Settings[_keyName.ToString()] != null)
                        {
                            keyValue = config.AppSettings.Settings[_keyName.ToString()].Value;
                        }
                    }

                    // Even a read re-protects the section and saves it in full, so every call with
                    // an existing file rewrites the settings file on disk.
                    if (!section.SectionInformation.IsProtected)
                    {
                        section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    }

                    config.Save(System.Configuration.ConfigurationSaveMode.Full);
                }
                return keyValue;
            }
            catch (Exception ex)
            {
                // Read errors are logged and return whatever was read so far, which is usually
                // empty text.
                Error.WriteLog("AS_CN_003", ex.ToString());
                return keyValue;
            }
        }

        /// <summary>
        /// Converts a list of dictionary to string to save in config file
        /// </summary>
        /// <param name="keyValues">List of dictionary</param>
        /// <returns></returns>
        private string CreateValueString(ConfigKeyNames keyName, List<Dictionary<SettingFields, string>> keyValues)
        {
            StringBuilder valueString = null;

            try
            {
                valueString = new StringBuilder();

                // Records are appended in list order. An empty list gives "", and a null list
                // throws, which is logged and rethrown below.
                foreach (Dictionary<SettingFields, string> keyValue in keyValues)
                {
                    switch (keyName)
                    {
                        case ConfigKeyNames.DefaultAccount:
                            // Writes only the user ID followed by "--", the form that GetAccounts
                            // later splits.
                            valueString.Append(keyValue[SettingFields.UserID] + KEY_SEPARATOR);
                            break;

                        case ConfigKeyNames.Accounts:
                            // TimeZoneId is written only when the dictionary has it, so stored
                            // account records have either five or six fields.
                            if (keyValue.ContainsKey(SettingFields.TimeZoneId))
                                valueString.Append(keyValue[SettingFields.UserID] + FIELD_SEPARATOR + keyValue[SettingFields.MailID] + FIELD_SEPARATOR + keyValue[SettingFields.Password] +
                                    FIELD_SEPARATOR + keyValue[SettingFields.FirstName] + FIELD_SEPARATOR + keyValue[SettingFields.UserType] + FIELD_SEPARATOR + keyValue[SettingFields.TimeZoneId] + KEY_SEPARATOR);
                            else
                                valueString.Append(keyValue[SettingFields.UserID] + FIELD_SEPARATOR + keyValue[SettingFields.MailID] + FIELD_SEPARATOR + keyValue[SettingFields.Password] +
                                   FIELD_SEPARATOR + keyValue[SettingFields.FirstName] + FIELD_SEPARATOR + keyValue[SettingFields.UserType] + KEY_SEPARATOR);
                            break;

                        // Isprivate and UniqueName are read without a check, so they must be
                        // present; dictionaries built by CreateList always have both.
                        case ConfigKeyNames.Uploads:
                            // A record read earlier keeps its upload date. A new record without
                            // one is stamped with DateTime.Today, formatted in the current culture.
                            valueString.Append(keyValue[SettingFields.UserID] + FIELD_SEPARATOR + keyValue[SettingFields.Title] + FIELD_SEPARATOR + keyValue[SettingFields.URL] + FIELD_SEPARATOR +
                                keyValue[SettingFields.Thumbnail] + FIELD_SEPARATOR + keyValue[SettingFields.Embed] + FIELD_SEPARATOR + (keyValue.ContainsKey(SettingFields.UploadDate) ? keyValue[SettingFields.UploadDate] : DateTime.Today.ToString()) + FIELD_SEPARATOR +
                                keyValue[SettingFields.Isprivate] + FIELD_SEPARATOR + keyValue[SettingFields.UniqueName] + KEY_SEPARATOR);
                            break;

                        case ConfigKeyNames.YTSearchOptions:
                            // Missing options become empty fields, and no "--" is written. One
                            // dictionary with Time "a" and OrderBy "b" stores "a**b", which
                            // CreateList reads back as a single record.
                            valueString.Append((keyValue.ContainsKey(SettingFields.Time) ? keyValue[SettingFields.Time] : string.Empty) + FIELD_SEPARATOR + (keyValue.ContainsKey(SettingFields.OrderBy) ? keyValue[SettingFields.OrderBy] : string.Empty));
                            break;

                        case ConfigKeyNames.VimeoSearchOptions:
                            // OrderBy is read directly, so a dictionary without it throws.
                            valueString.Append(keyValue[SettingFields.OrderBy]);
                            break;

                        case ConfigKeyNames.BingSearchOptions:
                            // Four fields, in the order CreateList reads them: Size, Aspect,
                            // Color, Face.
                            valueString.Append((keyValue.ContainsKey(SettingFields.Size) ? keyValue[SettingFields.Size] : string.Empty) + FIELD_SEPARATOR + (keyValue.ContainsKey(SettingFields.Aspect) ? keyValue[SettingFields.Aspect] : string.Empty)
                                + FIELD_SEPARATOR + (keyValue.ContainsKey(SettingFields.Color) ? keyValue[SettingFields.Color] : string.Empty) + FIELD_SEPARATOR + (keyValue.ContainsKey(SettingFields.Face) ? keyValue[SettingFields.Face] : string.Empty));
                            break;

                        case ConfigKeyNames.FlickRSearchOptions:
                            // The order Size, Color, FlickRLicense, FlickRType matches the read
                            // side.
                            valueString.Append((keyValue.ContainsKey(SettingFields.Size) ? keyValue[SettingFields.Size] : string.Empty) + FIELD_SEPARATOR + (keyValue.ContainsKey(SettingFields.Color) ? keyValue[SettingFields.Color] : string.Empty)
                                + FIELD_SEPARATOR + (keyValue.ContainsKey(SettingFields.FlickRLicense) ? keyValue[SettingFields.FlickRLicense] : string.Empty) + FIELD_SEPARATOR + (keyValue.ContainsKey(SettingFields.FlickRType) ? keyValue[SettingFields.FlickRType] : string.Empty));
                            break;

                        case ConfigKeyNames.AudioDeviceName:
                            // A bare device name with no separator, so only a single dictionary
                            // round-trips as one record.
                            valueString.Append(keyValue[SettingFields.AudioDeviceName]);
                            break;

                        case ConfigKeyNames.MediaUploadDetails:
                            // All seven keys are read here, although CreateList can return
                            // dictionaries with fewer. Callers must fill every key before saving,
                            // or this throws.
                            valueString.Append(keyValue[SettingFields.UserID] + FIELD_SEPARATOR + keyValue[SettingFields.AudioDeviceName] + FIELD_SEPARATOR +
                                keyValue[SettingFields.IsAutoUpload] + FIELD_SEPARATOR + keyValue[SettingFields.VideoDeviceName] + FIELD_SEPARATOR +
                                keyValue[SettingFields.CapturePosition] + FIELD_SEPARATOR + keyValue[SettingFields.VideoPrivacyType] + FIELD_SEPARATOR +
                                keyValue[SettingFields.IsDownloadAllowed] + KEY_SEPARATOR);
                            break;

                        case ConfigKeyNames.CapturePrjDetails:
                            //**Used while storing a lesson with local (Ab) user and normal user only. This should never be used while storing uploaded lession details**.

                            valueString.Append(keyValue[SettingFields.UserID] + FIELD_SEPARATOR + keyValue[SettingFields.VideoTitle] + FIELD_SEPARATOR +
                                keyValue[SettingFields.VideoDuration] + FIELD_SEPARATOR + keyValue[SettingFields.FinalVideoPath] + FIELD_SEPARATOR +
                                keyValue[SettingFields.VideoFolderName] + FIELD_SEPARATOR + keyValue[SettingFields.UploadedStatus] + FIELD_SEPARATOR +
                                keyValue[SettingFields.PresentationID] + FIELD_SEPARATOR + keyValue[SettingFields.VideoUploadDate] + KEY_SEPARATOR);
                            break;

                        case ConfigKeyNames.VideoUploadedHis:
                            // The field order here must match the indexes in CreateList's
                            // VideoUploadedHis case. Changing one side alone shifts every later
                            // field.
                            valueString.Append(keyValue[SettingFields.UserID] + FIELD_SEPARATOR + keyValue[SettingFields.Username] + FIELD_SEPARATOR +
                                keyValue[SettingFields.VideoTitle] + FIELD_SEPARATOR + keyValue[SettingFields.VideoDuration] + FIELD_SEPARATOR +
                                keyValue[SettingFields.VideoFolderName] + FIELD_SEPARATOR + keyValue[SettingFields.UploadedStatus] + FIELD_SEPARATOR +
                                keyValue[SettingFields.PresentationID] + FIELD_SEPARATOR + keyValue[SettingFields.URL] + FIELD_SEPARATOR + keyValue[SettingFields.VideoUploadDate] +
                                FIELD_SEPARATOR + keyValue[SettingFields.TotalFileSize] + FIELD_SEPARATOR + keyValue[SettingFields.ElraNorUrl] + FIELD_SEPARATOR + keyValue[SettingFields.TransferedSize] + FIELD_SEPARATOR + keyValue[SettingFields.ZipFilePath] + FIELD_SEPARATOR + keyValue[SettingFields.MailID] + FIELD_SEPARATOR + keyValue[SettingFields.ZipFileSize] + KEY_SEPARATOR);
                            break;

                        case ConfigKeyNames.TrayUploadHis:
                            // Writes the first nine fields of the VideoUploadedHis layout, in the
                            // order CreateList's TrayUploadHis case reads them.
                            valueString.Append(keyValue[SettingFields.UserID] + FIELD_SEPARATOR + keyValue[SettingFields.Username] + FIELD_SEPARATOR +
                                keyValue[SettingFields.VideoTitle] + FIELD_SEPARATOR + keyValue[SettingFields.VideoDuration] + FIELD_SEPARATOR +
                                keyValue[SettingFields.VideoFolderName] + FIELD_SEPARATOR + keyValue[SettingFields.UploadedStatus] + FIELD_SEPARATOR +
                                keyValue[SettingFields.PresentationID] + FIELD_SEPARATOR + keyValue[SettingFields.URL] + FIELD_SEPARATOR + keyValue[SettingFields.VideoUploadDate] + KEY_SEPARATOR);
                            break;
                        // These key types write nothing. Saving them stores an empty value, or
                        // leaves the old text unchanged when appending.
                        case ConfigKeyNames.UploadsCommonInfo:
                            break;

                        case ConfigKeyNames.VideoDeviceName:
                            break;

                        case ConfigKeyNames.CapturePosition:
                            break;

                        case ConfigKeyNames.Categories:
                            break;

                        case ConfigKeyNames.License:
                            break;
                    }
                }

                return valueString.ToString();
            }
            catch (Exception ex)
            {
                // A record missing any key that its case reads throws KeyNotFoundException here.
                // The error goes on to SetConfigSettings, which then saves nothing, so the stored
                // list is kept.
                Error.WriteLog("AS_CN_005", ex.ToString());
                throw;
            }
        }

        #endregion
        #endregion

        public List<Dictionary<SettingFields, string>> GetCaptureList()
        {
            try
            {
                // Returns one dictionary per stored capture record; see the CapturePrjDetails case
                // in CreateList for the field positions.
                return CreateList(GetConfigSettings(ConfigKeyNames.CapturePrjDetails), ConfigKeyNames.CapturePrjDetails);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                return null;
            }
        }

        public List<Dictionary<SettingFields, string>> GetVideoUploadList()
        {
            try
            {
                // Returns the upload history records, parsed with the fifteen-field
                // VideoUploadedHis layout.
                return CreateList(GetConfigSettings(ConfigKeyNames.VideoUploadedHis), ConfigKeyNames.VideoUploadedHis);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                return null;
            }
        }

        public List<Dictionary<SettingFields, string>> GetTrayUploadList()
        {
            try
            {
                // Returns the tray upload records, parsed with the nine-field TrayUploadHis
                // layout.
                return CreateList(GetConfigSettings(ConfigKeyNames.TrayUploadHis), ConfigKeyNames.TrayUploadHis);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_CN_006", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// The class holds no instance resources, because each method opens and saves the config
        /// file itself, so disposing it releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
        #region Constants

        /// <summary>
        /// The number of whole days that must pass after LastInfoUpdate before SendInfo returns
        /// true.
        /// </summary>
        private const int CUSTOMER_INFO_PERIOD = 7;
        /// <summary>
        /// Ends each record in a stored value, and also ends the DefaultAccount value.
        /// </summary>
        private const string KEY_SEPARATOR = "--";
        /// <summary>
        /// Separates fields inside a record. A field value that contains "**" is split into extra
        /// fields when read back, and one that contains "--" splits its record in two.
        /// </summary>
        private const string FIELD_SEPARATOR = "**";
        #endregion
    }
}
