using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using DRARAREN.CustomException;

using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.Enums;

namespace SELVARIA.WZ.Recorder
{
    /// <summary>
    /// Interaction logic for CustomerInfo.xaml
    /// </summary>
    public partial class CustomerInfo : Window
    {
        #region Private Variables
        /// <summary>
        /// The choice read from the settings at the last load. Saving compares the radio buttons
        /// against it to decide whether anything changed.
        /// </summary>
        bool isOriginalValue;
        /// <summary>
        /// Set to null in Closing, so the next GetCustInfoWindow call builds a new window in place
        /// of the closed one.
        /// </summary>
        static CustomerInfo customerInfoObject;
        #endregion

        #region Constructor
        private CustomerInfo()
        {
            InitializeComponent();
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Gets the CustInfo window.
        /// </summary>
        /// <returns></returns>
        internal static CustomerInfo GetCustInfoWindow()
        {
            if (null == customerInfoObject)
            {
                customerInfoObject = new CustomerInfo();
            }
            return customerInfoObject;
        }
        #endregion

        #region Events

        /// <summary>
        /// Handles the Activated event of the customerInfoObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void customerInfoObject_Activated(object sender, System.EventArgs e)
        {
            // Runs each time the window gains focus, but reads the stored choice only before the
            // window has loaded, so a selection not yet saved is kept.
            if (!IsLoaded)
                InitializeWindow();
        }

        /// <summary>
        /// Handles the Loaded event of the customerInfoObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void customerInfoObject_Loaded(object sender, RoutedEventArgs e)
        {
            OptionsSeparator.Background = new SolidColorBrush(Config.LineStyle);
            InitializeWindow();
        }

        /// <summary>
        /// Handles the Closing event of the customerInfoObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void customerInfoObject_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing runs for every way of closing the window. Only the Close button and Escape
            // save first, so closing from the title bar keeps the stored choice.
            customerInfoObject.Loaded -= new RoutedEventHandler(customerInfoObject_Loaded);
            customerInfoObject.Activated -= new System.EventHandler(customerInfoObject_Activated);
            customerInfoObject.Closing -= new System.ComponentModel.CancelEventHandler(customerInfoObject_Closing);
            customerInfoObject = null;
        }

        /// <summary>
        /// Handles the Click event of the closeWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void closeWindow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A failed save is logged and the window still closes, so the choice is not kept.
                SaveConfigSettings();
            }
            catch (System.Exception ex)
            {
                Error.WriteLog("AS", ex.ToString());
            }
            Close();
        }

        /// <summary>
        /// Handles the KeyDown event of the customerInfoObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void customerInfoObject_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                try
                {
                    SaveConfigSettings();
                }
                catch (System.Exception ex)
                {
                    Error.WriteLog("AS", ex.ToString());
                }
                Close();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Initializes the window.
        /// </summary>
        private void InitializeWindow()
        {
            try
            {
                //load reporting data send option in settings
                LoadConfigSettings();
            }
            catch (System.Exception ex)
            {
                Error.WriteLog("AS", ex.ToString());
            }
        }

        /// <summary>
        /// Loads the config settings.
        /// </summary>
        private void LoadConfigSettings()
        {
            using (Config setupConfig = new Config())
            {
                // If no value is stored, false is used, which selects "No".
                isOriginalValue = setupConfig.GetSendInfoSettings(ConfigKeyNames.SendInfo, false);
            }

            // Both buttons share one group, so checking one clears the other.
            if (isOriginalValue == true)
            {
                SendInfo.IsChecked = true;
            }
            else
            {
                DonotSendInfo.IsChecked = true;
            }
        }

        /// <summary>
        /// Saves the config settings.
        /// </summary>
        private void SaveConfigSettings()
        {
            //check settings has been changed
            if (SendInfo.IsChecked != isOriginalValue)
            {
                //then save in setting
                using (Config setupConfig = new Config())
                {
                    // Writes only when the choice differs from the loaded value. For example, if
                    // the stored value is false and the user picks Yes, "True" is written.
                    setupConfig.SetConfigSettings(ConfigKeyNames.SendInfo, SendInfo.IsChecked.ToString());
                }
            }
        }
        #endregion
    }
}
