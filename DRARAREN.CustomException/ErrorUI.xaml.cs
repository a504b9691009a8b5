/*
 * Turns an error code into the dialog's three texts and shows the buttons that suit a message
 * mode. The constructor looks up the code, splits the entry on '|', fills the text blocks and then
 * sets CurrentMessageMode to OK, so only the OK button shows until a caller sets another mode.
 * Each result button's Tag is parsed into a MessageResult when the button is clicked, so
 * CurrentMessageResult is only meaningful after the window has closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DRARAREN.CustomException.Resources;

namespace DRARAREN.CustomException
{
    /// <summary>
    /// The error dialog that Error shows. Its texts come from Resources/Messages.resx, whose
    /// entries hold "heading|sub-heading|description"; a code with no entry uses AS_IU_General.
    /// </summary>
    public partial class ErrorUI : Window
    {
        /// <summary>
        /// Starts at OK; the constructor sets it again through the property so the button
        /// visibilities match the mode.
        /// </summary>
        private Error.MessageMode currentMessageMode = Error.MessageMode.OK;
        /// <summary>
        /// Changes only in ResultButton_Click, so a window closed any other way reports OK.
        /// </summary>
        private Error.MessageResult currentMessageResult = Error.MessageResult.OK;

        public string ErrorHeading { get; private set; }
        public string ErrorSubHeading { get; private set; }
        public string ErrorDescription { get; private set; }
        /// <summary>
        /// The constructor only ever sets this to an empty string.
        /// </summary>
        public string IconImageSource { get; private set; }

        /// <summary>
        /// Passes an empty formattedMsg, so the description comes from the code's entry.
        /// </summary>
        public ErrorUI(string errorCode, string errorTrace, string errorMessageAddOn)
            : this(errorCode, errorTrace, errorMessageAddOn, string.Empty)
        {
        }

        /// <summary>
        /// A non-empty formattedMsg replaces the description that the code gives.
        /// </summary>
        public ErrorUI(string errorCode, string errorTrace, string errorMessageAddOn, string formattedMsg)
        {
            // Runs outside the try block, because everything inside it uses the text blocks and
            // buttons that this call creates.
            InitializeComponent();
            try
            {
                // A null or empty code skips the lookup, since GetString throws on a null name. A
                // code with no entry returns null and falls through to the general message.
                string message = string.IsNullOrEmpty(errorCode) ? null : Messages.ResourceManager.GetString(errorCode);
                if (string.IsNullOrEmpty(message))
                    message = Messages.AS_IU_General;
                // Example: an entry "Save failed|Disk|Try again" gives three parts. An entry with
                // no '|' gives one part, and the sub-heading and description stay empty.
                string[] parts = message.Split('|');

                ErrorHeading = parts[0];
                ErrorSubHeading = parts.Length > 1 ? parts[1] : string.Empty;
                ErrorDescription = parts.Length > 2 ? parts[2] : string.Empty;
                // The formatted message replaces only the description; the add-on below is still
                // appended to it.
                if (!string.IsNullOrEmpty(formattedMsg))
                    ErrorDescription = formattedMsg;
                // Example: the description "Could not save." with the add-on "(file.txt)" becomes
                // "Could not save. (file.txt)".
                if (!string.IsNullOrEmpty(errorMessageAddOn))
                    ErrorDescription += " " + errorMessageAddOn;
                IconImageSource = string.Empty;

                HeadingText.Text = ErrorHeading;
                SubHeadingText.Text = ErrorSubHeading;
                DescriptionText.Text = ErrorDescription;
                // Goes through the property, not the field, so the button visibilities are applied
                // too.
                CurrentMessageMode = Error.MessageMode.OK;
            }
            catch (Exception ex)
            {
                // The exception is logged and the constructor returns normally, so the window can
                // still be shown with whatever text was set before the failure.
                Error.WriteLog("ErrorUI", ex.ToString());
            }
        }

        /// <summary>
        /// Shows the buttons the mode offers. Log and LogOnly never reach here: Error only logs them.
        /// </summary>
        public Error.MessageMode CurrentMessageMode
        {
            get { return currentMessageMode; }
            set
            {
                currentMessageMode = value;
                // The six flags are OK, Cancel, Yes, No, Yes-to-all and No-to-all. YesNoAll turns
                // on four of them, while SaveCancel shows only Cancel here and Save below.
                SetButtons(value == Error.MessageMode.OK || value == Error.MessageMode.OKCancel || value == Error.MessageMode.ReportOk || value == Error.MessageMode.Exit,
                    value == Error.MessageMode.OKCancel || value == Error.MessageMode.SaveCancel,
                    value == Error.MessageMode.Yes || value == Error.MessageMode.YesNo || value == Error.MessageMode.YesNoAll,
                    value == Error.MessageMode.YesNo || value == Error.MessageMode.YesNoAll,
                    value == Error.MessageMode.YesAll || value == Error.MessageMode.YesNoAll,
                    value == Error.MessageMode.NoAll || value == Error.MessageMode.YesNoAll);
                ReportButton.Visibility = value == Error.MessageMode.ReportOk ? Visibility.Visible : Visibility.Collapsed;
                SaveButton.Visibility = value == Error.MessageMode.SaveCancel ? Visibility.Visible : Visibility.Collapsed;
                // Exit reuses the OK button with a Close caption, so its result still comes from
                // the OK button's Tag.
                OkButton.Content = value == Error.MessageMode.Exit ? "Close" : "OK";
            }
        }

        public Error.MessageResult CurrentMessageResult
        {
            get { return currentMessageResult; }
        }

        /// <summary>
        /// The log that ReportOk shows with the error.
        /// </summary>
        public string LogString
        {
            get { return LogTextBox.Text; }
            set
            {
                // Any value, even an empty one, makes the log box visible.
                LogTextBox.Text = value;
                LogTextBox.Visibility = Visibility.Visible;
            }
        }

        private void SetButtons(bool ok, bool cancel, bool yes, bool no, bool yesAll, bool noAll)
        {
            OkButton.Visibility = ok ? Visibility.Visible : Visibility.Collapsed;
            CancelButton.Visibility = cancel ? Visibility.Visible : Visibility.Collapsed;
            YesButton.Visibility = yes ? Visibility.Visible : Visibility.Collapsed;
            NoButton.Visibility = no ? Visibility.Visible : Visibility.Collapsed;
            YesAllButton.Visibility = yesAll ? Visibility.Visible : Visibility.Collapsed;
            NoAllButton.Visibility = noAll ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ResultButton_Click(object sender, RoutedEventArgs e)
        {
            // Every result button shares this handler. A Tag that is not a string holding a
            // MessageResult name or value throws here, and the window then stays open.
            currentMessageResult = (Error.MessageResult)Enum.Parse(typeof(Error.MessageResult), (string)((Button)sender).Tag);
            Close();
        }
    }
}
