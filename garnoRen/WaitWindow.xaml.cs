/*
 * Shows a busy window without blocking the caller. Start builds a second WaitWindow on a new STA
 * thread that runs its own dispatcher loop, and waits until that window is shown. Stop closes it
 * through that thread's dispatcher, and the Closed handler then ends the loop and the thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using System.Threading;


namespace garnoRen
{
    /// <summary>
    /// Interaction logic for WaitWindow.xaml
    /// </summary>
    public partial class WaitWindow : Window
    {
        Thread StatusThread = null;
        WaitWindow Popup = null;
        public WaitWindow()
        {
            InitializeComponent();
        }

        public void Start()
        {
            ManualResetEvent popupShown = new ManualResetEvent(false);
            StatusThread = new Thread(() =>
            {
                try
                {
                    Popup = new WaitWindow();
                    Popup.Show();
                    // Shutting down the dispatcher makes Dispatcher.Run return, so the thread
                    // ends; clearing Popup makes a later Stop do nothing.
                    Popup.Closed += new EventHandler((lsender, le) =>
                    {
                        Popup.Dispatcher.InvokeShutdown();
                        Popup = null;
                        StatusThread = null;
                    });
                    popupShown.Set();
                    System.Windows.Threading.Dispatcher.Run();
                }
                catch (Exception ex)
                {
                    // Set on failure too, or Start would wait forever; Popup may then be null,
                    // which Stop skips.
                    popupShown.Set();
                    MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                }
            });
            StatusThread.SetApartmentState(ApartmentState.STA);
            StatusThread.Priority = System.Threading.ThreadPriority.Normal;
            StatusThread.Start();
            // Stop needs the popup, so Start returns once it is shown.
            popupShown.WaitOne();
        }

        public void Stop()
        {
            if (Popup != null)
            {
                // The popup belongs to the other thread, so only its dispatcher may close it;
                // BeginInvoke returns without waiting.
                Popup.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Popup.Close();
                }));
            }
        }
    }
}
