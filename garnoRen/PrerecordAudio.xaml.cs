/*
 * Imports an audio file by copying it on a background task while a 200 ms timer moves a progress
 * bar forward. The timer is the state shared between ImportFile and timer_Elapsed: ImportFile
 * starts it just before the copy, and the copy's continuation stops it. That continuation runs
 * back on the caller's context, where it either reports a failed copy or fills the bar and calls
 * the caller's callback.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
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
        /// <summary>
        /// Path.GetExtension returns the extension with its leading dot and ImportFile lowercases
        /// it before the lookup, so entries must stay lowercase and keep the dot.
        /// </summary>
        private static readonly string[] SUPPORTED_TYPES = { ".wav", ".mp3", ".wma", ".m4a", ".aac" };
        /// <summary>
        /// Elapsed is raised on a thread-pool thread rather than the UI thread, which is why
        /// timer_Elapsed goes through the Dispatcher.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer(200);

        public PrerecordAudio()
        {
            try
            {
                InitializeComponent();
                // Wired once here, so every import reuses this one timer and handler.
                timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the control can exist without a working timer
                // handler.
                Error.WriteLog("PrerecordAudio", ex.ToString());
            }
        }

        /// <summary>
        /// Copies an audio file of a supported type to targetFile, showing progress, then calls
        /// completed. Another type only shows lblNonSupported.
        /// </summary>
        public void ImportFile(string sourceFile, string targetFile, Action completed)
        {
            LblImport.Text = "Importing " + Path.GetFileName(sourceFile);
            // For example "Song.MP3" gives ".mp3" and is accepted, while a name with no extension
            // gives an empty string, index -1, and is rejected.
            if (Array.IndexOf(SUPPORTED_TYPES, Path.GetExtension(sourceFile).ToLower()) < 0)
            {
                ProgressGrid.Visibility = Visibility.Collapsed;
                lblNonSupported.Content = "This file type is not supported. Choose a .wav, .mp3, .wma, .m4a or .aac file.";
                return;
            }
            timer.Start();
            // The continuation uses the context captured here, so ImportFile must be called on the
            // UI thread for the continuation to touch the controls; Copy overwrites any existing
            // targetFile.
            Task.Run(() => File.Copy(sourceFile, targetFile, true)).ContinueWith(copy =>
            {
                timer.Stop();
                if (copy.IsFaulted)
                {
                    Error.WriteLog("PrerecordAudio", copy.Exception.ToString());
                    lblNonSupported.Content = "The file could not be imported.";
                    return;
                }
                // The timer only estimates progress (10 per tick, every 200 ms), so a successful
                // copy sets the bar to its maximum whatever the ticks reached.
                CalProgress.Value = CalProgress.Maximum;
                completed();
            }, TaskScheduler.FromCurrentSynchronizationContext());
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
                // Invoke blocks the timer thread until the UI thread has applied the increment.
                this.Dispatcher.Invoke(() =>
                {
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
