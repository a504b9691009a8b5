using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using DRARAREN.CustomException;
using garnoRen;
using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.aSWeb;
using SELVARIA.AS.Desktop.Common.Enums;
using SELVARIA.WZ.Recorder;
using SELVARIA.WZ.Recorder.Upload;

namespace WZRecorderUpload.View
{
    /// <summary>
    /// The start window: the default account, or a sign-in when there is none, and the commands
    /// Record, Upload history, Updates and alerts, and About.
    /// </summary>
    public partial class Intro : Window
    {
        #region Constructor
        public Intro()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The usage log that App loaded at the start.
        /// </summary>
        private static UsageInfoWZ Usage
        {
            get { return ((App)Application.Current).usageInfoObject; }
        }

        private static string Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Shows the default account, or the sign-in fields when there is none.
        /// </summary>
        private void ShowAccount()
        {
            Dictionary<SettingFields, string> account = SingleCaptureWindow.GetDefaultAccount();
            AccountText.Visibility = account != null ? Visibility.Visible : Visibility.Collapsed;
            SignInPanel.Visibility = account != null ? Visibility.Collapsed : Visibility.Visible;
            if (account != null)
                AccountText.Text = "Signed in as " + account[SettingFields.FirstName] + " (" + account[SettingFields.MailID] + ")";
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles the Loaded event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ShowAccount();
            }
            catch (Exception ex)
            {
                Error.WriteLog("Intro", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Click event of the SignInButton control: checks the e-mail and password
        /// with the service and stores the account as the default.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            string mailId = EmailTextBox.Text.Trim();
            string password = PasswordBox.Password;
            if (mailId.Length == 0 || password.Length == 0)
            {
                SignInMessage.Text = "Please enter your e-mail address and password.";
                return;
            }
            try
            {
                LoginAccountUserInfo userInfo = new LoginAccountUserInfo();
                userInfo.EncUserName = mailId;
                userInfo.EncUserPassword = password;
                DataSet user;
                using (brireNix service = new brireNix())
                {
                    user = service.AuthenticateDesktopUser(userInfo);
                }
                if (user.Tables.Count == 0 || user.Tables[0].Rows.Count == 0)
                {
                    SignInMessage.Text = "The e-mail address or password is wrong.";
                    return;
                }

                DataRow row = user.Tables[0].Rows[0];
                Dictionary<SettingFields, string> account = new Dictionary<SettingFields, string>();
                account.Add(SettingFields.UserID, row[0].ToString());
                account.Add(SettingFields.MailID, row[3].ToString());
                account.Add(SettingFields.Password, password);
                account.Add(SettingFields.FirstName, row[1].ToString());
                account.Add(SettingFields.UserType, row[2].ToString());
                using (Config config = new Config())
                {
                    string defaultAccountName;
                    List<Dictionary<SettingFields, string>> accounts = config.GetAccounts(out defaultAccountName);
                    accounts.RemoveAll(stored => stored[SettingFields.UserID] == account[SettingFields.UserID]);
                    accounts.Add(account);
                    config.SetConfigSettings(ConfigKeyNames.Accounts, accounts, false);
                    config.SetConfigSettings(ConfigKeyNames.DefaultAccount, account[SettingFields.UserID]);
                }
                SignInMessage.Text = string.Empty;
                ShowAccount();
            }
            catch (Exception ex)
            {
                Error.Show("AS_AD_002", ex.ToString(), Error.MessageMode.OK);
            }
        }

        /// <summary>
        /// Handles the Click event of the RecordButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void RecordButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Usage.IncrementUsage(UsageKeys.CaptureAudioOnly);
                new SingleCaptureWindow().Show();
            }
            catch (Exception ex)
            {
                Error.WriteLog("Intro Record", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Click event of the UploadHistoryButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void UploadHistoryButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Usage.IncrementUsage(UsageKeys.UploadHistoryClicked);
                UploadHistory builder = new UploadHistory(Usage);
                builder.GetHistoryWindow().ShowWindow();
                // The builder is a window that is never shown; left open it would keep the
                // program running.
                builder.Close();
            }
            catch (Exception ex)
            {
                Error.WriteLog("Intro Upload history", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Click event of the UpdatesButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void UpdatesButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Usage.IncrementUsage(UsageKeys.UpdatesAndAlerts);
                new WebHandles().CheckForUpdates(Version, false, true);
            }
            catch (Exception ex)
            {
                Error.Show("AS_AD_007", ex.ToString(), Error.MessageMode.OK);
            }
        }

        /// <summary>
        /// Handles the Click event of the AboutButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void AboutButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Usage.IncrementUsage(UsageKeys.AboutElraNor);
                About.GetAboutWindow().ShowWindow();
            }
            catch (Exception ex)
            {
                Error.WriteLog("Intro About", ex.ToString());
            }
        }
        #endregion
    }
}
