/*
 * Represents one tag with a close button: its text is held in the TagText dependency property, a
 * list of strings can be turned into one control per tag, and a click on the close button is
 * passed on as a routed event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DRARAREN.CustomException;

namespace SELVARIA.AS.Desktop.Common
{
    public partial class TagsButton : UserControl
    {
        /// <summary>
        /// Registered without metadata, so TagText defaults to null.
        /// </summary>
        public static DependencyProperty TagTextProperty = DependencyProperty.Register(
          "TagText", typeof(string), typeof(TagsButton));

        public TagsButton()
        {
            InitializeComponent();
        }

        public string TagText
        {
            get { return (string)GetValue(TagTextProperty); }
            set { SetValue(TagTextProperty, value); }
        }

        public List<TagsButton> TagButtonsOnUploadWindowLoad(List<string> tags)
        {
            List<TagsButton> lstTagsButton = new List<TagsButton>();
            try
            {
                foreach (string tag in tags)
                {
                    // Tags shorter than three characters are skipped, so ["ab", "abc"] yields one
                    // button; a null tag throws here.
                    if (tag.Length >= 3)
                    {
                        TagsButton objTagsButton = new TagsButton();
                        objTagsButton.TagText = tag;
                        lstTagsButton.Add(objTagsButton);
                    }
                }
                return lstTagsButton;
            }
            catch (Exception exp)
            {
                Error.WriteLog("Show Tags on Upload Window Load", exp.ToString());
                // Any failure, including a null tags list, discards the partial list and returns
                // null.
                return null;
            }
        }

        private void TagCloseButton_Click(object sender, RoutedEventArgs e)
        {
            /* Closing that tag button on click of cross
            By raising Close event 
            in TagsButton User Control */
            try
            {
                // The event's source is this control, so a handler can tell which tag to remove.
                this.RaiseEvent(new RoutedEventArgs(CustomTextBox.CloseButtonClickEvent, this));
            }
            catch (Exception exp)
            {
                Error.WriteLog("Close Button Click", exp.ToString());
            }
        }
    }
}
