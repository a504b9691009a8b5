using System.Windows;

namespace SELVARIA.AS.Desktop.Common
{
    /// <summary>
    /// Shows a message while a web call runs. Cancel raises CancelCallEvent and closes the window.
    /// </summary>
    public partial class WaitWindow : Window
    {
        #region Custom Event
        /// <summary>
        /// Raised when the user cancels the wait.
        /// </summary>
        public delegate void CancelCall();

        public event CancelCall CancelCallEvent;
        #endregion

        #region Constructor
        public WaitWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the text shown above the progress bar.
        /// </summary>
        /// <param name="waitMessage">The wait message.</param>
        public void SetMessage(string waitMessage)
        {
            MessageText.Text = waitMessage;
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles the Click event of the CancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (CancelCallEvent != null)
                CancelCallEvent();
            Close();
        }
        #endregion
    }
}
