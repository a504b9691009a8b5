/*
 * Shows one of two sharing forms for a captured video inside TabItemEmailPanel, and switches that
 * panel between the form and a contact picker. The constructor picks the form from isPrivate and
 * the user type, then wires the form's events. Clicks from either form go through
 * privateSharingTabControl_ShareControl_ChangeEvent, which builds or reuses the picker and reports
 * visibility and enable state to the host through tabContentChanged. The picker's add and back
 * buttons go to addContactControl_ButtonClickEvent, which merges the picked addresses into the
 * form's recipients box, puts the form back in the panel and tells the host the picker is hidden.
 * Course, section and week lists for the public form come from ProcessUpload, keyed by the user id
 * or the course id.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using SELVARIA.AS.Desktop.Common;
using SELVARIA.ABL.ASD.Domain;

namespace garnoRen
{
    /// <summary>
    /// Interaction logic for ShareCapturedVideo.xaml
    /// </summary>
    public partial class ShareCapturedVideo : UserControl
    {
        #region Custom Event

        /// <summary>
        /// Sharing mode passed to the constructor. The picker handlers treat 0 and 2 as public, and
        /// treat 1 as private unless the user type contains "m".
        /// </summary>
        private int isPrivate;

        public delegate void TabControlWindowChangeEventHandler(string eventName, bool isAddContactWindow);

        /// <summary>
        /// Backing delegate for TabContentChangeEvent. The handlers below invoke it directly with
        /// "isVisible" or "isEnable" and a flag.
        /// </summary>
        TabControlWindowChangeEventHandler tabContentChanged;

        /// <summary>
        /// Handlers are stored in the private delegate tabContentChanged, which is invoked
        /// directly. A subscriber must be attached before the private form raises events or a
        /// picker button is clicked.
        /// </summary>
        public event TabControlWindowChangeEventHandler TabContentChangeEvent
        {
            add { tabContentChanged += value; }
            remove { tabContentChanged -= value; }
        }

        /// <summary>
        /// Only one of the two forms is created per instance, chosen by the constructor's test, and
        /// the other stays null.
        /// </summary>
        public PrivateSharingTabControl privateSharingTabControl = null;
        public PublicSharingTabControl publicSharingTabControl = null;
        /// <summary>
        /// Created on the first "addcontact" click and kept for later clicks unless it ends with an
        /// empty selection.
        /// </summary>
        public AddContactControl addContactsControl = null;
        #endregion

        /// <summary>
        /// Supplies stuserdetails, whose UserId keys contacts and courses and whose UserType
        /// decides between the public and private forms.
        /// </summary>
        private aSDCaptureStruct obj_aSDCaptureStruct = null;
        /// <summary>
        /// isPrivate 1 hosts the private form, unless the user type contains "m": that user and
        /// every other value get the public form, as the picker's routing expects.
        /// </summary>
        public ShareCapturedVideo(int isPrivate, aSDCaptureStruct obj_aSDCaptureStruct)
        {
            InitializeComponent();

            this.obj_aSDCaptureStruct = obj_aSDCaptureStruct;
            this.isPrivate = isPrivate;

            // The type check lower-cases the string first, so "M" and "m" both count. For example,
            // a type of "Admin" contains "m" and gets the public form even when isPrivate is 1.
            if (isPrivate == 1 && !obj_aSDCaptureStruct.stuserdetails.UserType.ToLower().Trim().Contains("m"))
            {
                // The field starts out null, so a new private form is always created here.
                if (privateSharingTabControl == null)
                    privateSharingTabControl = new PrivateSharingTabControl();

                TabItemEmailPanel.Children.Add(privateSharingTabControl);
                // The public form below is wired to the same handler through its own event.
                privateSharingTabControl.ShareControl_ChangeEvent += new PrivateSharingTabControl.ShareControlEventHandler(privateSharingTabControl_ShareControl_ChangeEvent);
            }
            else
            {
                publicSharingTabControl = new PublicSharingTabControl();
                TabItemEmailPanel.Children.Add(publicSharingTabControl);
                publicSharingTabControl.AddContactShareControl_btnClickEvent += new PublicSharingTabControl.AddContactShareControlEventHandler(publicSharingTabControl_AddContactShareControl_btnClickEvent);
                publicSharingTabControl.TabControlSelectionChanged += new PublicSharingTabControl.TabControlEventHandler(publicSharingTabControl_TabControlSelectionChanged);
                publicSharingTabControl.ComboSectionSelectionChanged += new PublicSharingTabControl.ComboboxSelectionEventHandler(publicSharingTabControl_ComboSectionSelectionChanged);
                publicSharingTabControl.ComboSyncSectionSelectionChanged += new PublicSharingTabControl.ComboboxSyncSelectionEventHandler(publicSharingTabControl_ComboSyncSectionSelectionChanged);
            }
        }

        /// <summary>
        /// The public form raises the private form's commands with one argument.
        /// </summary>
        void publicSharingTabControl_AddContactShareControl_btnClickEvent(string btnName)
        {
            // The mode is narrowed to short to fit the handler's parameter, which shadows the
            // field of the same name.
            privateSharingTabControl_ShareControl_ChangeEvent(btnName, (short)isPrivate);
        }

        /// <summary>
        /// The user's courses for the course tab, or null when there are none.
        /// </summary>
        List<Courses> publicSharingTabControl_TabControlSelectionChanged()
        {
            // Each lookup creates its own ProcessUpload and returns its list as it is.
            return new ProcessUpload().GetMyCourses(obj_aSDCaptureStruct.stuserdetails.UserId);
        }

        List<Section> publicSharingTabControl_ComboSectionSelectionChanged(long CourseId)
        {
            return new ProcessUpload().GetCourseSections(CourseId);
        }

        List<WeekScheduled> publicSharingTabControl_ComboSyncSectionSelectionChanged(long CourseId)
        {
            return new ProcessUpload().GetCourseWeeks(CourseId);
        }

        /// <summary>
        /// Opens the contact picker on an "addcontact" button and relays the recipients field's
        /// empty and changed states to the host. Any exception here is logged, and the panel may
        /// be left part way through a switch.
        /// </summary>
        void privateSharingTabControl_ShareControl_ChangeEvent(string clicked_Button, short isPrivate)
        {
            try
            {
                // Matching ignores case and looks for a substring, so any button name that
                // contains "AddContact" opens the picker.
                if (clicked_Button.ToLower().Contains("addcontact"))
                {
                    long primaryUserid = obj_aSDCaptureStruct.stuserdetails.UserId;
                    string usrType = obj_aSDCaptureStruct.stuserdetails.UserType;

                    // The host is told the picker is visible before contacts load. When no
                    // contacts turn up, the no-contact bar is shown instead and the host is told
                    // the picker is hidden again.
                    tabContentChanged("isVisible", true);

                    // The picker is rebuilt when none exists yet or when its last finalList came
                    // back empty. A rebuilt picker starts with a new handler subscription and
                    // reloads the contact grid.
                    if (addContactsControl == null || addContactsControl.finalList == string.Empty)
                    {
                        addContactsControl = new AddContactControl(isPrivate);

                        addContactsControl.ButtonClickEvent += new AddContactControl.ButtonEventHandler(addContactControl_ButtonClickEvent);

                        // Loading the grid sets totalCount, which the branches below test.
                        addContactsControl.GenerateContactsGrid(obj_aSDCaptureStruct.stuserdetails.UserId);

                        if (addContactsControl.totalCount > 0)
                        {
                            TabItemEmailPanel.Children.Clear();
                            TabItemEmailPanel.Children.Add(addContactsControl);
                            TabItemEmailPanel.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            // When the first load finds no contacts, the same picker loads once
                            // more before the no-contact bar is shown.
                            addContactsControl.GenerateContactsGrid(obj_aSDCaptureStruct.stuserdetails.UserId);

                            if (!(addContactsControl.totalCount > 0))
                            {
                                // This repeats the constructor's test, so the bar is set on
                                // whichever form was created.
                                if (isPrivate == 1 && (!usrType.ToLower().Trim().Contains("m")))
                                    privateSharingTabControl.NoContactBar.Visibility = Visibility.Visible;
                                else
                                    publicSharingTabControl.NoContactBar.Visibility = Visibility.Visible;
                                tabContentChanged("isVisible", false);
                            }
                            else
                            {
                                TabItemEmailPanel.Children.Clear();
                                TabItemEmailPanel.Children.Add(addContactsControl);
                                TabItemEmailPanel.Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else if (addContactsControl.totalCount > 0)
                    {
                        TabItemEmailPanel.Children.Clear();
                        TabItemEmailPanel.Children.Add(addContactsControl);
                        TabItemEmailPanel.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // A kept picker that has no contacts left reloads them once for the same
                        // user.
                        addContactsControl.GenerateContactsGrid(primaryUserid);

                        if (!(addContactsControl.totalCount > 0))
                        {
                            if (isPrivate == 1 && (!usrType.ToLower().Trim().Contains("m")))
                                privateSharingTabControl.NoContactBar.Visibility = Visibility.Visible;
                            else
                                publicSharingTabControl.NoContactBar.Visibility = Visibility.Visible;
                            tabContentChanged("isVisible", false);
                        }
                        else
                        {
                            TabItemEmailPanel.Children.Clear();
                            TabItemEmailPanel.Children.Add(addContactsControl);
                            TabItemEmailPanel.Visibility = Visibility.Visible;

                        }
                    }

                    // The height cap is applied after every "addcontact" branch, including the one
                    // where no contacts were found.
                    TabItemEmailPanel.MaxHeight = 357.0;
                }
                else if (clicked_Button.Equals("Text empty", StringComparison.OrdinalIgnoreCase))
                {
                    tabContentChanged("isEnable", false);
                }
                else if (clicked_Button.Equals("Text Changed", StringComparison.OrdinalIgnoreCase))
                {
                    tabContentChanged("isEnable", true);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged under this handler's name and are not rethrown.
                DRARAREN.CustomException.Error.WriteLog("ShareCapturedVideo ShareControl_ChangeEvent", ex.ToString());
            }
        }

        void addContactControl_ButtonClickEvent(string ButtonName)
        {
            // Used only for RemoveDuplicate on the merged recipients text.
            CommonMethod objCommonMethod = new CommonMethod(obj_aSDCaptureStruct.stuserdetails.UserId);
            string usrType = obj_aSDCaptureStruct.stuserdetails.UserType;

            if (ButtonName.ToLower().Contains("addcontact"))
            {
                // Clearing first removes the picker before the form is added back.
                TabItemEmailPanel.Children.Clear();
                string finalSelection = addContactsControl.finalList;
                // This is the same public test the constructor uses, so publicSharingTabControl
                // exists on this path.
                if (isPrivate == 0 || isPrivate == 2 || (isPrivate == 1 && usrType.ToLower().Trim().Contains("m"))) //Public
                {
                    if (finalSelection != string.Empty)
                    {
                        if (publicSharingTabControl.TextBox_AddPeople.Text == "Enter an e-mail address separated by a comma.")
                        {
                            publicSharingTabControl.TextBox_AddPeople.Text = string.Empty;
                            publicSharingTabControl.TextBox_AddPeople.Text = finalSelection;
                        }
                        else
                            publicSharingTabControl.TextBox_AddPeople.Text = publicSharingTabControl.TextBox_AddPeople.Text + "," + finalSelection;


                        // The whole merged text is deduplicated, so addresses that were typed
                        // earlier and picked again are not repeated.
                        finalSelection = objCommonMethod.RemoveDuplicate(publicSharingTabControl.TextBox_AddPeople.Text);
                        // Size, wrapping and black text give the box the look of real input
                        // instead of the hint.
                        publicSharingTabControl.TextBox_AddPeople.FontSize = 12;
                        publicSharingTabControl.TextBox_AddPeople.TextWrapping = TextWrapping.Wrap;
                        publicSharingTabControl.TextBox_AddPeople.Foreground = Brushes.Black;
                        publicSharingTabControl.TextBox_AddPeople.Text = finalSelection;
                    }

                    // The form returns to the panel even when nothing was picked, and its text is
                    // then left unchanged.
                    TabItemEmailPanel.Children.Add(publicSharingTabControl);
                }
                else //Private
                {
                    if (finalSelection != string.Empty)
                    {
                        // The private form uses its own hint text, which also mentions user names,
                        // so it is compared separately.
                        if (privateSharingTabControl.TextBox_AddPeople.Text == "Enter an e-mail address or brireNix user name separated by a comma.")
                        {
                            privateSharingTabControl.TextBox_AddPeople.Text = string.Empty;
                            privateSharingTabControl.TextBox_AddPeople.Text = finalSelection;
                        }
                        else
                            privateSharingTabControl.TextBox_AddPeople.Text = privateSharingTabControl.TextBox_AddPeople.Text + "," + finalSelection;

                        // The merge and dedupe steps mirror the public branch.
                        finalSelection = objCommonMethod.RemoveDuplicate(privateSharingTabControl.TextBox_AddPeople.Text);
                        privateSharingTabControl.TextBox_AddPeople.TextWrapping = TextWrapping.Wrap;
                        privateSharingTabControl.TextBox_AddPeople.FontSize = 12;
                        privateSharingTabControl.TextBox_AddPeople.Foreground = Brushes.Black;
                        privateSharingTabControl.TextBox_AddPeople.Text = finalSelection;
                    }

                    TabItemEmailPanel.Children.Add(privateSharingTabControl);
                }
                TabItemEmailPanel.Visibility = Visibility.Visible;
            }
            else if (ButtonName.ToLower().Contains("back"))
            {
                // Back discards the picker's selection for display purposes and only restores the
                // form.
                TabItemEmailPanel.Children.Clear();
                if (isPrivate == 0 || isPrivate == 2 || (isPrivate == 1 && usrType.ToLower().Trim().Contains("m"))) //Public
                {
                    TabItemEmailPanel.Children.Clear();
                    TabItemEmailPanel.Children.Add(publicSharingTabControl);
                    TabItemEmailPanel.Visibility = Visibility.Visible;
                }
                else if (isPrivate == 1) //Private
                {
                    TabItemEmailPanel.Children.Clear();
                    TabItemEmailPanel.Children.Add(privateSharingTabControl);
                    TabItemEmailPanel.Visibility = Visibility.Visible;
                }
            }
            // This runs for every picker button, including names that match neither branch, so the
            // host is always told the picker is hidden.
            tabContentChanged("isVisible", false);
        }
    }
}
