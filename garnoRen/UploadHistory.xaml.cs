/*
 * Shows one shared window that lists a chosen account's video uploads, newest first, with a
 * progress value, status icon and tooltip for each entry. GetHistoryWindow creates the shared
 * instance held in a static field, and ShowWindow then fills the account picker and shows it, so
 * GetHistoryWindow must run first. Filling the picker selects the default account's mail address.
 * Each picker change maps that address back to a user ID and rebuilds the list through
 * FillHistory. Closing the window clears the static field, so the next request builds a fresh
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DRARAREN.CustomException;
using SELVARIA.AS.Desktop.Common;
using System.IO;
using System.Text.RegularExpressions;
using SELVARIA.AS.Desktop.Common.Enums;
using System.Windows.Media.Animation;

namespace garnoRen
{
    /// <summary>
    /// FillHistory takes this collection from the window's _HistoryList ObjectDataProvider resource
    /// and casts it to this type, so entries added to it reach whatever binds to that resource.
    /// </summary>
    public class CapHistoryListObservableCollection : System.Collections.ObjectModel.ObservableCollection<CapHistoryDetails>
    {
        public CapHistoryListObservableCollection() { }
    }


    public partial class UploadHistory : Window
    {

        /// <summary>
        /// Holds the single shared window built by GetHistoryWindow. ShowWindow acts on this
        /// instance rather than on the object it is called on, and the close handlers reset it to
        /// null.
        /// </summary>
        private static UploadHistory historyObject = null;
        private UsageInfoWZ usageInfoObject = null;   
        /// <summary>
        /// Fetched from the _HistoryList resource on the first FillHistory call and reused after
        /// that; each call clears it and fills it again.
        /// </summary>
        internal CapHistoryListObservableCollection HistoryList;
        /// <summary>
        /// Set as an out value of Config.GetAccounts and compared against each account's UserID, so
        /// it holds a user ID rather than a mail address; the Loaded handler lists this account
        /// first.
        /// </summary>
        private string defaultAccountName = string.Empty;
        /// <summary>
        /// Folder of the entry last selected in the list, read when the thumbnail is clicked.
        /// </summary>
        private string pathToPlay = string.Empty;
        private List<Dictionary<SettingFields, string>> accounts = null;

        public UploadHistory()
        {
            InitializeComponent();
        }

        public UploadHistory(UsageInfoWZ usageInfoObject)
        {
            InitializeComponent();
            this.usageInfoObject = usageInfoObject;
        }


        /// <summary>
        /// When the window is shown through ShowWindow, GetUserNameList has already set
        /// defaultAccountName before this runs. A failure here goes to Error.Show in exit mode, not
        /// only to the log.
        /// </summary>
        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {

            try
            {
               FillHistory(defaultAccountName);
            }
            catch (Exception ex)
            {
                Error.Show("ASD_ACNT_1", ex.ToString(), Error.MessageMode.Exit);
            }

        }

        public void FillHistory(string UserID)
        {
            // The provider's Data is fetched only once, so later calls refill the same collection
            // instance that the bindings already see.
            if (this.HistoryList == null)
                this.HistoryList = (CapHistoryListObservableCollection)(this.Resources["_HistoryList"] as System.Windows.Data.ObjectDataProvider).Data;
           HistoryList.Clear();
            Config objConfig = new Config();
            List<Dictionary<SettingFields, string>> list = objConfig.GetVideoUploadList();
             List<Dictionary<SettingFields, string>> AccountsList = null;
            // When no account has any stored uploads, the whole grid is hidden. The no-match case
            // further down only shows the placeholder and leaves the grid visible.
            if (list.Count == 0)
            {
                NoPresentation.Visibility = Visibility.Visible;
                NoPresLbl.Visibility = Visibility.Visible;
                mainGrid.Visibility = Visibility.Hidden;
            }
            else
            {

                bool hasItems = false;
                // Upload dates are parsed with Convert.ToDateTime under the current culture and
                // sorted newest first; a date that cannot be parsed throws out of FillHistory.
                AccountsList = list.OrderByDescending((dict) => Convert.ToDateTime(dict[SettingFields.VideoUploadDate])).ToList<Dictionary<SettingFields, string>>();
                foreach (Dictionary<SettingFields, string> dict in AccountsList)
                {
                    // An entry is listed only when it belongs to the requested user and its video
                    // folder still exists on disk; any other entry is skipped without notice.
                    if (dict[SettingFields.UserID] == UserID)
                    {
                        if (Directory.Exists(dict[SettingFields.VideoFolderName]))
                        {
                            hasItems = true;
                            NoPresentation.Visibility = Visibility.Hidden;
                            NoPresLbl.Visibility = Visibility.Hidden;
                            CapHistoryDetails historyObject = new CapHistoryDetails();
                            historyObject.UplodedDate = Convert.ToDateTime(dict[SettingFields.VideoUploadDate]).ToShortDateString();
                            historyObject.Title = dict[SettingFields.VideoTitle];
                            historyObject.UploadStatus = dict[SettingFields.UploadedStatus];
                            historyObject.TotalFileSize = dict[SettingFields.TotalFileSize];
                            historyObject.TransferedSize = dict[SettingFields.TransferedSize];
                            historyObject.ElraNorUrl = dict[SettingFields.ElraNorUrl];
                            // ProgressedValue runs on a 0 to 10 scale. A status containing
                            // Uploaded is tested before Failed, and both statuses show a full bar
                            // of 10 with their own icon and tooltip.
                            if (dict[SettingFields.UploadedStatus].ToString().Contains("Uploaded"))
                            {
                                historyObject.ProgressedValue = 10;
                                historyObject.Imgpath = @"/AG.SCAO;Component/Resources/uploaded.png";
                                historyObject.ToolTipText = "Your captured video has been successfully uploaded to your ElraNor account.";
                                historyObject.ToolTipWidth = 270;
                            }
                            else if (dict[SettingFields.UploadedStatus].ToString().Contains("Failed"))
                            {
                                historyObject.ProgressedValue = 10;
                                historyObject.Imgpath = @"/AG.SCAO;Component/Resources/failed.png";
                                historyObject.ToolTipText = "Upload failed. Please try uploading it again from the Share window.";
                                    
                                historyObject.ToolTipWidth = 272;
                            }
                            else
                            {
                                // Any other status counts as in progress and uses the first run of
                                // digits in each size string. With a transferred size of 450 KB
                                // and a total of 900 KB, the value is 450 / 900 * 10 = 5. A size
                                // string with no digits gives an empty match, which Convert
                                // rejects by throwing.
                                string transferedBytesValue = Regex.Match(dict[SettingFields.TransferedSize], @"\d+").Value;
                                string totalBytesValue = Regex.Match(dict[SettingFields.TotalFileSize], @"\d+").Value;
                                historyObject.ProgressedValue = Convert.ToInt64(transferedBytesValue) / Convert.ToDouble(totalBytesValue) * 10;
                                historyObject.ToolTipWidth = 265;
                                historyObject.ToolTipText = "Upload is currently under progress. It will show \r in your ElraNor account once it is successfully uploaded.";
                            
                            }
                            // Url keeps the local video folder, which
                            // ListBoxControl_SelectionChanged later copies into pathToPlay.
                            historyObject.Url= dict[SettingFields.VideoFolderName];
                            HistoryList.Add(historyObject);
                            hasItems = true;
                        }
                    }
                }

                // Uploads exist, but none matched this user with an existing folder, so only the
                // placeholder is shown.
                if (!hasItems)
                {
                    NoPresentation.Visibility = Visibility.Visible;
                    NoPresLbl.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Builds the shared window on the first call, passing on this object's usage tracker, and
        /// hooks Closed so the static field is cleared on close. Later calls return the same
        /// instance until that happens.
        /// </summary>
        public UploadHistory GetHistoryWindow()
        {
            try
            {
                if (historyObject == null)
                {
                    historyObject = new UploadHistory(usageInfoObject);
                    historyObject.Closed += new EventHandler(historyObject_Closed);
                }
                return historyObject;
            }
            catch (Exception ex)
            {
                Error.WriteLog("About", ex.ToString());
                return historyObject;
            }

        }

        /// <summary>
        /// Unhooks itself and drops the shared instance, so GetHistoryWindow creates a new window
        /// next time.
        /// </summary>
        static void historyObject_Closed(object sender, EventArgs e)
        {
            historyObject.Closed -= new EventHandler(historyObject_Closed);
            historyObject = null;
        }

        /// <summary>
        /// Acts on the static instance, so GetHistoryWindow must have created it first; if not, the
        /// null reference is caught and only logged. The picker is filled before Show so that its
        /// selection drives the first list.
        /// </summary>
        public void ShowWindow()
        {
            try
            {
                historyObject.GetUserNameList();
                historyObject.Show();
                historyObject.Activate();

            }
            catch (Exception ex)
            {
                Error.WriteLog("About", ex.ToString());
            }
        }

        /// <summary>
        /// Returns true when a file exists at the given path.
        /// </summary>
        private bool CheckThumbLocally(string thumbPath)
        {
            if (File.Exists(thumbPath))
                return true;
            else return false;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
                historyObject = null;
            }
            catch (Exception w)
            {
                Error.WriteLog("Sign In Close", w.ToString());
            }
        }

        /// <summary>
        /// Reloads the accounts and sets defaultAccountName through Config.GetAccounts. Mail IDs
        /// that begin with asguest, in any letter case, are kept out of the picker. The selection
        /// is then set to the default account's mail address, or to an empty string when no account
        /// matches.
        /// </summary>
        public void GetUserNameList()
        {
            try
            {
                Config objConfig = new Config();
                string UserName = string.Empty;
                accounts = objConfig.GetAccounts(out defaultAccountName);
                if (accounts != null && accounts.Count > 0)
                {
                    // The shared window may be shown again, so its picker is filled anew.
                    UserNameComboBox.Items.Clear();
                    foreach (Dictionary<SettingFields, string> dict in accounts)
                    {
                       if (!dict[SettingFields.MailID].StartsWith("asguest",StringComparison.CurrentCultureIgnoreCase)) 
                            UserNameComboBox.Items.Add(dict[SettingFields.MailID]);
                        if (dict[SettingFields.UserID] == defaultAccountName)
                        {
                            UserName = dict[SettingFields.MailID];
                        }
                    }
                    UserNameComboBox.SelectedItem = UserName;
                }
                else

                    if (accounts != null && accounts.Count == 0)
                    {
                        // An account list that exists but is empty hides the grid and shows the
                        // placeholder; a null list changes nothing.
                        NoPresentation.Visibility = Visibility.Visible;
                        NoPresLbl.Visibility = Visibility.Visible;
                        mainGrid.Visibility = Visibility.Hidden;
                    }
            }

            catch (Exception ex)
            {
                Error.WriteLog("GetUserNameList", ex.ToString());
            }
        }

        /// <summary>
        /// Opens the clicked TextBlock's text through the shell, then counts a BrowseLocation use;
        /// any failure is only logged.
        /// </summary>
        private void Uploaded_Url_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(((TextBlock)sender).Text);
                usageInfoObject.IncrementUsage(UsageKeys.BrowseLocation);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_UH_1", ex.ToString());

            }
        }
        /// <summary>
        /// Maps the picked mail address to its user ID and rebuilds the list. If the selection is
        /// empty, SelectedValue is null and the resulting exception is only logged.
        /// </summary>
        private void UserNameComboBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                 string UserID = GettingUserIDFromEmail(UserNameComboBox.SelectedValue.ToString());                
                FillHistory(UserID);
            }
            catch (Exception ex)
            {
                Error.WriteLog("UserNameComboBox_SelectionChanged_1", ex.ToString());
            }
        }
        /// <summary>
        /// Reloads the accounts on every call, which also overwrites accounts and
        /// defaultAccountName. Mail addresses are compared case-insensitively through ToLower.
        /// Returns the first match's UserID, or an empty string when nothing matches.
        /// </summary>
        private string GettingUserIDFromEmail(string emailId)
        {
            try
            {
                string User=string.Empty;
                Config objConfig = new Config();
                string UserName = string.Empty;
                accounts = objConfig.GetAccounts(out defaultAccountName);
                if (accounts != null && accounts.Count > 0)
                {
                    foreach (Dictionary<SettingFields, string> dict in accounts)
                    {
                        if (dict[SettingFields.MailID].ToLower().Equals(emailId.ToLower()))
                        {
                            User=dict[SettingFields.UserID];
                            break;
                        }
                    }
                }
                return User;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region GetBitmapImage
        /// <summary>
        /// Loads an image from a path of the given kind; a bad path is logged and yields null
        /// instead of throwing.
        /// </summary>
        private BitmapImage GetBitmapImage(string path, UriKind urikind)
        {
          
           
            try
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(path, urikind);
                image.EndInit();
                return image;
            }
            catch (Exception ex)
            {
                Error.WriteLog("IU", ex.ToString());
                return null;
            }
        }
        #endregion GetBitmapImage

        /// <summary>
        /// Replaces a thumbnail that fails to load with the packaged not-available image.
        /// </summary>
        private void PresentationThumbnail_ImageFailed_1(object sender, ExceptionRoutedEventArgs e)
        {
            try
            {
                //url empty or path wrong
                ((Image)sender).Source = GetBitmapImage(@"/WZ.DSCM;Component/Resources/thumnail-not-available.png", UriKind.RelativeOrAbsolute);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS_UH_1", ex.ToString());
            }
        }

        /// <summary>
        /// Unloading also closes the window and drops the shared instance.
        /// </summary>
        private void Window_Unloaded_1(object sender, RoutedEventArgs e)
        {
            if (this != null)
            {
                this.Close();
                historyObject = null;
            }
        }

        private void Window_KeyDown_1(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.Close();
                    historyObject = null;
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("Upload WIndow Close", ex.ToString());
            }
        }

        /// <summary>
        /// Opens the hyperlink's target through the shell and counts a UrlClicked use; any failure
        /// is only logged.
        /// </summary>
        private void VideoLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hyperlink link = ((Hyperlink)sender);
                System.Diagnostics.Process.Start(link.NavigateUri.ToString());
                usageInfoObject.IncrementUsage(UsageKeys.UrlClicked);
            }
            catch (Exception ex)
            {
                Error.WriteLog("VideoLink_Click()", ex.ToString());
            }

        }

        /// <summary>
        /// Remembers the selected entry's folder; an empty selection keeps the previous path.
        /// </summary>
        private void ListBoxControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (((ListBox)sender).SelectedItems.Count != 0)
                    pathToPlay = ((CapHistoryDetails)((ListBox)sender).SelectedValue).Url.ToString();
            }
            catch (Exception ex)
            {
                Error.WriteLog("ListBoxControl_SelectionChanged()", ex.ToString());
            }
        }

        private void PresentationThumbnail_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {

                DirectoryInfo Folder = new DirectoryInfo(pathToPlay);
                string FileName=string.Empty;
                // When the folder holds several .mp4 files, the last one enumerated is used; with
                // none, FileName stays empty and the player receives the folder path alone.
                foreach (var file in Folder.GetFiles("*.mp4"))
                {
                    FileName = file.Name;
                }
                // The folder and file name are joined without a separator, so pathToPlay needs a
                // trailing separator to name the file. Quotes keep a path with spaces as one
                // argument.
                System.Diagnostics.Process.Start("wmplayer.exe", "\"" + pathToPlay + FileName + "\"");
            }
            catch (Exception ex)
            {
                Error.WriteLog("PresentationThumbnail_MouseLeftButtonUp()", ex.ToString());
            }
        }
       
    }
}
