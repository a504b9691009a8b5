#region namespace declaration
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Web.Services.Protocols;
using DRARAREN.CustomException;
#endregion

namespace garnoRen
{
    /// <summary>
    /// Interaction logic for PrivateSharingTabControl.xaml
    /// </summary>
    public partial class PrivateSharingTabControl : System.Windows.Controls.UserControl
    {
        public DateTime? expiryTime;
        /// <summary>
        /// Expiry days taken from the selected daysBox entry when the passcode is saved; it is set
        /// to -1 when the expiry checkbox is unchecked.
        /// </summary>
        public Double days;
        /// <summary>
        /// Expiry hours taken from the selected hrsBox entry when the passcode is saved; it is set
        /// to -1 together with days when expiry is off.
        /// </summary>
        public Double hours;
        /// <summary>
        /// clicked_Button carries a tag such as "Text Changed", "Text empty" or "addContact", and
        /// isPrivate is this control's isPrivate field.
        /// </summary>
        public delegate void ShareControlEventHandler(String clicked_Button, short isPrivate); 	//The defination of delegate 
        /// <summary>
        /// Raised by the radio button clicks, by text changes in the address box and by
        /// AddContacts_Click.
        /// </summary>
        public event ShareControlEventHandler ShareControl_ChangeEvent;

        public Boolean IfHasPasscode = false;
        public String EmailsText = String.Empty;
        public String MessageText = String.Empty;
        /// <summary>
        /// Set to the trimmed passcode box text after each SavePasscode call, whether the call
        /// returned true or false.
        /// </summary>
        public String PassCodeValue = String.Empty;
        /// <summary>
        /// Set to false when a save attempt fails the passcode checks (empty, longer than 10
        /// characters, or containing &lt;, &gt; or ?).
        /// </summary>
        public Boolean isPasscode = true;
        /// <summary>
        /// The uploaded presentation's id, which the capture window sets; sent to SavePasscode.
        /// </summary>
        internal long pid = 0;
        /// <summary>
        /// Stays true until the first passcode radio click has moved both expiry lists to their
        /// last entries, so later clicks keep whatever the user picked.
        /// </summary>
        Boolean listFlag = true;
        /// <summary>
        /// Passed unchanged with every ShareControl_ChangeEvent raised in this class; it starts at
        /// 1.
        /// </summary>
        short isPrivate = 1;
        /// <summary>
        /// Initialization for Private Sharing User Control
        /// </summary>
        public PrivateSharingTabControl()
        {
            InitializeComponent();
        }

