using System.Windows;

namespace SELVARIA.AS.Desktop.Common
{
    /// <summary>
    /// Shows a message while a web call runs. Cancel raises CancelCallEvent and closes the window.
    /// </summary>
    public partial class WaitWindow : Window
    {
        public delegate void CancelCall();

        public event CancelCall CancelCallEvent;

        public WaitWindow()
        {
            InitializeComponent();
        }

        public void SetMessage(string waitMessage)
        {
            MessageText.Text = waitMessage;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (CancelCallEvent != null)
                CancelCallEvent();
            Close();
        }
    }
}
