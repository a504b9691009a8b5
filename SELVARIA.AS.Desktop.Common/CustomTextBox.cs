/*
 * Builds a tag-entry control in which a template panel holds one TagsButton per tag, followed by a
 * text box for typing. OnApplyTemplate fills the panel from the TagsButtonOnLoad list, and
 * afterwards AddChild and RemoveTagButton change the list and the panel together. CustomText reads
 * the shown tags back as one comma-joined string, and the key handler limits which keys reach the
 * text box. Any change to the Text dependency property raises the bubbling TextChanged routed
 * event. The panel methods and handlers catch exceptions and pass them to WriteLog with a label
 * instead of rethrowing them.
 */
namespace SELVARIA.AS.Desktop.Common
{
    #region Using
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    #endregion Using
    /// <summary>
    /// OnApplyTemplate looks these parts up by name. A part with another type becomes null through
    /// the as cast.
    /// </summary>
    [TemplatePart(Name = "PART_TagsPanel", Type = typeof(DockPanel))]
    [TemplatePart(Name = "PART_CustomTextBox", Type = typeof(TextBox))]
    public class CustomTextBox : Control
    {
        #region Dependency Property Registration
        /// <summary>
        /// Defaults to null, and the OnTextChanged callback runs on every change of value, which is
        /// how TextChanged gets raised.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string),
            typeof(CustomTextBox), new UIPropertyMetadata(null, OnTextChanged));

        public static readonly RoutedEvent TextChangedEvent =
            EventManager.RegisterRoutedEvent("TextChanged", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(CustomTextBox));

        /// <summary>
        /// Handlers are stored by the routed event system, so they receive this event when it is
        /// raised on this control or bubbles up from an element inside it.
        /// </summary>
        public static readonly RoutedEvent CloseButtonClickEvent =
            EventManager.RegisterRoutedEvent("CloseButtonClicked", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(CustomTextBox));
        #endregion Dependency Property Registration

        #region Global Variables

        /// <summary>
        /// Both template parts stay null until OnApplyTemplate runs and are replaced each time a
        /// template is applied.
        /// </summary>
        private DockPanel part_tagspanel;
        private TextBox part_customtextbox;

        public delegate void ShowErrorLabelEventHandler(string tagLabelContent);
        public event ShowErrorLabelEventHandler ShowErrorLabelEvent;
        /// <summary>
        /// This list instance is shared with callers through TagsButtonOnLoad, and AddChild and
        /// RemoveTagButton change it in place. It must be non-null before the template is applied
        /// or any tag method runs, because its Count is read and Add is called on it directly.
        /// </summary>
        private List<TagsButton> tagsbtns;
        #endregion

        #region Properties
        /// <summary>
        /// Gets/sets the value of the Text property via the dependency system  
        /// </summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Raised when the Text property changes.
        /// </summary>
        public event RoutedEventHandler TextChanged
        {

            add { AddHandler(TextChangedEvent, value); }

            remove { RemoveHandler(TextChangedEvent, value); }
        }

        public event RoutedEventHandler CloseButtonClicked
        {
            add { AddHandler(CloseButtonClickEvent, value); }
            remove { RemoveHandler(CloseButtonClickEvent, value); }
        }
        
        public List<TagsButton> TagsButtonOnLoad
        {
            get { return tagsbtns; }
            set { tagsbtns = value; }
        }