        #region Control Events
        /// <summary>
        /// To Wire PasscodeSection
        /// </summary>
        private void EnterPasscodeRadioButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MiddlePanle.Visibility = System.Windows.Visibility.Visible;
                OnlyPeopleISelectedRightPanel.Visibility = Visibility.Collapsed;
                PasscodeSection.Visibility = System.Windows.Visibility.Visible;
                PasscodeValidation.Visibility = System.Windows.Visibility.Collapsed;
                EnterPasscodeTextBlock.BorderBrush = Brushes.White;
                // The passcode placeholder counts as empty here, so the send-passcode-in-email
                // option comes back only when the box holds a typed passcode.
                if (EnterPasscodeText.Text != string.Empty && EnterPasscodeText.Text != "Enter text or number to set passcode.")
                {
                    SendPassCodeInEmail.Visibility = System.Windows.Visibility.Visible;
                }
                // The placeholder is matched by its leading words through Contains, so the host
                // hears "Text Changed" only when the address box holds typed text.
                if (TextBox_AddPeople.Text != string.Empty && !TextBox_AddPeople.Text.Contains("Enter an e-mail address or brireNix"))
                {
                    ShareControl_ChangeEvent("Text Changed", isPrivate);
                }
                if (listFlag)
                {
                    // Selects the last entry of each list; with N entries that is index N-1, and
                    // ScrollIntoView brings that entry into view.
                    daysBox.SelectedIndex = daysBox.Items.Count - 1;
                    daysBox.ScrollIntoView(daysBox.Items[daysBox.Items.Count - 1]);
                    hrsBox.SelectedIndex = hrsBox.Items.Count - 1;
                    hrsBox.ScrollIntoView(hrsBox.Items[hrsBox.Items.Count - 1]);
                    listFlag = false;
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("Enter passcode radio buton clicked", ex.ToString());
            }
        }
        /// <summary>
        /// To Wire Passcode UI section
        /// </summary>
        private void EnterPasscodeRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only shows the section; the click handler does the rest of the layout and the
                // one-time list setup.
                PasscodeSection.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                Error.WriteLog("EnterPasscodeRadioButton_Checked", ex.ToString());
            }
        }
        /// <summary>
        /// To wire private sharing settings for only me
        /// </summary>
        private void OnlyIcanRadioButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hides the middle panel and tells the host "Text empty" whatever the address box
                // holds, so no recipients count for this choice.
                MiddlePanle.Visibility = System.Windows.Visibility.Collapsed;
                ShareControl_ChangeEvent("Text empty", isPrivate);
                // Shows the right panel and hides the passcode section, the email option and any
                // red passcode error.
                OnlyPeopleISelectedRightPanel.Visibility = System.Windows.Visibility.Visible;
                PasscodeSection.Visibility = System.Windows.Visibility.Collapsed;
                SendPassCodeInEmail.Visibility = System.Windows.Visibility.Collapsed;
                PasscodeValidation.Visibility = System.Windows.Visibility.Collapsed;
                EnterPasscodeTextBlock.BorderBrush = Brushes.White;
            }
            catch (Exception ex)
            {
                Error.WriteLog("Only I can radio button clicked", ex.ToString());
            }
        }
        /// <summary>
        /// To wire private sharing settings for everyOne
        /// </summary>
        private void everyOneRadioButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same layout as the people-I-select choice: middle panel shown, passcode parts
                // hidden, and "Text Changed" raised only when the address box holds typed text.
                MiddlePanle.Visibility = System.Windows.Visibility.Visible;
                OnlyPeopleISelectedRightPanel.Visibility = Visibility.Collapsed;
                PasscodeSection.Visibility = Visibility.Collapsed;
                SendPassCodeInEmail.Visibility = System.Windows.Visibility.Collapsed;
                PasscodeValidation.Visibility = System.Windows.Visibility.Collapsed;
                EnterPasscodeTextBlock.BorderBrush = Brushes.White;
                if (TextBox_AddPeople.Text != string.Empty && !TextBox_AddPeople.Text.Contains("Enter an e-mail address or brireNix"))
                {
                    ShareControl_ChangeEvent("Text Changed", isPrivate);
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("Every one radio button clicked", ex.ToString());
            }
        }
        /// <summary>
        /// To wire private sharing settings for only people selected
        /// </summary>
        private void OnlyPeopleISelectRadioButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Identical in effect to everyOneRadioButton_Click, including the label it writes
                // to the log.
                MiddlePanle.Visibility = System.Windows.Visibility.Visible;
                OnlyPeopleISelectedRightPanel.Visibility = Visibility.Collapsed;
                PasscodeSection.Visibility = Visibility.Collapsed;
                SendPassCodeInEmail.Visibility = System.Windows.Visibility.Collapsed;
                PasscodeValidation.Visibility = System.Windows.Visibility.Collapsed;
                EnterPasscodeTextBlock.BorderBrush = Brushes.White;
                if (TextBox_AddPeople.Text != string.Empty && !TextBox_AddPeople.Text.Contains("Enter an e-mail address or brireNix"))
                {
                    ShareControl_ChangeEvent("Text Changed", isPrivate);
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("Every one radio button clicked", ex.ToString());
            }
        }
        /// <summary>
        /// To wire textbox gotfocus event
        /// </summary>
        private void TextBox_AddPeople_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trimming first lets the placeholder match even with stray spaces around it.
                TextBox_AddPeople.Text = TextBox_AddPeople.Text.Trim();
                // Only the full placeholder is cleared; the box then switches from placeholder
                // style (11pt, #888) to input style (12pt, black).
                if (TextBox_AddPeople.Text == "Enter an e-mail address or brireNix user name separated by a comma.")
                {
                    TextBox_AddPeople.Text = string.Empty;
                    TextBox_AddPeople.FontSize = 12;
                    TextBox_AddPeople.Foreground = Brushes.Black;
                }
                // Focusing the box hides the empty-address and no-contacts notices and the
                // passcode error highlight.
                EmptyEmailLbl.Visibility = System.Windows.Visibility.Collapsed;
                NoContactBar.Visibility = Visibility.Collapsed;
                PasscodeValidation.Visibility = System.Windows.Visibility.Collapsed;
                EnterPasscodeTextBlock.BorderBrush = Brushes.White;
            }
            catch (Exception ex)
            {
                Error.WriteLog("AddPeople textbox GotFocus", ex.ToString());
            }
        }
        /// <summary>
        /// To wire textbox lostfocus event
        /// </summary>
        private void TextBox_AddPeople_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox_AddPeople.Text = TextBox_AddPeople.Text.Trim();
                // Whitespace-only input ends up empty after the trim above and gets the
                // placeholder back. For example "  " is trimmed to "", which raises TextChanged
                // and sends "Text empty", and setting the placeholder then raises TextChanged
                // again, which sends nothing.
                if (TextBox_AddPeople.Text == string.Empty)
                {
                    var converter = new BrushConverter();
                    TextBox_AddPeople.Foreground = (Brush)converter.ConvertFrom("#888");
                    TextBox_AddPeople.Text = "Enter an e-mail address or brireNix user name separated by a comma.";
                    TextBox_AddPeople.FontSize = 11;
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("AddPeople  textbox LostFocus", ex.ToString());
            }
        }
        /// <summary>
        /// To wire textbox text changed event
        /// </summary>
        private void TextBox_AddPeople_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Whitespace-only text is trimmed and reported to the host as "Text empty".
                if (TextBox_AddPeople.Text.Trim() == string.Empty)
                {
                    TextBox_AddPeople.Text = TextBox_AddPeople.Text.Trim();
                    ShareControl_ChangeEvent("Text empty", isPrivate);
                }
                else if (!TextBox_AddPeople.Text.Contains("Enter an e-mail address or brireNix user name separated by a comma."))
                {
                    ShareControl_ChangeEvent("Text Changed", isPrivate);
                }
                EmptyEmailLbl.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                Error.WriteLog("Add people text changed", ex.ToString());
            }
        }
        /// <summary>
        /// To wire textbox gotfocus event
        /// </summary>
        private void TextBox_Message_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box or the "Write your message here." placeholder is cleared and
                // switched to input style; typed text is left as it is.
                if (TextBox_Message.Text == "Write your message here." || TextBox_Message.Text == string.Empty)
                {
                    TextBox_Message.Text = string.Empty;
                    TextBox_Message.FontSize = 12;
                    TextBox_Message.Foreground = Brushes.Black;
                }
                MessageValidation.Visibility = System.Windows.Visibility.Collapsed;
                NoContactBar.Visibility = System.Windows.Visibility.Collapsed;
                EnterPasscodeTextBlock.BorderBrush = Brushes.White;
            }
            catch (Exception ex)
            {
                Error.WriteLog("Message textbox gotFocus", ex.ToString());
            }
        }
        /// <summary>
        /// To wire textbox lostfocus event
        /// </summary>
        private void TextBox_Message_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // This text is not trimmed, so only an exactly empty message gets the placeholder
                // and a message of spaces stays as typed.
                if (TextBox_Message.Text == string.Empty)
                {
                    var converter = new BrushConverter();
                    TextBox_Message.Foreground = (Brush)converter.ConvertFrom("#888");
                    TextBox_Message.Text = "Write your message here.";
                    TextBox_Message.FontSize = 11;
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("Message textbox LostFocus", ex.ToString());
            }
        }
        /// <summary>
        /// To wire chechbox checked event
        /// </summary>
        private void PasscodeExpiryCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Enables the expiry lists and replaces the brushes stored under their resource
                // keys with white, so the lists look active.
                if (PasscodeExpiryCheckBox.IsChecked.GetValueOrDefault() == true)
                {
                    PasscodeExpiryTime.IsEnabled = true;
                    daysBox.IsEnabled = true;
                    hrsBox.IsEnabled = true;
                    daysBox.Resources["daysListBoxControlBrushKey"] = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                    hrsBox.Resources["hrsListBoxControlBrushKey"] = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                    PasscodeTextBlock.Foreground = Brushes.Black;
                    // Save is made available again only when the passcode box holds typed text,
                    // while unchecking below makes it available whatever the box holds.
                    if (EnterPasscodeText.Text.Trim().Length > 0 && !EnterPasscodeText.Text.Contains("Enter text or number to set passcode."))
                    {
                        btn_SaveChanges.Content = "Save Changes"; btn_SaveChanges.Background = Brushes.LightGray;
                        btn_SaveChanges.IsEnabled = true; btn_SaveChanges.Width = 80;
                    }
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("Passcode expiry checkbox is checked", ex.ToString());
            }
        }
        /// <summary>
        /// To wire checkbox unchecked event
        /// </summary>
        private void PasscodeExpiryCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Greys out and disables the expiry lists. A save made in this state sends -1 for
                // both days and hours.
                if (PasscodeExpiryCheckBox.IsChecked.HasValue && PasscodeExpiryCheckBox.IsChecked.Value == false)
                {
                    PasscodeExpiryTime.IsEnabled = false;
                    daysBox.IsEnabled = false;
                    hrsBox.IsEnabled = false;
                    daysBox.Resources["daysListBoxControlBrushKey"] = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGray);
                    hrsBox.Resources["hrsListBoxControlBrushKey"] = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGray);
                    var converter = new BrushConverter();
                    PasscodeTextBlock.Foreground = (Brush)converter.ConvertFrom("#888");
                    btn_SaveChanges.Content = "Save Changes"; btn_SaveChanges.Background = Brushes.LightGray;
                    btn_SaveChanges.IsEnabled = true; btn_SaveChanges.Width = 80;
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("Passcode expiry checkbox is Unchecked", ex.ToString());
            }
        }
        /// <summary>
        /// To wire Save button click event
        /// </summary>
        private void btn_SaveChanges_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Placeholder text becomes empty here, so it fails with "Passcode Required" and is
                // never sent as a passcode.
                string enteredPasscode = EnterPasscodeText.Text.Trim();

                if (enteredPasscode.Contains("Enter text or number to set"))
                {
                    enteredPasscode = string.Empty;
                }

                Boolean savepasscode = false;
                // Valid lengths are 1 to 10 after trimming. For example "abc" (3) goes on, while
                // an 11-character entry falls to the else branch and gets the 10-character
                // message.
                if (enteredPasscode.Length > 0 && enteredPasscode.Length <= 10)
                {
                    // Any <, > or ? rejects the passcode before any service call, and the text box
                    // is left as typed.
                    if (enteredPasscode.Contains("<") || enteredPasscode.Contains(">") || enteredPasscode.Contains("?"))
                    {
                        isPasscode = false;
                        PasscodeValidation.Visibility = System.Windows.Visibility.Visible;
                        PasscodeValidation.Content = "*Invalid characters in presentation passcode.";
                        EnterPasscodeTextBlock.BorderBrush = Brushes.Red;
                        return;
                    }

                    // The caption acts as a guard: with "Saving..." or "Saved" showing, no service
                    // call is made, but the text is still written back below.
                    if (btn_SaveChanges.Content.ToString() == "Save Changes")
                    {
                        PasscodeValidation.Visibility = System.Windows.Visibility.Collapsed;
                        EnterPasscodeTextBlock.BorderBrush = Brushes.White;
                        cyriNix.brireNix passcodeService = new cyriNix.brireNix();
                        btn_SaveChanges.Content = "Saving...";
                        // Each list's selected entry is reached through its generated ListBoxItem,
                        // and the item's content is parsed as a number, so "7" gives 7.0. A
                        // missing container or text that is not a number throws, and the catch
                        // block logs it.
                        var dayItem = daysBox.ItemContainerGenerator.ContainerFromItem(daysBox.SelectedItem) as System.Windows.Controls.ListBoxItem;
                        days = Convert.ToDouble(dayItem.Content.ToString());
                        var hourItem = hrsBox.ItemContainerGenerator.ContainerFromItem(hrsBox.SelectedItem) as System.Windows.Controls.ListBoxItem;
                        hours = Convert.ToDouble(hourItem.Content.ToString());
                        // An unchecked expiry checkbox overrides the list choices with -1 for both
                        // values.
                        if (PasscodeExpiryCheckBox.IsChecked.HasValue && PasscodeExpiryCheckBox.IsChecked.Value == false)
                        {
                            days = -1; hours = -1;
                        }

                        // The call is synchronous and blocks the UI thread until the service
                        // answers. A false result puts the button back to "Save Changes" and says
                        // that the passcode was not saved.
                        savepasscode = passcodeService.SavePasscode(enteredPasscode, pid, days, hours, 1);
                        // Stored before the result is checked, so it holds the last passcode sent,
                        // not only the last one saved.
                        PassCodeValue = EnterPasscodeText.Text.Trim();
                        if (savepasscode)
                        {
                            // On success the button is locked as "Saved", the passcode is shown in
                            // PasscodeLabel, and send-in-email is shown and ticked.
                            btn_SaveChanges.Content = "Saved";
                            btn_SaveChanges.Width = 70;
                            btn_SaveChanges.Background = Brushes.Gray;
                            btn_SaveChanges.IsEnabled = false;
                            PasscodeLabel.Content = EnterPasscodeText.Text.Trim();
                            SendPassCodeInEmail.Visibility = System.Windows.Visibility.Visible;
                            SendPassChkBox.IsChecked = true;
                        }
                        else
                        {
                            btn_SaveChanges.Content = "Save Changes";
                            PasscodeValidation.Visibility = System.Windows.Visibility.Visible;
                            PasscodeValidation.Content = "*The passcode could not be saved. Please try again.";
                        }
                    }

                    // This writes the trimmed passcode back into the box, which raises TextChanged
                    // and resets the button to "Save Changes". The "Saved" case and a failed save
                    // keep the button state set above.
                    EnterPasscodeText.Text = enteredPasscode;
                }
                else
                {
                    // Lengths of 0 and of more than 10 arrive here, and each gets its own message
                    // and a red border.
                    isPasscode = false;
                    PasscodeValidation.Visibility = System.Windows.Visibility.Visible;
                    if (enteredPasscode.Trim().Length <= 0)
                    {
                        PasscodeValidation.Content = "*Passcode Required";
                        EnterPasscodeTextBlock.BorderBrush = Brushes.Red;
                        return;
                    }
                    else if (enteredPasscode.Trim().Length > 10)
                    {
                        PasscodeValidation.Content = "*You can enter upto 10 characters as passcode";
                        EnterPasscodeTextBlock.BorderBrush = Brushes.Red;
                         return;
                    }
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("Save changes button clicked", ex.ToString());
            }
        }
        /// <summary>
        /// To wire textbox gotfocus event
        /// </summary>
        private void EnterPasscodeText_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The placeholder is matched by its leading words; typed text is kept, but the
                // style is always switched to input style.
                if (EnterPasscodeText.Text.Contains("Enter text or number to set"))
                {
                    EnterPasscodeText.Text = string.Empty;
                }
                EnterPasscodeText.FontSize = 11;
                EnterPasscodeText.Foreground = Brushes.Black;
            }
            catch (Exception ex)
            {
                Error.WriteLog("EnterPasscodeText_GotFocus", ex.ToString());
            }
        }
        /// <summary>
        /// To wire textbox lostfocus event
        /// </summary>
        private void EnterPasscodeText_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Empty or whitespace-only text gets the placeholder back, which raises
                // TextChanged and so disables Save and hides the remove icon.
                if (EnterPasscodeText.Text.Trim() == string.Empty)
                {
                    EnterPasscodeText.Text = "Enter text or number to set passcode.";
                    EnterPasscodeText.FontSize = 11;
                    var converter = new BrushConverter();
                    EnterPasscodeText.Foreground = (Brush)converter.ConvertFrom("#888");
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("EnterPasscodeText_LostFocus", ex.ToString());
            }
        }
        /// <summary>
        /// To wire hrslistbox scroll changed event
        /// </summary>
        private void hrsBox_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                // Works only while the lists are enabled, that is while expiry is checked. Each
                // scroll event moves the selection one step whatever its size, and downward steps
                // stop at index 23, so 22 goes to 23 and 23 stays.
                if (hrsBox.IsEnabled)
                {
                    if (e.VerticalChange > 0)
                    {
                        if (hrsBox.SelectedIndex < 23)
                            hrsBox.SelectedIndex += 1;
                    }
                    else if (e.VerticalChange < 0)
                    {
                        // Index 0 is the top of the list, so the selection stays there.
                        if (hrsBox.SelectedIndex > 0)
                            hrsBox.SelectedIndex -= 1;
                    }
                    // Any scroll while the list is enabled makes Save available again, since the
                    // expiry has changed.
                    btn_SaveChanges.Content = "Save Changes";
                    btn_SaveChanges.Background = Brushes.LightGray;
                    btn_SaveChanges.IsEnabled = true; btn_SaveChanges.Width = 80;
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("hrsBox_ScrollChanged", ex.ToString());
            }
        }
        /// <summary>
        /// To wire days listbox scroll changed event
        /// </summary>
        private void daysBox_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                // hrsBox and daysBox are enabled and disabled together in the checkbox handlers,
                // so this checks the same state as daysBox.IsEnabled.
                if (hrsBox.IsEnabled)
                {
                    if (e.VerticalChange > 0)
                    {
                        // Downward steps stop at index 31, so 30 goes to 31 and 31 stays.
                        if (daysBox.SelectedIndex < 31)
                        {
                            daysBox.SelectedIndex += 1;

                            // Reaching day index 30 removes the "0" hour entry. For example
                            // scrolling from 29 to 30 removes it, and going on to 31 does not
                            // bring it back.
                            if (hrsBox.Items.Contains("0") && daysBox.SelectedIndex == 30)
                            {
                                //Remove the 0 hour entry when the day at index 30 is selected
                                int zeroHourIndex = hrsBox.Items.IndexOf("0");
                                hrsBox.Items.RemoveAt(zeroHourIndex);
                                // Removing the selected "0" hour clears the selection, so the
                                // last hour left is selected.
                                if (hrsBox.SelectedIndex < 0)
                                    hrsBox.SelectedIndex = hrsBox.Items.Count - 1;
                            }
                        }
                    }
                    else if (e.VerticalChange < 0)
                    {
                        // Index 0 is the top of the list, so the selection stays there.
                        if (daysBox.SelectedIndex > 0)
                        {
                            daysBox.SelectedIndex -= 1;

                            // Any upward step while "0" is missing adds it back at the end and
                            // selects it, which replaces the user's hour choice. For example at
                            // day 30 with hour "5", one step up to 29 leaves hour "0" selected.
                            if (!hrsBox.Items.Contains("0") && daysBox.SelectedIndex < 31)
                            {
                                //Restore the 0 hour entry when scrolling days back
                                hrsBox.Items.Insert(hrsBox.Items.Count, "0");
                                hrsBox.SelectedIndex = hrsBox.Items.Count - 1;
                                hrsBox.ScrollIntoView(hrsBox.Items[hrsBox.Items.Count - 1]);
                            }
                        }
                    }
                    // Any day scroll makes Save available again with its normal caption and width.
                    btn_SaveChanges.Content = "Save Changes";
                    btn_SaveChanges.Background = Brushes.LightGray;
                    btn_SaveChanges.IsEnabled = true;
                    btn_SaveChanges.Width = 80;
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("daysBox_ScrollChanged", ex.ToString());
            }
        }
        /// <summary>
        /// To wire textbox preview keydown event
        /// </summary>
        private void passcodeTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Shows the 10-character warning when the box already holds 10 or more trimmed
                // characters; the key is not marked handled, so it still reaches the box, and
                // length is enforced again on save.
                if (EnterPasscodeText.Text.Trim().Length >= 10)
                {
                    PasscodeValidation.Content = "*You can enter upto 10 characters as passcode.";
                    EnterPasscodeTextBlock.BorderBrush = Brushes.Red;
                    PasscodeValidation.Visibility = System.Windows.Visibility.Visible;
                }

            }
            catch (Exception ex)
            {
                Error.WriteLog("passcodeTextBox_PreviewKeyDown()", ex.ToString());
            }
        }
        /// <summary>
        /// To wire textbox text changed event
        /// </summary>
        private void EnterPasscodeText_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Placeholder or empty text disables Save and hides the remove icon, while typed
                // text enables both.
                if (EnterPasscodeText.Text.Contains("Enter text or number to set"))
                {
                    btn_SaveChanges.IsEnabled = false;
                    removeIcon.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (EnterPasscodeText.Text.Trim().Length <= 0)
                {
                    removeIcon.Visibility = System.Windows.Visibility.Hidden;
                    btn_SaveChanges.IsEnabled = false;
                }
                else
                {
                    removeIcon.Visibility = System.Windows.Visibility.Visible;
                    btn_SaveChanges.IsEnabled = true;
                }
                // The caption is reset on every change, so any edit after "Saved" allows another
                // save.
                btn_SaveChanges.Content = "Save Changes";
                btn_SaveChanges.Background = Brushes.LightGray;
                btn_SaveChanges.Width = 80;
                PasscodeValidation.Visibility = System.Windows.Visibility.Collapsed;
                EnterPasscodeTextBlock.BorderBrush = Brushes.White;
            }
            catch (Exception ex)
            {
                Error.WriteLog("Enter passcode text changed event", ex.ToString());
            }
        }
        /// <summary>
        /// To wire Image MouseUp event
        /// </summary>
        private void removeIcon_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clearing the text raises TextChanged, and Save is then disabled and the email
                // option hidden.
                EnterPasscodeText.Text = string.Empty;
                removeIcon.Visibility = System.Windows.Visibility.Collapsed;
                btn_SaveChanges.Content = "Save Changes";
                btn_SaveChanges.Width = 80;
                btn_SaveChanges.Background = Brushes.LightGray;
                btn_SaveChanges.IsEnabled = false;
                SendPassCodeInEmail.Visibility = System.Windows.Visibility.Collapsed;
                // Focusing the box and then the radio button makes the box lose focus, so its
                // LostFocus handler puts the placeholder back.
                EnterPasscodeText.Focus();
                EnterPasscodeRadioButton.Focus();
            }
            catch (Exception ex)
            {
                Error.WriteLog("Remove icon mouse up event", ex.ToString());
            }
        }

        /// <summary>
        /// To Wire importContacts Button mouse down
        /// </summary>
        private void importContacts_Button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Process.Start with a web address hands it to the shell, which opens it in the
                // default browser; any failure goes to the log.
                System.Diagnostics.Process.Start("http://www.sharing-portal.example/accountmanagement/mycontacts/");
                NoContactBar.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                Error.WriteLog("Import contacts " + ex.Source, ex.ToString());
            }
        }

        /// <summary>
        /// To Wire clickHere MouseEnter
        /// </summary>
        private void clickHere_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // Underlines the link while the pointer is over it, and clickHere_MouseLeave
                // removes the underline.
                importContacts_Button.TextDecorations = TextDecorations.Underline;
            }
            catch (Exception ex)
            {
                Error.WriteLog("clickHere_MouseEnter()", ex.ToString());
            }
        }

        /// <summary>
        /// To Wire clickHere MouseLeave
        /// </summary>
        private void clickHere_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                importContacts_Button.TextDecorations = null;
            }
            catch (Exception ex)
            {
                Error.WriteLog("clickHere_MouseLeave()", ex.ToString());
            }
        }

        /// <summary>
        /// Asks the host to add a contact by raising "addContact"; any exception here is caught and
        /// dropped without being logged.
        /// </summary>
        private void AddContacts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ShareControl_ChangeEvent("addContact", isPrivate);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
