using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using System.Windows.Interop;
using System.Windows.Threading;

using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.Custom_Controls;

namespace garnoRen
{
    public partial class WaitControl : UserControl
    {
        /// <summary>
        /// Owns the UI thread that hosts Popup and its dispatcher, so other threads must marshal
        /// onto Popup.Dispatcher.
        /// </summary>
        Thread StatusThread = null;
        string tempPath = Config.GetTempPath;
        string previewFile = string.Empty;
        public int value = 0;
        SingleCaptureWindow Popup = null;
        aSDCaptureStruct obj_aSDCaptureStructLocal;
        AudioOnlyCapture audioOnlyCapture = null;
        /// <summary>
        /// Set by Stop before the popup closes, so close handlers can tell a finished recording
        /// from the user closing the wait window.
        /// </summary>
        private bool isCaptureCalculationCompleted = false;
        public WaitControl()
        {
            InitializeComponent();
        }
        public void Start(string title, AudioOnlyCapture audioOnlyCap)
        {
            // Runs a separate STA thread with its own dispatcher, so the indicator keeps updating
            // while the calling thread is busy finishing the recording.
            ManualResetEvent popupShown = new ManualResetEvent(false);
            StatusThread = new Thread(() =>
            {
                try
                {
                    Popup = new SingleCaptureWindow();
                    Popup.ResizeMode = ResizeMode.NoResize;
                    this.audioOnlyCapture = audioOnlyCap;

                    Popup.SubTitleLabel.Text = title;
                    // Runs before the lambda handler added below, so the capture windows are
                    // closed before the preview opens.
                    Popup.Closed += new EventHandler(Popup_Closed);
                    Popup.ManageUI(8);
                    Popup.Show();
                    // On a completed capture, the wait popup is replaced by a preview window on
                    // this same thread, and isCaptureCalculationCompleted is reset so a later
                    // close does not reopen it.
                    Popup.Closed += new EventHandler((lsender, le) =>
                    {
                        if (isCaptureCalculationCompleted)
                        {
                            CapturePrevPlayer capturePrev = new CapturePrevPlayer(previewFile);
                            Popup = null;
                            StatusThread = null;
                            Popup = new SingleCaptureWindow();
                            Popup.obj_aSDCaptureStruct = obj_aSDCaptureStructLocal;
                            Popup.UploadLayoutPanel.Children.Clear();
                            Popup.UploadLayoutPanel.Children.Add(capturePrev);
                            Popup.SubTitleLabel.Text = title;
                            Popup.ManageUI(3);
                            Popup.UploadLayoutPanel.Visibility = Visibility.Visible;
                            Popup.Show();
                            // The recording is in the history as pending from the moment its
                            // preview is shown, whether or not it is played.
                            Popup.SaveUploadHistory("Pending");
                            isCaptureCalculationCompleted = false;
                        }
                    });
                    popupShown.Set();
                    // Blocks here and pumps messages until the dispatcher shuts down, keeping the
                    // popup and the preview responsive.
                    Dispatcher.Run();
                }
                catch (Exception ex)
                {
                    popupShown.Set();
                }
            });

            StatusThread.SetApartmentState(ApartmentState.STA);
            StatusThread.Priority = System.Threading.ThreadPriority.Normal;

            StatusThread.Start();
            // Stop needs the processing window, so Start returns once it is shown.
            popupShown.WaitOne();
        }

        void Popup_Closed(object sender, EventArgs e)
        {
            // When the wait window closes before Stop runs (the user closed it, or Cancel), the
            // recording is abandoned: the capture windows are closed on their own thread, the
            // capture is dropped, and this thread ends, as no preview follows.
            if (!isCaptureCalculationCompleted)
            {
                Action act = () =>
                {
                    audioOnlyCapture.singleCaptureWindow.Close();
                    audioOnlyCapture.Close();
                    audioOnlyCapture.DropCapture();
                };
                audioOnlyCapture.Dispatcher.Invoke(act);
                Popup.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
            }
            Popup.Close();
        }

        /// <summary>
        /// Closes the wait window of a recording that can't be finished.
        /// </summary>
        public void Cancel()
        {
            if (Popup != null)
                Popup.Dispatcher.BeginInvoke(new Action(() => Popup.Close()));
        }

        /// <summary>
        /// Replaces the processing window that Start showed with the preview; Popup is null only
        /// when Start could not build it.
        /// </summary>
        public void Stop(string fileName, aSDCaptureStruct objAsdStru)
        {
            if (Popup != null)
            {
                isCaptureCalculationCompleted = true;

                Action act = () =>
                {
                    audioOnlyCapture.singleCaptureWindow.Close();
                    audioOnlyCapture.Close();
                };

                audioOnlyCapture.Dispatcher.Invoke(act);

                // The file name and struct are assigned on the popup thread just before the close,
                // so the close handler reads them on that thread.
                Popup.Dispatcher.BeginInvoke(new Action(() =>
                   {
                       previewFile = fileName;
                       obj_aSDCaptureStructLocal = objAsdStru;
                       Popup.Close();
                   }));
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Popup != null)
            {
                Popup.Close();
            }
        }
    }
}
