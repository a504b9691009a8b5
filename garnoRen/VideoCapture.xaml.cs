/*
 * A video capture window that, when built with an AudioOnlyCapture, is owned by that window,
 * notifies VideoCaptureClosed subscribers while closing, and closes on Escape.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;


namespace garnoRen
{
    public partial class VideoCapture : Window
    {
         AudioOnlyCapture audioOnlyCapture = null;

         public delegate void ClosingEvent();

         /// <summary>
         /// Raised from Window_Closing; it stays null until a subscriber attaches.
         /// </summary>
         public event ClosingEvent VideoCaptureClosed = null;

         public VideoCapture()
        {
            InitializeComponent();
        }

         /// <summary>
         /// Sets the given capture window as owner and hands focus back to it.
         /// </summary>
         public VideoCapture(AudioOnlyCapture MainWindow)
         {
             InitializeComponent();
             this.Owner = MainWindow;
             this.audioOnlyCapture = MainWindow;
             this.audioOnlyCapture.Focus();
         }

        /// <summary>
        /// Tells a VideoCaptureClosed subscriber, if there is one, that this window closes.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (VideoCaptureClosed != null)
                VideoCaptureClosed();
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (Key.Escape == e.Key)
            {
                this.Close();
            }
        }
    }
}
