/*
 * Hosts a preview of a captured file and shows upload progress. When the control loads, it hides
 * the progress bar and its text, then puts a new CapturePrevPlayer for the stored file path into
 * PreviewLayoutPanel. Callers then report the outcome: ProcessSuccessful shows the bar with a
 * value, and ProcessUnsuccessful hides it and shows lblError.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DRARAREN.CustomException;
using SELVARIA.AS.Desktop.Common.Custom_Controls;

namespace SELVARIA.AS.Desktop.Common
{
    /// <summary>
    /// Interaction logic for CapturePreview.xaml
    /// </summary>
    public partial class CapturePreview : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Stays empty when the parameterless constructor is used, and Window_Loaded_1 still builds
        /// a player from it.
        /// </summary>
        private string fileToPlay = string.Empty;
        public CapturePreview()
        {
            InitializeComponent();
        }

        public CapturePreview(string fileToPlay)
        {
            InitializeComponent();
            this.fileToPlay = fileToPlay;
        }
        private void UploadProgressBar_ValueChanged_1(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }

        /// <summary>
        /// Each call shows the bar and its text again and sets the bar's value, so repeated calls
        /// can drive the progress display.
        /// </summary>
        public void ProcessSuccessful(double value)
        {
            UploadProgressBarText.Visibility = System.Windows.Visibility.Visible;
            UploadProgressBar.Visibility = System.Windows.Visibility.Visible;
            UploadProgressBar.Value = value;
        }
        
        /// <summary>
        /// Nothing in this control hides lblError again after this call.
        /// </summary>
        public void ProcessUnsuccessful()
        {
            Error.WriteLog("ProcessUnSucessfull", string.Empty);
            UploadProgressBarText.Visibility = System.Windows.Visibility.Hidden;
            UploadProgressBar.Visibility = System.Windows.Visibility.Hidden;
            lblError.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Clearing the panel first means a second load replaces the player instead of adding
        /// another one. Any exception is logged with the file path and swallowed, which can leave
        /// the panel empty.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            try
            {


                UploadProgressBarText.Visibility = System.Windows.Visibility.Hidden;
                UploadProgressBar.Visibility = System.Windows.Visibility.Hidden;
                Error.WriteLog("Window_Loaded_1", fileToPlay);
                CapturePrevPlayer capturePrevPlayer = new CapturePrevPlayer(fileToPlay);

                PreviewLayoutPanel.Children.Clear();
                PreviewLayoutPanel.Children.Add(capturePrevPlayer);
                PreviewLayoutPanel.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                Error.WriteLog("Window_Loaded_1" + fileToPlay, ex.ToString());
            }

        }

    }
}
