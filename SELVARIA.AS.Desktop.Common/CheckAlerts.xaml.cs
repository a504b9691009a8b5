using System;
using System.Windows;
using System.Windows.Documents;
using SELVARIA.AS.Desktop.Common.Enums;
using DRARAREN.CustomException;

namespace SELVARIA.AS.Desktop.Common
{
    /// <summary>
    /// Shows an update or alert message from the service, or the up-to-date message for
    /// NoUpdates. "Do not show again" is stored under the window's key.
    /// </summary>
    public partial class CheckAlerts : Window
    {
        #region Variables
        private ConfigKeyNames alertKey;
        private AlertsInfo currentAlertInfo;
        #endregion

        #region Constructor
        /// <summary>
        /// key is ShowAlerts, ChkUpdates or NoUpdates; the version is shown in the up-to-date
        /// message.
        /// </summary>
        public CheckAlerts(ConfigKeyNames key, string assemblyVersion)
        {
            InitializeComponent();
            alertKey = key;
            if (key == ConfigKeyNames.NoUpdates)
            {
                MessageText.Text = "You have the latest version (" + assemblyVersion + ").";
                DoNotShowCheckBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                DoNotShowCheckBox.IsChecked = !GetDefaultSetting();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The message from the service; setting it fills the window.
        /// </summary>
        public AlertsInfo CurrentAlertInfo
        {
            get { return currentAlertInfo; }
            set
            {
                currentAlertInfo = value;
                MessageText.Text = value.Message;
                MoreInfoText.Text = value.MoreInfo;
                SetLink(DownloadLinkText, DownloadLink, value.DownloadLink);
                SetLink(UrlLinkText, UrlLink, string.IsNullOrEmpty(value.URL) ? value.DefaultURL : value.URL);
                if (value.WindowSize.Width > 0 && value.WindowSize.Height > 0)
                {
                    SizeToContent = SizeToContent.Manual;
                    Width = value.WindowSize.Width;
                    Height = value.WindowSize.Height;
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// True when alerts of this key are to be shown.
        /// </summary>
        public bool GetDefaultSetting()
        {
            using (Config config = new Config())
            {
                return config.GetAlertSettings(alertKey);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Shows the link's line only for an absolute address.
        /// </summary>
        private static void SetLink(FrameworkElement holder, Hyperlink link, string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                link.NavigateUri = uri;
                holder.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles the Click event of the DownloadLink and UrlLink controls.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Link_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(((Hyperlink)sender).NavigateUri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                Error.WriteLog("CheckAlerts", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Click event of the DoNotShowCheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void DoNotShowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (Config config = new Config())
                {
                    config.SetConfigSettings(alertKey, (DoNotShowCheckBox.IsChecked != true).ToString());
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("CheckAlerts", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Click event of the CloseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                Error.WriteLog("CheckAlerts", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Closed event of the window. A closed window can't be shown again, so the
        /// next check builds a new one.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                WebHandles.alertsWindow = null;
            }
            catch (Exception ex)
            {
                Error.WriteLog("CheckAlerts", ex.ToString());
            }
        }
        #endregion
    }
}