        /// <summary>
        /// Returns the texts of the tag buttons shown in the panel, each followed by a comma
        /// </summary>
        public string CustomText
        {
            get
            {
                StringBuilder CustomText = new StringBuilder();
                // Only tags that are still children of the panel are included. For example, shown
                // tags "red" and "blue" give "red,blue,". The result is an empty string before the
                // template is applied or when the list is empty.
                if (part_tagspanel != null && TagsButtonOnLoad.Count > 0)
                {
                    foreach (TagsButton tb in TagsButtonOnLoad)
                    {
                     if (part_tagspanel.Children.Contains(tb))
                        {
                            CustomText.Append(tb.TagText);
                            CustomText.Append(",");
                        }
                    }
                }
                return CustomText.ToString();
            }
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// This method Connects to the XAML 
        /// </summary>
        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();

                part_tagspanel = this.GetTemplateChild("PART_TagsPanel") as DockPanel;
                part_customtextbox = this.GetTemplateChild("PART_CustomTextBox") as TextBox;

                // Handlers are attached to whichever parts the current template supplies, once per
                // template application.
                part_tagspanel.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(part_tagspanel_PreviewMouseLeftButtonDown);
                part_customtextbox.KeyDown += new KeyEventHandler(part_customtextbox_KeyDown);

                // If the text box is already in the panel, the panel is emptied so the steps below
                // do not add duplicate children.
                if (part_tagspanel.Children.Contains(part_customtextbox))
                {
                    part_tagspanel.Children.Clear();
                }

                // Tags are added first and the text box last, so typing always happens after the
                // final tag. Both branches end by adding the text box.
                if (part_tagspanel != null && TagsButtonOnLoad.Count > 0)
                {
                    foreach (TagsButton tb in TagsButtonOnLoad)
                    {
                        part_tagspanel.Children.Add(tb);
                    }
                    
                    part_tagspanel.Children.Add(part_customtextbox);
               }
                else
                    part_tagspanel.Children.Add(part_customtextbox);
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("CustomTextBox Applytemplate", ex.ToString());
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Focuses the text box when the tag panel is clicked
        /// </summary>

        void part_tagspanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Because this is a tunnelling Preview event, it reaches the panel before its
                // children, so a click anywhere in the panel, even on a tag, moves focus to the
                // text box.
                if (part_customtextbox != null)
                {
                    part_customtextbox.Focus();
                }
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("Custon Text Box Mouse Left Buton Down", ex.ToString());
            }
        }

        /// <summary>
        ///  To Remove Tag Button
        /// </summary>
        public void RemoveTagButton(string tag)
        {
            try
            {
                // Tags are matched by exact, case-sensitive string equality.
                if (part_tagspanel != null && TagsButtonOnLoad.Count > 0)
                {
                    foreach (TagsButton tb in TagsButtonOnLoad.ToArray())
                    {

                        // Every tag whose text matches is removed from the panel and the list. The
                        // loop runs over a copy, so it stays valid while the list changes.
                        if (tb.TagText == tag)
                        {
                            part_tagspanel.Children.Remove(tb);
                            TagsButtonOnLoad.Remove(tb);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("CustomTextBox Rempve Tag Button", ex.ToString());
            }
        }

        /// <summary>
        /// This method for Add Tag Button on TextBox
        /// </summary>
        public void AddChild(string tagText)
        {
            try
            {
                TagsButton tb = new TagsButton();
                tb.TagText = tagText;

                // Removing the text box first leaves only tags in Children. With 5 tags already
                // shown, Count is 5, so the new tag is rejected and the error message is sent.
                // With 4 tags, the fifth one is added.
                if (part_tagspanel.Children.Contains(part_customtextbox))
                {
                    part_tagspanel.Children.Remove(part_customtextbox);
                }
                
                if (part_tagspanel.Children.Count < 5)
                {
                    part_tagspanel.Children.Add(tb);
                    this.TagsButtonOnLoad.Add(tb);
                }
                else
                {
                    // The message goes only to subscribers, and when there are none the rejected
                    // tag is dropped silently.
                    if (ShowErrorLabelEvent != null)
                        ShowErrorLabelEvent("*You can't enter more than 5 tags");
                }
                
                // The list records only the tags shown, so a new template shows the same tags.
                // Clearing Text changes the dependency property, so TextChanged is raised once per
                // added tag.
                this.Text = string.Empty;
                // Added back at the end so the text box stays after the newest tag, whether or not
                // the tag was accepted.
                part_tagspanel.Children.Add(part_customtextbox);
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("Custom Text Box Add Tag Button", ex.ToString());
            }
        }

        /// <summary>
        /// It will invoke When Dependency property Changes
        /// </summary>
        private static void OnTextChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Runs for any CustomTextBox, including derived types, and passes the change on to the
            // instance's virtual method.
            CustomTextBox evt = o as CustomTextBox;
            if (evt != null)
                evt.OnTextChanged((string)e.OldValue, (string)e.NewValue);
        }

        /// <summary>
        /// Derived controls can override this method. The old and new values are not placed in the
        /// raised event, and the event's source is this control.
        /// </summary>
        protected virtual void OnTextChanged(string oldValue, string newValue)
        {
            RaiseEvent(new RoutedEventArgs(CustomTextBox.TextChangedEvent, this));
        }

        /// <summary>
        /// Allows only letters, digits, space, comma, semicolon and tab
        /// </summary>
        void part_customtextbox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Letters pass with any modifier, so Shift+A is allowed. Top-row digits, OemComma
                // and Oem1 pass only when the modifiers are anything other than exactly Shift.
                // Keypad digits, Space and Tab always pass.
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || // Allow: keypad numbers 
                                 (e.Key >= Key.D0 && e.Key <= Key.D9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift) ||  // Allow: digits, not Shift's symbols
                                 (e.Key >= Key.A && e.Key <= Key.Z) ||  // Allow: letters
                                 e.Key == Key.Space ||
                                 ((e.Key == Key.OemComma || e.Key == Key.Oem1) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift) || e.Key == Key.Tab)
                {
                    e.Handled = false;
                }
                else
                {
                    // For keys outside the allowed set, nothing here sets Handled when exactly
                    // Ctrl is held, so Ctrl shortcuts keep their incoming Handled value. The inner
                    // digit check repeats a case the first branch already allows. Every other
                    // rejected key, such as Shift+D1, is marked handled.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                    {
                        if (e.Key >= Key.D0 && e.Key <= Key.D9)    // Allow: Ctrl+digits 
                        {
                            e.Handled = false;
                        }
                    }
                    else
                        e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("Custom TextBox Validation", ex.ToString());
            }
        }
        #endregion
    }
}
