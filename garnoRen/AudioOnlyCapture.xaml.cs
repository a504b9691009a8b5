/*
 * Runs one narration capture from the start to a finished file. Window_Loaded picks the path: an
 * import file is copied by PrerecordAudio into a new timestamped capture folder, or else a
 * countdown leads to an MCI recording driven by Pause, Resume, Re-record and Stop. Both paths end
 * in FinishCapture, which hides the window, encodes the audio with ffmpeg on a background task,
 * stores the capture and hands the result to WaitControl. The shared capture struct carries the
 * folder, title, duration and the running ffmpeg id that DropCapture uses. Closing before
 * processing starts discards the folder and shows the capture window again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DRARAREN.CustomException;
using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.Enums;

namespace garnoRen
{
    /// <summary>
    /// Records the default microphone through winmm, or imports an audio file, then has ffmpeg
    /// encode it into the capture folder while WaitControl shows the processing window.
    /// </summary>
    public partial class AudioOnlyCapture : Window
    {
        #region Native
        /// <summary>
        /// The ANSI entry point. Commands are plain text, and a non-zero return is an MCI error
        /// code.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mciSendStringA", CharSet = CharSet.Ansi)]
        private static extern int mciSendString(string command, StringBuilder returnValue, int returnLength, IntPtr winHandle);

        /// <summary>
        /// Creates the child window that shows the webcam preview.
        /// </summary>
        [DllImport("avicap32.dll")]
        private static extern IntPtr capCreateCaptureWindowA(string windowName, int style, int x, int y, int width, int height, IntPtr parent, int id);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool DestroyWindow(IntPtr hWnd);

        /// <summary>
        /// Capture messages are offsets from WM_USER (0x400). Each of these five is sent to the
        /// preview window.
        /// </summary>
        private const int WM_CAP_DRIVER_CONNECT = 0x400 + 10;
        private const int WM_CAP_DRIVER_DISCONNECT = 0x400 + 11;
        private const int WM_CAP_SET_PREVIEW = 0x400 + 50;
        private const int WM_CAP_SET_PREVIEWRATE = 0x400 + 52;
        private const int WM_CAP_SET_SCALE = 0x400 + 53;
        private const int WS_CHILD = 0x40000000;
        private const int WS_VISIBLE = 0x10000000;
        /// <summary>
        /// Every MCI command refers to the open recording device by this alias.
        /// </summary>
        private const string DEVICE_ALIAS = "narration";
        #endregion

        #region Members
        /// <summary>
        /// The capture window that opened this one; it is shown again when the capture is
        /// cancelled.
        /// </summary>
        public SingleCaptureWindow singleCaptureWindow = null;
        /// <summary>
        /// Shared with the capture window. This window registers itself on it and fills in the
        /// folder, title, duration and output path.
        /// </summary>
        private aSDCaptureStruct obj_aSDCaptureStruct;
        private string importFile;
        /// <summary>
        /// Stopped while paused, so it measures recorded time only.
        /// </summary>
        private Stopwatch recordWatch = new Stopwatch();
        private DispatcherTimer clockTimer;
        private VideoCapture videoCapture = null;
        private IntPtr webcamWindow = IntPtr.Zero;
        private bool webcamUsed = false;
        /// <summary>
        /// Set when the countdown closes or by DropCapture. It ends the countdown path and keeps
        /// errors from a dropped encode from showing.
        /// </summary>
        private bool isCancelled = false;
        /// <summary>
        /// Once true, closing the window no longer deletes the folder, which the background encode
        /// is still using.
        /// </summary>
        private bool isProcessing = false;
        private WaitControl waitControl = null;
        #endregion

        /// <summary>
        /// importFile null records the microphone; otherwise that file is imported.
        /// </summary>
        public AudioOnlyCapture(SingleCaptureWindow captureWindow, string importFile)
        {
            InitializeComponent();
            singleCaptureWindow = captureWindow;
            this.importFile = importFile;
            obj_aSDCaptureStruct = captureWindow.obj_aSDCaptureStruct;
            obj_aSDCaptureStruct.obj_audioOnlyCapture = this;
            // yyyyMMddHHmmss gives a 14-digit stamp, so two captures started in the same second
            // share a folder. The trailing backslash lets file names be appended directly.
            obj_aSDCaptureStruct.FileLocation = Config.GetTempPath + "Capture_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "\\";
            Directory.CreateDirectory(obj_aSDCaptureStruct.FileLocation);

            clockTimer = new DispatcherTimer();
            clockTimer.Interval = TimeSpan.FromMilliseconds(500);
            // The tick only reads the stopwatch, so the display holds still while paused; 75
            // recorded seconds show as 00:01:15.
            clockTimer.Tick += (sender, e) => TimeText.Text = recordWatch.Elapsed.ToString(@"hh\:mm\:ss");
        }

        #region Private Methods
        private static void SendCommand(string command)
        {
            // Any non-zero result becomes an exception that names the failed command.
            int error = mciSendString(command, null, 0, IntPtr.Zero);
            if (error != 0)
                throw new InvalidOperationException("MCI error " + error + " for: " + command);
        }

        /// <summary>
        /// Counts down, then records; Esc during the count cancels the capture.
        /// </summary>
        private void CountDownAndRecord()
        {
            CountDownWnd countDown = new CountDownWnd();
            countDown.Owner = this;
            countDown.WindowClosed += () => isCancelled = true;
            // ShowDialog blocks until the countdown closes; its WindowClosed handler sets
            // isCancelled.
            countDown.ShowDialog();
            if (isCancelled)
            {
                // Window_Closed then deletes the empty folder and shows the capture window again.
                Close();
                return;
            }
            // "new type waveaudio" opens an empty recording that is written to a file only when
            // Stop saves it.
            SendCommand("open new type waveaudio alias " + DEVICE_ALIAS);
            SendCommand("record " + DEVICE_ALIAS);
            // Restart zeroes the stopwatch, so a re-record counts from zero.
            recordWatch.Restart();
            clockTimer.Start();
            StatusText.Text = "Recording...";
            SetButtons(true);
        }

        /// <summary>
        /// Pause and Resume are never enabled together, while Re-record and Stop stay enabled once
        /// recording starts.
        /// </summary>
        private void SetButtons(bool isRecording)
        {
            PauseButton.IsEnabled = isRecording;
            ResumeButton.IsEnabled = !isRecording;
            ReRecordButton.IsEnabled = StopButton.IsEnabled = true;
        }

        private void ImportAudio()
        {
            RecordPanel.Visibility = Visibility.Collapsed;
            ImportPanel.Visibility = Visibility.Visible;
            PrerecordAudio prerecordAudio = new PrerecordAudio();
            ImportPanel.Children.Add(prerecordAudio);
            // Keeps the source's extension: talk.mp3 becomes imported.mp3 in the capture folder.
            string target = obj_aSDCaptureStruct.FileLocation + "imported" + Path.GetExtension(importFile);
            // Runs after the import completes. The source name without its extension, such as
            // talk, becomes the title.
            prerecordAudio.ImportFile(importFile, target, () =>
            {
                SingleCaptureWindow.SaveUsage(obj_aSDCaptureStruct.stuserdetails.UserId, ElraNorUsageCount.ImportAudioCapture);
                FinishCapture(target, Path.GetFileNameWithoutExtension(importFile));
            });
        }

        /// <summary>
        /// Encodes the audio to the capture folder's .mp4, stores the capture and opens the preview.
        /// </summary>
        private void FinishCapture(string audioFile, string title)
        {
            // Set before the window hides, so Window_Closed no longer treats the capture as
            // abandoned.
            isProcessing = true;
            obj_aSDCaptureStruct.presentationTitle = title;
            waitControl = new WaitControl();
            waitControl.Start(title, this);
            // Hidden rather than closed, so the window handed to WaitControl stays alive during
            // the encode.
            Hide();
            string mp4File = obj_aSDCaptureStruct.FileLocation + "narration.mp4";
            Task.Run(() =>
            {
                try
                {
                    // Example: narration.wav becomes narration.mp4 with 128 kbit/s AAC audio. The
                    // -y flag overwrites an output that already exists.
                    ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ffmpeg.exe"),
                        "-y -i \"" + audioFile + "\" -c:a aac -b:a 128k \"" + mp4File + "\"");
                    // UseShellExecute must be false for stderr to be redirected, and ffmpeg writes
                    // its media details there.
                    startInfo.UseShellExecute = false;
                    startInfo.CreateNoWindow = true;
                    startInfo.RedirectStandardError = true;
                    using (Process ffmpeg = Process.Start(startInfo))
                    {
                        // Kept while the process runs so DropCapture can kill it; set back to 0
                        // once it exits.
                        obj_aSDCaptureStruct.ffmpegId = ffmpeg.Id;
                        // Reading stderr to the end before WaitForExit keeps a full pipe from
                        // leaving both processes waiting.
                        string output = ffmpeg.StandardError.ReadToEnd();
                        ffmpeg.WaitForExit();
                        obj_aSDCaptureStruct.ffmpegId = 0;
                        if (ffmpeg.ExitCode != 0)
                            throw new InvalidOperationException("ffmpeg failed: " + output);
                        // Example: "Duration: 00:03:12.45" yields 00:03:12. It is used only if no
                        // duration was set earlier, as Stop sets one for recordings.
                        System.Text.RegularExpressions.Match duration = System.Text.RegularExpressions.Regex.Match(output, @"Duration: (\d\d:\d\d:\d\d)");
                        if (obj_aSDCaptureStruct.videoDuration.Length == 0 && duration.Success)
                            obj_aSDCaptureStruct.videoDuration = duration.Groups[1].Value;
                    }
                    // The struct is updated first because SaveCaptureDetails reads from it, and
                    // only a successful encode is stored and passed on.
                    obj_aSDCaptureStruct.fileToPlayPath = mp4File;
                    SaveCaptureDetails();
                    waitControl.Stop(mp4File, obj_aSDCaptureStruct);
                }
                catch (Exception ex)
                {
                    // A capture the user dropped ends here without a message; a failed one is
                    // dropped once the message is read.
                    if (!isCancelled)
                    {
                        // The task runs off the UI thread, so the dialog is shown through the
                        // Dispatcher.
                        Dispatcher.Invoke(() => Error.Show("AS_CP_001", ex.ToString(), Error.MessageMode.OK));
                        waitControl.Cancel();
                    }
                }
            });
        }

        /// <summary>
        /// Drops a capture whose processing window closed before it was finished: ffmpeg, if it
        /// still runs, is stopped and the capture folder removed.
        /// </summary>
        public void DropCapture()
        {
            isCancelled = true;
            try
            {
                // 0 means no ffmpeg is running. An id whose process has just exited makes
                // GetProcessById or Kill throw, and that is logged.
                if (obj_aSDCaptureStruct.ffmpegId != 0)
                {
                    using (Process ffmpeg = Process.GetProcessById(obj_aSDCaptureStruct.ffmpegId))
                    {
                        ffmpeg.Kill();
                        ffmpeg.WaitForExit();
                    }
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("DropCapture", ex.ToString());
            }
            // Runs even if stopping ffmpeg failed.
            DeleteCaptureFolder();
        }

        private void DeleteCaptureFolder()
        {
            try
            {
                // The recursive delete removes the recording and any encoded output along with the
                // folder. Failures, such as a file still in use, are logged.
                Directory.Delete(obj_aSDCaptureStruct.FileLocation, true);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AudioOnlyCapture", ex.ToString());
            }
        }

        private void SaveCaptureDetails()
        {
            Dictionary<SettingFields, string> capture = new Dictionary<SettingFields, string>();
            capture.Add(SettingFields.UserID, obj_aSDCaptureStruct.stuserdetails.UserId.ToString());
            capture.Add(SettingFields.VideoTitle, obj_aSDCaptureStruct.presentationTitle);
            capture.Add(SettingFields.VideoDuration, obj_aSDCaptureStruct.videoDuration);
            capture.Add(SettingFields.FinalVideoPath, obj_aSDCaptureStruct.fileToPlayPath);
            capture.Add(SettingFields.VideoFolderName, obj_aSDCaptureStruct.FileLocation);
            // Every new capture is stored as Pending with presentation id 0.
            capture.Add(SettingFields.UploadedStatus, "Pending");
            capture.Add(SettingFields.PresentationID, "0");
            capture.Add(SettingFields.VideoUploadDate, DateTime.Now.ToString());
            using (Config config = new Config())
            {
                config.SetConfigSettings(ConfigKeyNames.CapturePrjDetails,
                    new List<Dictionary<SettingFields, string>> { capture }, true);
            }
        }

        private void CloseWebcam()
        {
            // Resetting the handle after destroying the window makes a second call do nothing.
            if (webcamWindow != IntPtr.Zero)
            {
                SendMessage(webcamWindow, WM_CAP_DRIVER_DISCONNECT, IntPtr.Zero, IntPtr.Zero);
                DestroyWindow(webcamWindow);
                webcamWindow = IntPtr.Zero;
            }
        }
        #endregion

        #region Events
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (importFile != null)
                    ImportAudio();
                else
                    CountDownAndRecord();
            }
            catch (Exception ex)
            {
                // Any failure to start, such as an MCI error opening the device, is shown. The
                // window then closes, and the capture window is shown again.
                Error.Show("AS_CP_002", ex.ToString(), Error.MessageMode.OK);
                Close();
            }
        }

        private void PauseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SingleCaptureWindow.IncrementUsage(UsageKeys.PauseButtonClicked);
                // Pause keeps the device open, so Resume continues the same recording.
                SendCommand("pause " + DEVICE_ALIAS);
                recordWatch.Stop();
                StatusText.Text = "Paused";
                SetButtons(false);
            }
            catch (Exception ex)
            {
                Error.WriteLog("PauseButton_Click", ex.ToString());
            }
        }

        private void ResumeButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SingleCaptureWindow.IncrementUsage(UsageKeys.ResumeButtonClicked);
                SendCommand("resume " + DEVICE_ALIAS);
                recordWatch.Start();
                StatusText.Text = "Recording...";
                SetButtons(true);
            }
            catch (Exception ex)
            {
                Error.WriteLog("ResumeButton_Click", ex.ToString());
            }
        }

        private void ReRecordButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SingleCaptureWindow.IncrementUsage(UsageKeys.ReRecordButtonClicked);
                clockTimer.Stop();
                // Called directly rather than through SendCommand, so a close that fails does not
                // stop the re-record. The unsaved recording is discarded.
                mciSendString("close " + DEVICE_ALIAS, null, 0, IntPtr.Zero);
                recordWatch.Reset();
                TimeText.Text = "00:00:00";
                CountDownAndRecord();
            }
            catch (Exception ex)
            {
                Error.WriteLog("ReRecordButton_Click", ex.ToString());
            }
        }

        private void StopButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string wavFile = obj_aSDCaptureStruct.FileLocation + "narration.wav";
                // The recording must be stopped before it is saved, and saved before close
                // releases it.
                SendCommand("stop " + DEVICE_ALIAS);
                SendCommand("save " + DEVICE_ALIAS + " \"" + wavFile + "\"");
                SendCommand("close " + DEVICE_ALIAS);
                recordWatch.Stop();
                clockTimer.Stop();
                // Example: two minutes of recording with a 30 s pause in between gives 00:02:00,
                // since the stopwatch was stopped during the pause.
                obj_aSDCaptureStruct.videoDuration = recordWatch.Elapsed.ToString(@"hh\:mm\:ss");
                if (videoCapture != null)
                    videoCapture.Close();

                long userId = obj_aSDCaptureStruct.stuserdetails.UserId;
                SingleCaptureWindow.SaveUsage(userId, ElraNorUsageCount.Captured);
                SingleCaptureWindow.SaveUsage(userId, ElraNorUsageCount.LiveAudioCapture);
                if (webcamUsed)
                    SingleCaptureWindow.SaveUsage(userId, ElraNorUsageCount.LiveVideoCapture);
                // The title is "Narration " followed by the date and the time to the minute.
                FinishCapture(wavFile, "Narration " + DateTime.Now.ToString("yyyy.MM.dd HH.mm"));
            }
            catch (Exception ex)
            {
                Error.Show("AS_CP_003", ex.ToString(), Error.MessageMode.OK);
            }
        }

        private void WebcamButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only one webcam window exists at a time; a second click brings it forward.
                if (videoCapture != null)
                {
                    videoCapture.Activate();
                    return;
                }
                videoCapture = new VideoCapture(this);
                videoCapture.VideoCaptureClosed += new VideoCapture.ClosingEvent(videoCapture_VideoCaptureClosed);
                videoCapture.Show();
                System.Windows.Forms.Panel panel = videoCapture.PanelPreview;
                // The preview is created as a child of the WinForms panel, at the panel's size at
                // that moment.
                webcamWindow = capCreateCaptureWindowA("Webcam", WS_CHILD | WS_VISIBLE, 0, 0, panel.Width, panel.Height, panel.Handle, 0);
                SendMessage(webcamWindow, WM_CAP_DRIVER_CONNECT, IntPtr.Zero, IntPtr.Zero);
                // wParam 1 turns scaling on, so the image fits the preview window.
                SendMessage(webcamWindow, WM_CAP_SET_SCALE, new IntPtr(1), IntPtr.Zero);
                // The preview rate is in milliseconds per frame: 66 ms gives about 15 frames a
                // second.
                SendMessage(webcamWindow, WM_CAP_SET_PREVIEWRATE, new IntPtr(66), IntPtr.Zero);
                SendMessage(webcamWindow, WM_CAP_SET_PREVIEW, new IntPtr(1), IntPtr.Zero);
                // Counted as a video capture at Stop, even if the webcam window was closed again.
                webcamUsed = true;
            }
            catch (Exception ex)
            {
                Error.WriteLog("WebcamButton_Click", ex.ToString());
            }
        }

        void videoCapture_VideoCaptureClosed()
        {
            CloseWebcam();
            // Clearing the field lets the next webcam click create a new window.
            videoCapture = null;
        }

        /// <summary>
        /// A capture closed before processing started is dropped and the capture window comes back.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            clockTimer.Stop();
            if (videoCapture != null)
                videoCapture.Close();
            // After FinishCapture the folder belongs to the encode, so only an unprocessed capture
            // is discarded.
            if (!isProcessing)
            {
                // Unchecked, because the device may never have been opened.
                mciSendString("close " + DEVICE_ALIAS, null, 0, IntPtr.Zero);
                DeleteCaptureFolder();
                singleCaptureWindow.Show();
            }
        }
        #endregion
    }
}
