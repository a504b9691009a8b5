/*
 * Plays one media file on request, with seek and volume sliders. Clicking play sets the source and
 * starts playback. When the media opens, the seek slider's maximum becomes the length in seconds
 * and a one-second timer starts that copies the playback position into the slider. The isTimerTick
 * flag tells these timer writes apart from the user dragging the slider, and unloading the control
 * stops the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DRARAREN.CustomException;

namespace SELVARIA.AS.Desktop.Common.Custom_Controls
{
    /// <summary>
    /// Interaction logic for CapturePrevPlayer.xaml
    /// </summary>
    public partial class CapturePrevPlayer : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// A new timer is created each time the media opens.
        /// </summary>
        DispatcherTimer videoTimer;
        bool isTimerTick = false;
        string renderFile = string.Empty;
        /// <summary>
        /// The path is only stored here and is loaded when play is clicked.
        /// </summary>
        public CapturePrevPlayer(string fileToPlay)
        {
            InitializeComponent();
            renderFile = fileToPlay;
        }

        /// <summary>
        /// MediaElement.Volume takes a value from 0 to 1, and the slider value is assigned
        /// directly.
        /// </summary>
        private void sliderVolume_ValueChanged_1(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            PreviewMedia.Volume = sliderVolume.Value;
        }

        private void sliderSeek_ValueChanged_1(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // A timer tick moves the slider to where the player already is, so only a move by the
            // user seeks.
            if (!isTimerTick)
                PreviewMedia.Position = TimeSpan.FromSeconds(sliderSeek.Value);
        }

        /// <summary>
        /// The slider works in seconds, so a 90.5 s clip gives a Maximum of 90.5, and seeking uses
        /// TimeSpan.FromSeconds on the same scale.
        /// </summary>
        private void PreviewMedia_MediaOpened_1(object sender, RoutedEventArgs e)
        {
            TimeSpan naturalDuration = PreviewMedia.NaturalDuration.TimeSpan;
            sliderSeek.Maximum = naturalDuration.TotalSeconds;
            videoTimer = new DispatcherTimer();
            videoTimer.Tick += new EventHandler(videoTimer_Tick);
            videoTimer.Interval = new TimeSpan(0, 0, 1);
            videoTimer.Start();
        }

        /// <summary>
        /// The flag is set around the assignment so that sliderSeek_ValueChanged_1 does not seek
        /// back to the same spot. With a one-second interval the slider can trail playback by up to
        /// a second.
        /// </summary>
        private void videoTimer_Tick(object sender, EventArgs e)
        {
            isTimerTick = true;
            sliderSeek.Value = PreviewMedia.Position.TotalSeconds;
            isTimerTick = false;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The media is closed when the player leaves its window, so the timer ends with it.
            if (videoTimer != null)
                videoTimer.Stop();
        }

        /// <summary>
        /// Manual LoadedBehavior is needed for Play() to control playback. A relative path makes
        /// new Uri throw, which is caught and logged before the button is disabled, so play can be
        /// tried again.
        /// </summary>
        private void btnPlay_Click_1(object sender, RoutedEventArgs e)
        {

            try
            {
                Error.WriteLog("MP file path",renderFile);
                PreviewMedia.LoadedBehavior = MediaState.Manual;
                PreviewMedia.Source = new Uri(renderFile);
                PreviewMedia.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(PreviewMedia_MediaFailed);
                btnPlay.IsEnabled = false;
                sliderSeek.Visibility = System.Windows.Visibility.Visible;
                sliderVolume.Visibility = System.Windows.Visibility.Visible;
                PreviewMedia.Play();
                Error.WriteLog("MP file play done", renderFile);
            }
            catch (Exception ex)
            {

                Error.WriteLog("media player", ex.ToString());
            }
        }

        /// <summary>
        /// The failure is logged, and the button stays disabled and the sliders stay visible.
        /// </summary>
        void PreviewMedia_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            Error.WriteLog("PreviewMedia_MediaFailed", e.ErrorException.ToString());

        }

    }
}
