/*
 * Provides the code-behind of a WPF upload form for one video, along with a holder class for two
 * enums that name upload fields and upload states. The form checks a tag box, a title box and a
 * description box as the user types. Tag text is committed as a tag button by a separator key, by
 * a comma or semicolon reaching the text, or by losing focus. Each check reports problems through
 * a label that appears briefly and then collapses. Shift key-down and key-up events share two
 * flags, so a separator or digit key pressed with Shift held is not treated as plain input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SELVARIA.AS.Desktop.Common;
using System.Text.RegularExpressions;
using System.Windows.Media.Animation;

namespace garnoRen
{
    /// <summary>
    /// Holds only two nested enums and an empty constructor; no member of this file reads either
    /// enum.
    /// </summary>
    public class UploadFields
    {
        public enum UploadDetailKeys
        {
            GuestID,
            GuestPassCode,
            EmailID,
            Password,
            UserID,
            UserName,
            CanTweet,
            IsTwitterAutoShareOn,
            TwitterTokenValue,
            TwitterTokenSecret,
            CanPostToFacebook,
            IsFbAutoShareOn,
            FBTokenValue,
            TweetPPT,
            PostPPT,
            URL,
            Thumbnail,
            Embed,
            ErrorCode,
            ErrorTrace,
            Status,
            PPTPath,
            IsPPT,
            ZipPath,
            PPTThumbnailPath,
            Title,
            Description,
            Tags,
            License,
            Category,
            AllowAllDownload,
            AllowPremiumDownload,
            MarkPrivate,
            IsGuest,
            PostToTwitter,
            AddToChannel,
            UploadShareOption,
            IsPrivate,
            UniqueName,
            VideoTickCountName,
            VideoDuration,
            UploadStatus,
            CourseId,
            SectionId,
            SubSectionId,
        }

        /// <summary>
        /// Values take the default underlying integers 0 to 5 in order, so Pending is the value of
        /// any field of this type that was never assigned.
        /// </summary>
        public enum UploadStatus
        {
            Pending,
            Failed,
            Successful,
            InProgress,
            Cancelled,
            Indeterminate,
        }

        public UploadFields()
        { 
        }            
    }

    public partial class SingleVideoUploadControl : UserControl
    {
        /// <summary>
        /// Built once in the constructor, only to produce the initial empty button set for the tag
        /// box.
        /// </summary>
        TagsButton tagButtonOnLoad = null;
        /// <summary>
        /// Public result of tag checking: set false when a tag is refused on focus loss, and set
        /// back to true whenever the tag text becomes empty.
        /// </summary>
        public bool isValidTag = true;
        /// <summary>
        /// Set true only by a Shift key-down and reset by most other keys, so a separator key
        /// pressed straight after Shift is not taken as a commit.
        /// </summary>
        bool isModifierKeyPressed = false;
        bool isModifierTitle = false;
        /// <summary>
        /// False between a Shift key-down and its key-up, which blocks the commit keys and the
        /// top-row digits while Shift is held.
        /// </summary>
        bool isShiftKeyUp= true;
        /// <summary>
        /// The initial tag buttons are assigned before any handler is attached, so building them
        /// raises none of this control's tag events.
        /// </summary>
        public SingleVideoUploadControl()
        {
            InitializeComponent();
            tagButtonOnLoad = new TagsButton();
            TagsTextBox.TagsButtonOnLoad = tagButtonOnLoad.TagButtonsOnUploadWindowLoad(new List<string>());
            TagsTextBox.ShowErrorLabelEvent += new CustomTextBox.ShowErrorLabelEventHandler(TagsTextBox_ShowErrorLabelEvent);
            TagsTextBox.CloseButtonClicked += new RoutedEventHandler(TagsTextBox_CloseButtonClicked);
            TagsTextBox.TextChanged += new RoutedEventHandler(OnTextChanged);
            TagsTextBox.PreviewKeyDown += TagsTextBox_PreviewKeyDown;
            TagsTextBox.PreviewKeyUp += TagsTextBox_PreviewKeyUp;
            TagsTextBox.LostFocus += TagTextbox_LostFocus;
        }

        /// <summary>
        /// Lets the custom tag box report its own errors through the same timed label used by this
        /// control.
        /// </summary>
        private void TagsTextBox_ShowErrorLabelEvent(string tagLabelContent)
        {
            TagLimitLabelAnimation(tagLabelContent, TagLimitLabel);
        }
       
        /// <summary>
        /// If the routed source is not a TagsButton, the cast yields null, the property access
        /// throws, and the exception is logged instead of escaping the handler.
        /// </summary>
        private void TagsTextBox_CloseButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                CustomTextBox myTextBox = sender as CustomTextBox;
                TagsButton myButton = e.OriginalSource as TagsButton;
                TagsTextBox.RemoveTagButton(myButton.TagText);
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("Tags Text Box Close Button Clicked",ex.ToString());
            }
        }

        /// <summary>
        /// Runs before the key reaches the box, so setting e.Handled here stops the character from
        /// being typed.
        /// </summary>
        private void TagsTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TagLimitLabel.Visibility = System.Windows.Visibility.Hidden;
                CustomTextBox tb = sender as CustomTextBox;
                // While the text holds a comma or semicolon, every key is swallowed; the text
                // change handler is what empties such text.
                if (tb.Text.Contains(',') || tb.Text.Contains(';'))
                {
                    e.Handled = true;
                }
                else
                {
                    // Return, Tab, comma and the semicolon key commit the tag only when Shift is
                    // not held.
                    if ((e.Key == Key.Return || e.Key == Key.Tab || e.Key == Key.OemComma || e.Key == Key.Oem1) 
                        && (isModifierKeyPressed != true) && isShiftKeyUp ==true)
                    {
                        tb.Text = tb.Text.Trim();
                        if (tb.Text.Length > 0)
                        {

                            if (tb.Text == "," && tb.Text == String.Empty)
                            {
                                tb.Text = String.Empty;
                            }

                            // A short tag keeps its text and only shows the message, for example
                            // "ab" followed by Return.
                            if (tb.Text.Length < 3)
                            {
                                TagLimitLabelAnimation("*Tag should have atleast three characters", TagLimitLabel);
                                TagLimitLabel.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                double tagNumber;
                                // Any text that parses as a double is refused, for example "123"
                                // or "1.5".
                                if (Double.TryParse(tb.Text.Trim(), out tagNumber) == true)
                                {
                                    TagLimitLabelAnimation("Numeric tags are not allowed", TagLimitLabel);
                                    TagLimitLabel.Visibility = System.Windows.Visibility.Visible;
                                }
                                else
                                {
                                    // Each run of non-word characters becomes one space, for
                                    // example "c#-net" becomes "c net" before it is added.
                                    Regex rgx = new Regex("\\W+");
                                    tb.Text = rgx.Replace(tb.Text, " ");
                                    TagsTextBox.AddChild(tb.Text);

                                }
                            }

                            // Handled only when the trimmed text was non-empty, so on an empty box
                            // Tab still moves focus and a typed comma still reaches the text.
                            e.Handled = true;
                        }
                        isModifierKeyPressed = false;
                    }


                    else if (e.Key == Key.Space || (e.Key >= Key.A && e.Key <= Key.Z) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                     || (e.Key >= Key.D0 && e.Key <= Key.D9 && isModifierKeyPressed == false && isShiftKeyUp == true))
                    {
                        e.Handled = false;
                        isModifierKeyPressed = false;
                    }
                    
                    else if (e.Key == Key.Back || e.Key == Key.Delete)
                    {
                        TagsTextBox.RemoveTagButton(tb.Text);
                        isModifierKeyPressed = false;
                    }
                    else if (e.Key == Key.Left)
                    {
                        for (int i = 0, n = tb.Text.Length; i < n; i++)
                        {
                            if (sender.Equals(tb.Text[i]))
                            {
                                e.Handled = true;
                                break;
                            }
                        }
                        isModifierKeyPressed = false;
                    }
                    else if (e.Key == Key.Right)
                    {
                        for (int i = 0, n = tb.Text.Length; i < n; i++)
                        {
                            if (sender.Equals(tb.Text[i]))
                            {
                                e.Handled = true;
                                break;
                            }
                        }
                        isModifierKeyPressed = false;
                    }
                    else if (e.Key == Key.Home)
                    {
                        for (int i = 0, n = tb.Text.Trim().Length; i < n; i++)
                        {
                            if (i == tb.Text.Length)
                            {
                                e.Handled = true;
                                break;
                            }
                        }
                        tb.Text = tb.Text.Trim();
                        isModifierKeyPressed = false;
                    }
                    else if (e.Key == Key.End)
                    {
                        for (int i = tb.Text.Trim().Length, n = tb.Text.Trim().Length; i < n; i--)
                        {
                            if (i == 0)
                            {
                                e.Handled = true;
                                break;
                            }
                        }
                        isModifierKeyPressed = false;
                    }
                    else if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                    {
                        isModifierKeyPressed = true;
                        isShiftKeyUp = false;
                    }
                    else
                    {
                        isModifierKeyPressed = false;
                        e.Handled = true;
                        TagLimitLabelAnimation("*Special characters not allowed.", TagLimitLabel);
                        TagLimitLabel.Visibility = System.Windows.Visibility.Visible;
                    }
                    // Applies after whichever branch ran. For example, "ab" then comma shows the
                    // length message, handles the key and then clears the text here.
                    if (tb.Text != null)
                    {
                        if (tb.Text.Length <= 2)
                        {
                            if (e.Key == Key.Space || e.Key == Key.OemComma || e.Key==Key.Oem1)
                                tb.Text = String.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Also catches the case where the sender is not a CustomTextBox and the cast
                // leaves tb null.
                DRARAREN.CustomException.Error.WriteLog("Tags Text Box Key Down",ex.ToString());
            }
        }

        /// <summary>
        /// Applies the same checks as a commit key when focus leaves the tag box, so text the user
        /// left typed is not silently kept.
        /// </summary>
        void TagTextbox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (TagsTextBox.Text != null)
            {
                TagsTextBox.Text = TagsTextBox.Text.Trim();
                // Three or more characters after trimming are checked and committed as on a
                // separator key.
                if (TagsTextBox.Text.Length >=3 && TagsTextBox.Text.Length>1)
                {
                    if (TagsTextBox.Text.Length < 3)
                    {
                        TagsTextBox.Text = String.Empty;
                        TagLimitLabelAnimation("*Tag should have atleast three characters", TagLimitLabel);
                        isValidTag = false;
                    }
                    else
                    {
                        double tagNumber;
                        // A numeric tag stays in the box and marks the form invalid until the text
                        // is emptied.
                        if (Double.TryParse(TagsTextBox.Text.Trim(), out tagNumber) == true)
                        {
                            TagLimitLabelAnimation("Numeric tags are not allowed", TagLimitLabel);
                            isValidTag = false;
                        }
                        else
                        {
                            Regex rgx1 = new Regex("\\W+");
                            TagsTextBox.Text = rgx1.Replace(TagsTextBox.Text, " ");
                            TagsTextBox.AddChild(TagsTextBox.Text);
                            isValidTag = true;
                        }
                    }
                }
                else if(TagsTextBox.Text.Length<3 && TagsTextBox.Text.Length>1)
                {
                    TagsTextBox.Text=String.Empty;
                   TagLimitLabelAnimation("*Tag should have atleast three characters", TagLimitLabel);
                    isValidTag = false;
                }
            }
        }
        /// <summary>
        /// Pairs with the key-down handler: releasing Shift re-enables commit keys and top-row
        /// digits.
        /// </summary>
        void TagsTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            CustomTextBox tb = sender as CustomTextBox;
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                isShiftKeyUp = true;
            }
            if (tb.Text != null)
            {
                // Removes a lone space or separator typed into an empty box, which key-down let
                // through because the text was empty.
                if (tb.Text.Length <= 1)
                {
                    if (e.Key == Key.Space || e.Key == Key.OemComma || e.Key == Key.Oem1)
                        tb.Text = String.Empty;
                }
            }
          
        }

        /// <summary>
        /// Commas and semicolons reach the text by a paste or on an empty box. PreviewKeyDown
        /// swallows every key while the text holds one, so the text is always emptied here: a
        /// lone separator or text of length 2 or 3 is cleared as too short, a numeric tag is
        /// refused, and any other text up to the last separator is added as a tag.
        /// </summary>
        private void OnTextChanged(object sender, RoutedEventArgs e)
        {
            CustomTextBox tb = sender as CustomTextBox;
            if (tb.Text.Contains(",") || tb.Text.Contains(";"))
            {
                if (tb.Text == "," || tb.Text == ";")
                {
                    tb.Text = String.Empty;
                }
                // The length is checked after the lone-separator case, which has already emptied
                // the text.
                if (tb.Text.Length > 1)
                if (tb.Text.Contains(",") || tb.Text.Contains(";"))
                {
                    // The separator is counted in the length, so "ab," (3 characters) is cleared
                    // while "abc," passes.
                    if (tb.Text.Length < 4)
                    {
                        tb.Text = String.Empty;
                        TagLimitLabelAnimation("*Tag should have atleast three characters", TagLimitLabel);
                    }
                    else
                    {
                        double tagNumber;
                        // The whole text, separator included, is tested as a number here.
                        if (Double.TryParse(tb.Text.Trim(), out tagNumber) == true)
                        {
                            tb.Text = String.Empty;
                            TagLimitLabelAnimation("Numeric tags are not allowed", TagLimitLabel);
                        }
                        else
                        {
                            Regex rgx = new Regex("\\W+");
                            // Only the text before the last separator is used, for example
                            // "rock,pop;" gives "rock,pop", which becomes the single tag "rock
                            // pop".
                            TagsTextBox.AddChild(rgx.Replace(tb.Text.Substring(0, tb.Text.LastIndexOfAny(new char[] { ',', ';' })), " "));
                        }

                    }
                 
                }
                // Empty tag text means no pending bad tag, so the form is treated as valid again.
                if (tb.Text == String.Empty)
                {
                    isValidTag = true;
                }
            }
            if (tb.Text == String.Empty)
            {
                isValidTag = true;
            }
            
        }

        /// <summary>
        /// Fills both combo boxes from comma-separated configuration values and logs any failure,
        /// such as a missing setting.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Config config = new Config();
                string categories = config.GetConfigSettings(SELVARIA.AS.Desktop.Common.Enums.ConfigKeyNames.Categories);
                // Items are not trimmed, so the selection below looks for the exact entry
                // "Education " with its trailing space; if no item matches, IndexOf returns -1 and
                // nothing is selected.
                string[] category = categories.Split(',');
                foreach (string item in category)
                    CategoryComboBox.Items.Add(item);
                CategoryComboBox.SelectedIndex = CategoryComboBox.Items.IndexOf("Education ");
                string licenses = config.GetConfigSettings(SELVARIA.AS.Desktop.Common.Enums.ConfigKeyNames.License);
                string[] license = licenses.Split(',');
                foreach (string item in license)
                    LicenseComboBox.Items.Add(item);
                // The first license entry is selected by default; an empty configuration string
                // still yields one empty item.
                LicenseComboBox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("UserControl_Loaded",ex.ToString());
            }
        }

      /// <summary>
      /// Sets the message and animates Visibility: visible at 300 ms and collapsed at 3 s. An
      /// animated value takes precedence over a local one, and under the default HoldEnd fill the
      /// label stays collapsed after the run, whatever local Visibility callers set, until another
      /// animation replaces it.
      /// </summary>
      public void TagLimitLabelAnimation(string labelContent, System.Windows.Controls.Label label)
      {
          label.Content = labelContent;
          ObjectAnimationUsingKeyFrames ErrorlabelUpAnimation = new ObjectAnimationUsingKeyFrames();
          DiscreteObjectKeyFrame showErrorLabel = new DiscreteObjectKeyFrame(Visibility.Visible,
                                                                    TimeSpan.FromMilliseconds(300));
          ErrorlabelUpAnimation.KeyFrames.Add(showErrorLabel);
          DiscreteObjectKeyFrame hideErrorLabel = new DiscreteObjectKeyFrame(Visibility.Collapsed,
                                                                   KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3)));
          ErrorlabelUpAnimation.KeyFrames.Add(hideErrorLabel);
          label.BeginAnimation(
             Label.VisibilityProperty,
             ErrorlabelUpAnimation);
      } 

      /// <summary>
      /// Checks the title after each key: a lone leading space is dropped, text over 70 characters
      /// is cut, and angle brackets show a message but are kept.
      /// </summary>
      private void TitleTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
      {
          
          if (TitleTextBox.Text.Length == 1)
          {
              if (e.Key == Key.Space)
              {
                  TitleTextBox.Text = TitleTextBox.Text.Trim();
              }
          }
          
          else if (TitleTextBox.Text.Length>70)
          {
              TitleLimitLabel.Visibility = Visibility.Visible;
              TagLimitLabelAnimation("*Max character length 70.", TitleLimitLabel);
              // Remove(70) keeps the first 70 characters, and the caret is moved to the end
              // because replacing Text resets it.
              TitleTextBox.Text = TitleTextBox.Text.Remove(70);
              TitleTextBox.CaretIndex = TitleTextBox.Text.Length;
          }
          else if (TitleTextBox.Text.Contains("<") || TitleTextBox.Text.Contains(">"))
          {
              TitleLimitLabel.Visibility = Visibility.Visible;
              TagLimitLabelAnimation("*Title contains invalid characters.", TitleLimitLabel);
          }
          else
          {
              TitleLimitLabel.Visibility = Visibility.Collapsed;
          }
      }

      /// <summary>
      /// Covers input that arrives without key events, such as a paste. Setting Text raises this
      /// event again with 70 characters, which passes the check.
      /// </summary>
      private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
      {
          if (TitleTextBox.Text.Length > 70)
          {
              TitleLimitLabel.Visibility = Visibility.Visible;
              TagLimitLabelAnimation("*Max character length 70.", TitleLimitLabel);
              TitleTextBox.Text = TitleTextBox.Text.Remove(70);
              TitleTextBox.CaretIndex = TitleTextBox.Text.Length;
          }
      }

      /// <summary>
      /// At 1500 characters or more the message is shown, but the key is not handled, so typing
      /// still continues.
      /// </summary>
      private void DescriptionTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
      {
          if (DescriptionTextBox.Text.Length >= 1500)
          {
              TagLimitLabelAnimation("*Max character length 1500", DescriptionlimitLabel);          
              DescriptionlimitLabel.Visibility = Visibility.Visible;
          }
          else
              DescriptionlimitLabel.Visibility = Visibility.Collapsed;
      }

      /// <summary>
      /// Shows a message for angle brackets but never hides the label itself; the key-down handler
      /// collapses it while the text is under 1500 characters.
      /// </summary>
      private void DescriptionTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
      {
          if (DescriptionTextBox.Text.Trim().Contains("<") || DescriptionTextBox.Text.Trim().Contains(">"))
          {
              TagLimitLabelAnimation("*Invalid characters in presentation Description.", DescriptionlimitLabel);
              DescriptionlimitLabel.Visibility = Visibility.Visible;
          }
      }
    }
}
