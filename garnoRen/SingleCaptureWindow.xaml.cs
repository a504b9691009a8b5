/*
 * Drives one audio capture from start to sharing, with ManageUI swapping the buttons and the
 * single child of UploadLayoutPanel for each mode. Record and Import hand off to AudioOnlyCapture
 * and hide this window. Looks fine leads to the upload form, and Discard removes the file's
 * history record and its folder. Upload checks the form, reads the default account, and runs
 * ProcessUpload.Upload on a pool thread. Progress is queued back to the window's dispatcher, and
 * UploadFinished then runs on the UI thread to write the history and open the share form. Closing
 * the window ends its dispatcher thread unless the window is processing or an upload is still
 * running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DRARAREN.CustomException;
using SELVARIA.ABL.ASD.Domain;
using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.aSWeb;
using SELVARIA.AS.Desktop.Common.Custom_Controls;
using SELVARIA.AS.Desktop.Common.Enums;

namespace garnoRen
{
    /// <summary>
    /// The capture window. ManageUI switches its modes: 0 start (Record, Import audio),
    /// 8 processing, 3 preview, 4 upload details, 5 uploading, 6 share.
    /// </summary>
    public partial class SingleCaptureWindow : Window
    {
        #region Members
        /// <summary>
        /// The mode values are not consecutive, and ManageUI tests each one exactly; a value such
        /// as 1 hides every mode button but leaves Close and the layout panel visible.
        /// </summary>
        public const int START_MODE = 0;
        public const int PREVIEW_MODE = 3;
        public const int UPLOAD_MODE = 4;
        public const int UPLOADING_MODE = 5;
        public const int SHARE_MODE = 6;
        public const int PROCESSING_MODE = 8;

        /// <summary>
        /// The usage log of the running program; the start sets it.
        /// </summary>
        public static UsageInfoWZ usageInfoObject = null;

        /// <summary>
        /// Shared by the upload, history and discard steps: the user id and type, the file path,
        /// its folder (ending in a separator), the title and the duration.
        /// </summary>
        public aSDCaptureStruct obj_aSDCaptureStruct;
        private SingleVideoUploadControl uploadControl = null;
        private CapturePreview capturePreview = null;
        private ShareCapturedVideo shareControl = null;
        /// <summary>
        /// Stays null until an upload succeeds; while it is null, history records get presentation
        /// id "0" and an empty URL.
        /// </summary>
        private RequestUploaded uploadedDetails = null;
        /// <summary>
        /// 1 when the privacy combo's second item is chosen, else 0; it feeds both the upload
        /// request and the share form.
        /// </summary>
        private int isPrivate = 0;
        /// <summary>
        /// Both sizes are written only on the UI thread, by UploadProgress.
        /// </summary>
        private long transferedSize = 0;
        /// <summary>
        /// 0 means no progress has been reported yet, so SaveUploadHistory falls back to reading
        /// the file's length.
        /// </summary>
        private long totalFileSize = 0;
        /// <summary>
        /// Read by Window_Closed to decide whether the thread may end.
        /// </summary>
        private int currentMode = START_MODE;
        /// <summary>
        /// True from the start of the upload until UploadFinished; while it is true, closing the
        /// window leaves its thread running so that the result can still be written.
        /// </summary>
        private bool isUploading = false;
        #endregion

        public SingleCaptureWindow()
        {
            InitializeComponent();
            obj_aSDCaptureStruct = new aSDCaptureStruct();
            // With no stored default account the user id keeps its default; UploadButton_Click
            // reads the account again before uploading.
            Dictionary<SettingFields, string> account = GetDefaultAccount();
            if (account != null)
            {
                obj_aSDCaptureStruct.stuserdetails.UserId = Convert.ToInt64(account[SettingFields.UserID]);
                obj_aSDCaptureStruct.stuserdetails.UserType = account[SettingFields.UserType];
            }
            ManageUI(START_MODE);
        }

        #region Public Methods
        /// <summary>
        /// Each mode button is shown only in its own mode. Close is hidden only while processing,
        /// and the layout panel only in start and processing modes. For example, mode 5 shows just
        /// Close and the panel, since no button belongs to 5.
        /// </summary>
        public void ManageUI(int mode)
        {
            currentMode = mode;
            RecordButton.Visibility = ImportButton.Visibility = ShowIn(mode, START_MODE);
            StartText.Visibility = ShowIn(mode, START_MODE);
            ProcessingPanel.Visibility = ShowIn(mode, PROCESSING_MODE);
            DiscardButton.Visibility = LooksFineButton.Visibility = ShowIn(mode, PREVIEW_MODE);
            UploadButton.Visibility = ShowIn(mode, UPLOAD_MODE);
            ShareButton.Visibility = ShowIn(mode, SHARE_MODE);
            CloseButton.Visibility = mode == PROCESSING_MODE ? Visibility.Collapsed : Visibility.Visible;
            UploadLayoutPanel.Visibility = mode == START_MODE || mode == PROCESSING_MODE ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Opens the upload details for a file that was not recorded here.
        /// </summary>
        public void StartUpload(string filePath)
        {
            obj_aSDCaptureStruct.fileToPlayPath = filePath;
            // GetFullPath gives a relative path a directory. For example, "C:\a\b.wav" yields the
            // folder "C:\a\" and the title "b".
            obj_aSDCaptureStruct.FileLocation = Path.GetDirectoryName(Path.GetFullPath(filePath)) + Path.DirectorySeparatorChar;
            obj_aSDCaptureStruct.presentationTitle = Path.GetFileNameWithoutExtension(filePath);
            SubTitleLabel.Text = obj_aSDCaptureStruct.presentationTitle;
            ShowUploadDetails();
        }

        /// <summary>
        /// Writes this recording's record of the upload history with the given status, in place of
        /// any earlier record of the same file.
        /// </summary>
        public void SaveUploadHistory(string status)
        {
            // Errors are logged rather than thrown, so a failed history write never breaks the
            // upload continuation or the discard.
            try
            {
                Dictionary<SettingFields, string> account = GetDefaultAccount();
                using (Config config = new Config())
                {
                    // Removing the file's earlier records first keeps at most one record per file
                    // path.
                    List<Dictionary<SettingFields, string>> history = RemoveHistory(config);
                    Dictionary<SettingFields, string> record = new Dictionary<SettingFields, string>();
                    record.Add(SettingFields.UserID, obj_aSDCaptureStruct.stuserdetails.UserId.ToString());
                    // With no default account, the name and mail fields are stored as empty
                    // strings.
                    record.Add(SettingFields.Username, account != null ? account[SettingFields.FirstName] : string.Empty);
                    record.Add(SettingFields.VideoTitle, obj_aSDCaptureStruct.presentationTitle);
                    record.Add(SettingFields.VideoDuration, obj_aSDCaptureStruct.videoDuration);
                    record.Add(SettingFields.VideoFolderName, obj_aSDCaptureStruct.FileLocation);
                    record.Add(SettingFields.UploadedStatus, status);
                    record.Add(SettingFields.PresentationID, uploadedDetails != null ? uploadedDetails.PresentationID.ToString() : "0");
                    record.Add(SettingFields.URL, uploadedDetails != null ? uploadedDetails.PresentationUrl : string.Empty);
                    record.Add(SettingFields.VideoUploadDate, DateTime.Now.ToString());
                    // Stored in whole KB by integer division; for example, 1,536,000 bytes becomes
                    // "1500 KB". Before any progress is reported, the size is read from the file;
                    // a missing file throws, and the catch below logs it.
                    record.Add(SettingFields.TotalFileSize, (totalFileSize > 0 ? totalFileSize : new FileInfo(obj_aSDCaptureStruct.fileToPlayPath).Length) / 1024 + " KB");
                    record.Add(SettingFields.ElraNorUrl, uploadedDetails != null ? uploadedDetails.PresentationUrl : string.Empty);
                    // Stays "0 KB" when the upload fails before the first chunk is sent.
                    record.Add(SettingFields.TransferedSize, transferedSize / 1024 + " KB");
                    record.Add(SettingFields.ZipFilePath, obj_aSDCaptureStruct.fileToPlayPath);
                    record.Add(SettingFields.MailID, account != null ? account[SettingFields.MailID] : string.Empty);
                    // Holds the raw byte count, unlike TotalFileSize, and is "0" when no progress
                    // was reported.
                    record.Add(SettingFields.ZipFileSize, totalFileSize.ToString());
                    history.Add(record);
                    // The whole list is written back, so the removal and the new record are saved
                    // together.
                    config.SetConfigSettings(ConfigKeyNames.VideoUploadedHis, history, false);
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("SaveUploadHistory", ex.ToString());
            }
        }

        /// <summary>
        /// The stored account whose id is the default account, or null when there is none.
        /// </summary>
        public static Dictionary<SettingFields, string> GetDefaultAccount()
        {
            string defaultAccountName;
            // GetAccounts returns the default account's name through the out parameter, and that
            // name is compared against each account's UserID value.
            List<Dictionary<SettingFields, string>> accounts = new Config().GetAccounts(out defaultAccountName);
            if (accounts != null)
            {
                foreach (Dictionary<SettingFields, string> account in accounts)
                {
                    // The comparison is an exact string match, and the first matching account is
                    // returned.
                    if (account[SettingFields.UserID] == defaultAccountName)
                        return account;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends a usage count to the service without holding up the window.
        /// </summary>
        public static void SaveUsage(long userId, ElraNorUsageCount type)
        {
            // The task is not awaited, so the window never waits on the service, and usage records
            // from quick clicks may arrive in any order.
            Task.Run(() =>
            {
                try
                {
                    using (WebHandles webHandles = new WebHandles())
                    {
                        webHandles.SaveWZUsageInfoInDB(userId, type);
                    }
                }
                catch (Exception ex)
                {
                    // Runs on a pool thread, so a failure is only logged and never reaches the UI.
                    Error.WriteLog("SaveWZUsageInfoInDB", ex.ToString());
                }
            });
        }

        public static void IncrementUsage(UsageKeys usageType)
        {
            // Does nothing until usageInfoObject has been set.
            if (usageInfoObject != null)
                usageInfoObject.IncrementUsage(usageType);
        }
        #endregion

        #region Private Methods
        private static Visibility ShowIn(int mode, int shownMode)
        {
            return mode == shownMode ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The panel holds exactly one child at a time; DiscardButton_Click relies on child 0 being
        /// the preview player.
        /// </summary>
        private void ShowInLayout(UIElement element, int mode)
        {
            UploadLayoutPanel.Children.Clear();
            UploadLayoutPanel.Children.Add(element);
            ManageUI(mode);
        }

        /// <summary>
        /// Returns the stored list without the records for the current file path. Nothing is saved
        /// until the caller passes the list to SetConfigSettings.
        /// </summary>
        private List<Dictionary<SettingFields, string>> RemoveHistory(Config config)
        {
            List<Dictionary<SettingFields, string>> history = config.GetVideoUploadList();
            history.RemoveAll(record => record[SettingFields.ZipFilePath] == obj_aSDCaptureStruct.fileToPlayPath);
            return history;
        }

        private void ShowUploadDetails()
        {
            // A new form is created on every call, so nothing typed earlier is kept apart from the
            // title.
            uploadControl = new SingleVideoUploadControl();
            uploadControl.TitleTextBox.Text = obj_aSDCaptureStruct.presentationTitle;
            ShowInLayout(uploadControl, UPLOAD_MODE);
        }

        /// <summary>
        /// Convert.ToInt32 throws OverflowException for a user id beyond the int range. Category
        /// and license are the combos' SelectedIndex values, which are -1 when nothing is selected.
        /// </summary>
        private RequestUploadDetails GetUploadDetails(Dictionary<SettingFields, string> account)
        {
            RequestUploadDetails details = new RequestUploadDetails();
            details.EncAccountName = account[SettingFields.MailID];
            details.EncAccountPassword = account[SettingFields.Password];
            details.UserId = Convert.ToInt32(account[SettingFields.UserID]);
            details.UserName = account[SettingFields.FirstName];
            details.EmailId = account[SettingFields.MailID];
            details.TypeOfuser = account[SettingFields.UserType];
            details.FileName = Path.GetFileName(obj_aSDCaptureStruct.fileToPlayPath);
            details.Title = uploadControl.TitleTextBox.Text.Trim();
            details.Description = uploadControl.DescriptionTextBox.Text.Trim();
            // TrimEnd removes only trailing commas: "a,b,," becomes "a,b".
            details.Tags = uploadControl.TagsTextBox.CustomText.TrimEnd(',');
            details.CategoryID = uploadControl.CategoryComboBox.SelectedIndex;
            details.LicenseID = uploadControl.LicenseComboBox.SelectedIndex;
            details.IsPrivate = isPrivate == 1;
            details.IsNewPrivate = (short)isPrivate;
            return details;
        }

        /// <summary>
        /// Called from the pool thread inside Upload, so the state and the preview are updated
        /// through the window's dispatcher. For example, 32768 of 131072 bytes shows 25.0, and a
        /// zero-length file shows 100.
        /// </summary>
        private void UploadProgress(long bytesSent, long totalBytes)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                transferedSize = bytesSent;
                totalFileSize = totalBytes;
                capturePreview.ProcessSuccessful(totalBytes > 0 ? bytesSent * 100.0 / totalBytes : 100);
            }));
        }

        /// <summary>
        /// Writes the upload's result to the history. A window closed during the upload kept its
        /// thread for this; the thread ends once the result is written.
        /// </summary>
        private void UploadFinished(Task<RequestUploaded> upload)
        {
            // Runs on the UI thread because the continuation was scheduled on the click handler's
            // synchronization context.
            try
            {
                // Cleared first, so a close from this point on ends the thread through
                // Window_Closed instead.
                isUploading = false;
                if (upload.IsFaulted)
                {
                    // upload.Exception is an AggregateException that wraps whatever Upload threw,
                    // including a WebException from the FTP server.
                    Error.WriteLog("AS_UP_001", upload.Exception.ToString());
                    SaveUploadHistory("Failed");
                }
                else
                {
                    // Set before SaveUploadHistory so that the record carries the presentation id
                    // and URL.
                    uploadedDetails = upload.Result;
                    SaveUploadHistory("Uploaded");
                    SaveUsage(obj_aSDCaptureStruct.stuserdetails.UserId, ElraNorUsageCount.Upload);
                }

                // A window that was closed or hidden during the upload is not updated; its thread
                // is ended instead.
                if (!IsVisible)
                    EndWindowThread();
                else if (upload.IsFaulted)
                    capturePreview.ProcessUnsuccessful();
                else
                {
                    shareControl = new ShareCapturedVideo(isPrivate, obj_aSDCaptureStruct);
                    if (shareControl.privateSharingTabControl != null)
                        shareControl.privateSharingTabControl.pid = uploadedDetails.PresentationID;
                    shareControl.TabContentChangeEvent += new ShareCapturedVideo.TabControlWindowChangeEventHandler(shareControl_TabContentChangeEvent);
                    // Disabled until the share form raises "isEnable" through the tab event.
                    ShareButton.IsEnabled = false;
                    ShowInLayout(shareControl, SHARE_MODE);
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("UploadFinished", ex.ToString());
            }
        }

        /// <summary>
        /// A preview runs on the thread WaitControl started; once its window is done, that
        /// thread's dispatcher has nothing left to serve, whether or not the start window's thread
        /// still runs.
        /// </summary>
        private void EndWindowThread()
        {
            // The application's main dispatcher is never shut down here; any other dispatcher, or
            // every dispatcher when there is no Application, is shut down. Background priority
            // lets queued work, such as progress updates, run first.
            if (Application.Current == null || Dispatcher != Application.Current.Dispatcher)
                Dispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// A true flag with "isEnable" enables the button, while a true flag with "isVisible" hides
        /// it; any other event name is ignored.
        /// </summary>
        void shareControl_TabContentChangeEvent(string eventName, bool isAddContactWindow)
        {
            if (eventName == "isEnable")
                ShareButton.IsEnabled = isAddContactWindow;
            else if (eventName == "isVisible")
                ShareButton.Visibility = isAddContactWindow ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// A passcode, when given, is sent at the end of the message.
        /// </summary>
        private void ShareByEmail(CommonMethod commonMethod, Dictionary<SettingFields, string> account, TextBox recipientsBox, TextBox messageBox,
            Label recipientsLabel, Label messageLabel, FrameworkElement successBar, System.Windows.Documents.Run sharedCount, FrameworkElement failureBar, string passcode)
        {
            // The placeholder texts count as empty input.
            string recipients = recipientsBox.Text.StartsWith("Enter an e-mail address") ? string.Empty : recipientsBox.Text.Trim();
            string message = messageBox.Text == "Write your message here." ? string.Empty : messageBox.Text.Trim();
            // Both labels are set before the return, so an empty message and a bad address are
            // flagged together.
            recipientsLabel.Visibility = recipients.Length == 0 || !commonMethod.checkEmailValidation(recipients, uploadedDetails.PresentationID) ? Visibility.Visible : Visibility.Collapsed;
            messageLabel.Visibility = message.Length == 0 || !commonMethod.checkMessageLength(message) ? Visibility.Visible : Visibility.Collapsed;
            if (recipientsLabel.Visibility == Visibility.Visible || messageLabel.Visibility == Visibility.Visible)
                return;
            // The passcode is appended after validation, so the message length check does not
            // count it.
            if (!string.IsNullOrEmpty(passcode))
                message += Environment.NewLine + "Passcode: " + passcode;

            // A thrown exception goes up to ShareButton_Click, which shows it in a dialog.
            if (new ProcessUpload().ShareByEmail(commonMethod, account[SettingFields.MailID], account[SettingFields.Password], uploadedDetails.PresentationID, recipients, message))
            {
                sharedCount.Text = commonMethod.totalSharedContacts.ToString();
                successBar.Visibility = Visibility.Visible;
                SaveUsage(obj_aSDCaptureStruct.stuserdetails.UserId, ElraNorUsageCount.ShareViaEmail);
            }
            else if (failureBar != null)
                failureBar.Visibility = Visibility.Visible;
            else
                Error.Show("AS_SN_003", "SharePresentation refused", Error.MessageMode.OK);
        }

        private void PostToCourse(PublicSharingTabControl form)
        {
            form.CoursesEmptyEmailLbl.Visibility = form.TextBox_CoursesTitle.Text.Trim().Length == 0 ? Visibility.Visible : Visibility.Collapsed;
            // SelectedValue must be a boxed long; any other type, or no selection, returns without
            // posting or showing a result.
            if (form.CoursesEmptyEmailLbl.Visibility == Visibility.Visible || !(form.CmbSelectCourse.SelectedValue is long))
                return;
            // Course type 1 posts to a chosen day, and any other type to a section.
            object section = form.courseType == 1 ? form.CmbSelectDay.SelectedValue : form.CmbSelectSection.SelectedValue;
            // A negative id counts as no selection.
            if (!(section is long) || (long)section < 0)
                return;

            // Stays false if the service call throws, so the failure border is shown.
            bool posted = false;
            try
            {
                posted = new ProcessUpload().PostToCourse(obj_aSDCaptureStruct.stuserdetails.UserId, uploadedDetails.PresentationID,
                    (long)form.CmbSelectCourse.SelectedValue, (long)section, form.TextBox_CoursesTitle.Text.Trim(), form.Textbox_CoursesDescription.Text.Trim());
            }
            catch (Exception ex)
            {
                Error.WriteLog("PostToCourse", ex.ToString());
            }
            form.CoursesUploadSuccessfulBorder.Visibility = posted ? Visibility.Visible : Visibility.Collapsed;
            form.CoursesShareFailureBorder.Visibility = posted ? Visibility.Collapsed : Visibility.Visible;
            if (posted)
                SaveUsage(obj_aSDCaptureStruct.stuserdetails.UserId, ElraNorUsageCount.PostToCourses);
        }
        #endregion

        #region Events
        private void RecordButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The path is null for recording; the window is hidden rather than closed, so
                // Window_Closed does not run and the thread stays alive.
                new AudioOnlyCapture(this, null).Show();
                Hide();
            }
            catch (Exception ex)
            {
                Error.WriteLog("RecordButton_Click", ex.ToString());
            }
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
                dialog.Filter = "Audio files|*.wav;*.mp3;*.wma;*.m4a;*.aac|All files|*.*";
                // ShowDialog returns a nullable bool, so a cancelled or dismissed dialog does
                // nothing.
                if (dialog.ShowDialog(this) == true)
                {
                    new AudioOnlyCapture(this, dialog.FileName).Show();
                    Hide();
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("ImportButton_Click", ex.ToString());
            }
        }

        private void DiscardButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IncrementUsage(UsageKeys.DiscardClicked);
                SaveUsage(obj_aSDCaptureStruct.stuserdetails.UserId, ElraNorUsageCount.Discarded);
                // The history record is dropped before the file is touched, so it is gone even if
                // the folder delete fails.
                using (Config config = new Config())
                {
                    config.SetConfigSettings(ConfigKeyNames.VideoUploadedHis, RemoveHistory(config), false);
                }
                // The preview holds the file open once played, so it is closed before the folder is
                // deleted.
                ((CapturePrevPlayer)UploadLayoutPanel.Children[0]).PreviewMedia.Close();
                UploadLayoutPanel.Children.Clear();
                // Deletes the whole capture folder, including every file in it.
                if (Directory.Exists(obj_aSDCaptureStruct.FileLocation))
                    Directory.Delete(obj_aSDCaptureStruct.FileLocation, true);
            }
            catch (Exception ex)
            {
                Error.WriteLog("DiscardButton_Click", ex.ToString());
            }
            // Outside the try block, so the window closes even when a step above fails.
            Close();
        }

        private void LooksFineButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IncrementUsage(UsageKeys.LooksFineClicked);
                UploadLayoutPanel.Children.Clear();
                ShowUploadDetails();
            }
            catch (Exception ex)
            {
                Error.WriteLog("LooksFineButton_Click", ex.ToString());
            }
        }

        private void UploadButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Usage is counted before validation, so a rejected click is counted too.
                IncrementUsage(UsageKeys.UploadToElraNorClicked);
                string title = uploadControl.TitleTextBox.Text.Trim();
                // Angle brackets are rejected in the title and the description; the user stays on
                // the form.
                if (title.Length == 0 || title.Contains("<") || title.Contains(">"))
                {
                    uploadControl.TagLimitLabelAnimation(title.Length == 0 ? "*Please enter a title." : "*Title contains invalid characters.", uploadControl.TitleLimitLabel);
                    return;
                }
                if (uploadControl.DescriptionTextBox.Text.Contains("<") || uploadControl.DescriptionTextBox.Text.Contains(">"))
                {
                    uploadControl.TagLimitLabelAnimation("*Invalid characters in presentation Description.", uploadControl.DescriptionlimitLabel);
                    return;
                }
                // The account is read again, so a sign-in made after the window opened is used.
                Dictionary<SettingFields, string> account = GetDefaultAccount();
                if (account == null)
                {
                    Error.Show("AS_UW_001", "No account is signed in.", Error.MessageMode.OK, "Please sign in from the start window, then upload again.");
                    return;
                }
                obj_aSDCaptureStruct.stuserdetails.UserId = Convert.ToInt64(account[SettingFields.UserID]);
                obj_aSDCaptureStruct.stuserdetails.UserType = account[SettingFields.UserType];

                obj_aSDCaptureStruct.presentationTitle = title;
                isPrivate = uploadControl.PrivacyComboBox.SelectedIndex == 1 ? 1 : 0;
                RequestUploadDetails details = GetUploadDetails(account);
                // Copied into a local before Task.Run, so the pool thread uses this path even if
                // the struct changes later.
                string filePath = obj_aSDCaptureStruct.fileToPlayPath;

                capturePreview = new CapturePreview(filePath);
                ShowInLayout(capturePreview, UPLOADING_MODE);
                SaveUsage(obj_aSDCaptureStruct.stuserdetails.UserId, ElraNorUsageCount.UploadStarted);

                // Set before the task starts so that a close during the upload keeps the thread
                // alive.
                isUploading = true;
                // Exceptions from Upload do not reach the catch below; they arrive in
                // UploadFinished as a faulted task.
                Task.Run(() => new ProcessUpload().Upload(details, filePath, UploadProgress))
                    .ContinueWith(UploadFinished, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                Error.WriteLog("UploadButton_Click", ex.ToString());
            }
        }

        private void ShareButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IncrementUsage(UsageKeys.ShareButtonClicked);
                Dictionary<SettingFields, string> account = GetDefaultAccount();
                CommonMethod commonMethod = new CommonMethod(obj_aSDCaptureStruct.stuserdetails.UserId);
                PublicSharingTabControl publicForm = shareControl.publicSharingTabControl;
                PrivateSharingTabControl privateForm = shareControl.privateSharingTabControl;

                // A public form with its course tab selected posts to a course; every other case
                // shares by e-mail.
                if (publicForm != null && publicForm.TabItemElraNorShare.IsSelected)
                {
                    PostToCourse(publicForm);
                    return;
                }
                IncrementUsage(UsageKeys.ShareEmailsUsage);
                // The public form has a failure bar and no passcode. The private form has no
                // failure bar and sends its passcode only when the checkbox is ticked.
                if (publicForm != null)
                    ShareByEmail(commonMethod, account, publicForm.TextBox_AddPeople, publicForm.Textbox_Message, publicForm.EmptyEmailLbl,
                        publicForm.MessageValidation, publicForm.UploadSuccessfulBorder, publicForm.TotalSharedContacts, publicForm.ShareFailureBorder, null);
                else
                    ShareByEmail(commonMethod, account, privateForm.TextBox_AddPeople, privateForm.TextBox_Message, privateForm.EmptyEmailLbl,
                        privateForm.MessageValidation, privateForm.UploadSuccessfulBorder, privateForm.TotalSharedContacts, null,
                        privateForm.SendPassChkBox.IsChecked == true ? privateForm.PassCodeValue : null);
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, errors here are shown to the user instead of only
                // being logged.
                Error.Show("AS_SN_004", ex.ToString(), Error.MessageMode.OK);
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The processing window's thread is ended by WaitControl, which follows it with the
        /// preview; an upload in progress keeps the thread until UploadFinished.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing during processing leaves the thread running, and closing during an upload
            // leaves it for UploadFinished to end.
            if (currentMode != PROCESSING_MODE && !isUploading)
                EndWindowThread();
        }
        #endregion
    }
}
