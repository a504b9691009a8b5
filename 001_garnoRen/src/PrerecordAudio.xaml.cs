using System;
using System.Windows.Controls;
using System.Timers;
using DRARAREN.CustomException;

namespace garnoRen
{
    /// <summary>
    /// PrerecordAudio
    /// </summary>
    public partial class PrerecordAudio : System.Windows.Controls.UserControl
    {
        public PrerecordAudio()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Error.WriteLog("PrerecordAudio", ex.ToString());
            }
        }

        /// <summary>
        /// Event handler for timer elapse event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Elapsed fires on a thread-pool thread, so the ProgressBar is updated through the
                // Dispatcher.
                this.Dispatcher.Invoke(() =>
                {
                    // Adds 10 per tick. Value is coerced to Maximum 100, so ten ticks fill the
                    // bar.
                    CalProgress.Value += 10;
                });
            }
            catch (Exception ex)
            {
                Error.WriteLog("timer_Elapsed", ex.ToString());
            }
        }
    }
}
