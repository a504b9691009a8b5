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
        public Intro()
        {
            InitializeComponent();
        }

        private static UsageInfoWZ Usage
        {
            get { return ((App)Application.Current).usageInfoObject; }
        }

        private static string Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        private void ShowAccount()
        {
            Dictionary<SettingFields, string> account = SingleCaptureWindow.GetDefaultAccount();
            AccountText.Visibility = account != null ? Visibility.Visible : Visibility.Collapsed;
            SignInPanel.Visibility = account != null ? Visibility.Collapsed : Visibility.Visible;
            if (account != null)
                AccountText.Text = "Signed in as " + account[SettingFields.FirstName] + " (" + account[SettingFields.MailID] + ")";
        }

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
        /// Checks the e-mail and password with the service and stores the account as the default.
        /// </summary>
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
                    Error.Show("AS_AD_001", "Sign in refused for " + mailId, Error.MessageMode.OK);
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

        private void UploadHistoryButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Usage.IncrementUsage(UsageKeys.UploadHistoryClicked);
                new UploadHistory(Usage).GetHistoryWindow().ShowWindow();
            }
            catch (Exception ex)
            {
                Error.WriteLog("Intro Upload history", ex.ToString());
            }
        }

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
    }
}
