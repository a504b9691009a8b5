/*
 * Runs a sharing panel with an e-mail tab and a course tab: it swaps placeholder text and status
 * banners in and out, and fills a chain of course, section, week and day combo boxes. The lists
 * come from handlers of the return-value events: first the courses, then, depending on the course
 * type FindCourseType finds in coursesList, either sections or weeks, each week carrying its own
 * days. Every supplied list except the days gets a placeholder at index 0, so index 0 means
 * nothing is chosen. Readiness goes out through AddContactShareControl_btnClickEvent as command
 * strings such as "Text Changed" and "text empty", and courses must be loaded before a course
 * choice can resolve its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;


namespace garnoRen
{
    public partial class PublicSharingTabControl : UserControl
    {
        #region Event Declarations        
        // Custom event delegates for the events which can be raised from this UI
        public delegate void AddContactShareControlEventHandler(string btnName);
        /// <summary>
        /// Raised with a command string rather than typed data: "addcontacts" for the contacts
        /// button, "Text Changed" or "text changed" when input is ready, and "Text empty" or "text
        /// empty" when it is not. Each raise site calls it directly, so a handler must be attached
        /// before the user interacts; with none attached the call throws, and the surrounding catch
        /// only logs it.
        /// </summary>
        public event AddContactShareControlEventHandler AddContactShareControl_btnClickEvent;
        /// <summary>
        /// The handler returns the course list itself; with several handlers attached, only the
        /// last one's return value reaches this control. A null return means no courses, while an
        /// empty list still binds and shows only the placeholder.
        /// </summary>
        public delegate List<Courses> TabControlEventHandler();
        public event TabControlEventHandler TabControlSelectionChanged;
        public delegate List<Section> ComboboxSelectionEventHandler(long CourseId);
        public event ComboboxSelectionEventHandler ComboSectionSelectionChanged;
        /// <summary>
        /// Asked for the scheduled weeks of a course id when the chosen course has type 1; each
        /// returned week carries its own SubSectionList, which later fills the day combo.
        /// </summary>
        public delegate List<WeekScheduled> ComboboxSyncSelectionEventHandler(long CourseId);
        public event ComboboxSyncSelectionEventHandler ComboSyncSectionSelectionChanged;
        #endregion

        #region  Properties                
        /// <summary>
        /// Items behind CmbSelectSection; after binding, index 0 is the inserted placeholder with
        /// SectionId -1.
        /// </summary>
        List<Section> sectionList;
        /// <summary>
        /// Items behind CmbSelectWeek, with the same placeholder rule: index 0 has SectionId -1 and
        /// WeekNo "-1".
        /// </summary>
        List<WeekScheduled> weekList;
        /// <summary>
        /// Days of the currently chosen week, bound to CmbSelectDay as handed over and without a
        /// placeholder, so index 0 of the day combo is a real day.
        /// </summary>
        List<Subsection> subsection;
        /// <summary>
        /// Stays null until the course tab first loads courses; it then includes the placeholder at
        /// index 0, and FindCourseType searches it, so a course type can only be found after that
        /// load.
        /// </summary>
        List<Courses> coursesList = null;
        /// <summary>
        ///  ErrorCode
        /// </summary>
        public string ErrorCode { get { return m_errorCode; } set { m_errorCode = value; } }
        private string m_errorCode = string.Empty;
        /// <summary>
        /// Last type found for the chosen course: 1 leads to the week and day combos, 2 to the
        /// section combo, and any other value, such as -1 for an id not in coursesList, shows
        /// neither.
        /// </summary>
        public int courseType;
        #endregion

        #region  Constructors
        /// <summary>
        /// Constructor For PublicSharingTabControl
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        public PublicSharingTabControl()
        {
            // Loads the XAML and creates the named elements that every handler below touches.
            InitializeComponent();
        }
        #endregion

        #region  Public Methods
        /// <summary>
        /// Methos For Upload Contacts Button Event
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void AddContacts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The no-contact and success banners are hidden before the uploading message
                // appears, so only one status shows while the subscriber handles the command.
                NoContactBar.Visibility = Visibility.Collapsed;
                UploadSuccessfulBorder.Visibility = Visibility.Collapsed;                
                UploadingBorder.Visibility = Visibility.Visible;
                UploadingRichText.Visibility = Visibility.Visible;
                UploadingText.Text = "Loading your contacts. Please wait…";
                
                // "addcontacts" is the command name the subscriber receives. The wait bar is
                // collapsed once this call returns, or in the catch when it fails.
                AddContactShareControl_btnClickEvent("addcontacts");//Invoke Event
                ContactsWaitBar.Visibility = Visibility.Collapsed;
            }
            catch (Exception crashErrror)
            {
                // The exception text is lower-cased before the search, so the match ignores case;
                // only this name-resolution failure also goes through Error.Show with its error
                // code, in log-only mode. Every failure, matched or not, collapses the wait bar
                // and is written to the log.
                if (crashErrror.ToString().ToLower().Contains("the remote name could not be resolved"))
                {
                    //User's system does not have internet connection
                    DRARAREN.CustomException.Error.Show("AS_AD_009", crashErrror.ToString(), DRARAREN.CustomException.Error.MessageMode.LogOnly);
                }
                ContactsWaitBar.Visibility = Visibility.Collapsed;
                DRARAREN.CustomException.Error.WriteLog("your contact list button clicked", crashErrror.ToString());
            }
        }        
        /// <summary>
        /// Method For  Event Textbox_AddPeople - GotFocus
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void TextBox_AddPeople_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The placeholder is recognised by its opening words, matching the text LostFocus
                // puts back; it is cleared and the normal black style restored. Clearing the text
                // raises TextChanged, which reports "Text empty" to the subscriber.
                if (TextBox_AddPeople.Text.Contains("Enter an e-mail address"))
                {
                    TextBox_AddPeople.Text = string.Empty;
                    TextBox_AddPeople.FontSize = 15;
                    TextBox_AddPeople.Foreground = Brushes.Black;
                }
               else if (TextBox_AddPeople.Text.Length > 0)
                {
                    // Real text is already present, so the subscriber is told again that input is
                    // ready; returning to a filled box restores the ready state.
                    AddContactShareControl_btnClickEvent("Text Changed");//Invoke Event
                
                }
                // On every focus, whatever the text, the empty-address warning and all three
                // status banners are hidden.
                EmptyEmailLbl.Visibility = Visibility.Collapsed;
                NoContactBar.Visibility = ShareFailureBorder.Visibility = Visibility.Collapsed;
                UploadSuccessfulBorder.Visibility = Visibility.Collapsed;                
            }
            catch (Exception crashErrror)
            {
                DRARAREN.CustomException.Error.WriteLog("add people textbox  got focus", crashErrror.ToString());
            }
        }
        /// <summary>
        /// Methd For Event Textbox_AddPeople - LostFocus
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void TextBox_AddPeople_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only an exactly empty box gets the placeholder back; text of spaces alone is
                // left as it is. Setting the placeholder raises TextChanged, which ignores it
                // because it contains the placeholder words.
                if (TextBox_AddPeople.Text == string.Empty)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    // #666 is the three-digit hex form BrushConverter accepts; the same grey marks
                    // every placeholder in this control.
                    TextBox_AddPeople.Foreground = (Brush)brushConverter.ConvertFrom("#666");
                    TextBox_AddPeople.Text = "Enter an e-mail address separated by a comma.";
                    TextBox_AddPeople.FontSize = 15;
                }
            }
            catch (Exception crashErrror)
            {
                DRARAREN.CustomException.Error.WriteLog("add people textbox  lost focus", crashErrror.ToString());
            }
        }
        /// <summary>
        /// Methd For Event Textbox_AddPeople - TextChanged
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void TextBox_AddPeople_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (TextBox_AddPeople.Text.Trim() == string.Empty)
                {
                    AddContactShareControl_btnClickEvent("Text empty");//Invoke Event
                
                }
                else if (!TextBox_AddPeople.Text.Contains("Enter an e-mail address"))
                {
                    // The placeholder text is excluded here, so restoring it on LostFocus does not
                    // report input as ready.
                    AddContactShareControl_btnClickEvent("Text Changed");//Invoke Event
                
                }
            }
            catch (Exception crashErrror)
            {
                DRARAREN.CustomException.Error.WriteLog("add people textbox text changed", crashErrror.ToString());
            }
        }
        #region  Message textbox events
        /// <summary>
        /// Method For MessageTextbox - GotFocus
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void Textbox_Message_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both the placeholder and an empty box are cleared to empty and given the normal
                // style; a message the user typed is kept as it is.
                if (Textbox_Message.Text == "Write your message here." || Textbox_Message.Text == string.Empty)
                {
                    Textbox_Message.Text = string.Empty;
                    Textbox_Message.FontSize = 15;
                    Textbox_Message.Foreground = Brushes.Black;
                    MessageValidation.Visibility = Visibility.Collapsed;
                }                
                // Status banners and the message warning are hidden on every focus, not only when
                // the placeholder was present.
                NoContactBar.Visibility = ShareFailureBorder.Visibility = Visibility.Collapsed;
                MessageValidation.Visibility = Visibility.Collapsed;
                UploadSuccessfulBorder.Visibility = Visibility.Collapsed;                
            }
            catch (Exception crashErrror)
            {
                DRARAREN.CustomException.Error.WriteLog("Message textbox  got focus", crashErrror.ToString());
            }
        }
        /// <summary>
        ///  Methd For Event Textbox_Message - LostFocus
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void Textbox_Message_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only an exactly empty message gets the grey placeholder back; GotFocus later
                // recognises it by exact comparison with the same sentence.
                if (Textbox_Message.Text == string.Empty)
                {
                    BrushConverter brushConverter = new BrushConverter();
                    Textbox_Message.Foreground = (Brush)brushConverter.ConvertFrom("#666");
                    Textbox_Message.Text = "Write your message here.";
                    Textbox_Message.FontSize = 15;
                }
            }
            catch (Exception crashErrror)
            {
                DRARAREN.CustomException.Error.WriteLog("Message textbox  lost focus", crashErrror.ToString());
            }
        }
        #endregion               
        /// <summary>
        /// Import Contacts Button - MouseUp
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void importContacts_Button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {               
                // Process.Start hands the address to the shell, which opens it in the default
                // browser; the banners are collapsed only when that call returned without
                // throwing.
                Process.Start("https://www.learning-portal.example/contacts/myconnections.aspx#");
                NoContactBar.Visibility = ShareFailureBorder.Visibility= Visibility.Collapsed;
            }
            catch (Exception crashErrror)
            {
                DRARAREN.CustomException.Error.WriteLog("Import contacts" + crashErrror.Source, crashErrror.ToString());
            }
        }
        /// <summary>
        /// Add Conatct Link - MouseEnter
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void AddContacts_MouseEnter(object sender, MouseEventArgs e)
        {
            // The cast result is used without a check and there is no try block, so this handler
            // works only on Hyperlink elements; entering underlines the link and MouseLeave
            // removes the underline.
            Hyperlink link = sender as Hyperlink;
            link.TextDecorations = TextDecorations.Baseline;
        }
        /// <summary>
        ///  Add Conatct Link - MouseLeave
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void AddContacts_MouseLeave(object sender, MouseEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;
            // Setting TextDecorations to null removes the underline added on MouseEnter.
            link.TextDecorations = null;
        }
        /// <summary>
        /// Tab Control Selection - Changed
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Courses are fetched only when the course tab is selected and its combo still has
                // no items; once bound, later selections keep the list, but when no courses came
                // back the combo stays empty and the next selection asks again. The null checks
                // cover the event firing while the XAML is still loading, before later elements
                // exist.
                if (TabItemElraNorShare != null && TabItemElraNorShare.IsSelected && CmbSelectCourse != null && this.CmbSelectCourse.Items.Count == 0)
                {
                    // Dispatcher.Invoke runs the block synchronously on the control's UI thread,
                    // so the combo boxes are updated on the thread that owns them.
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        // The returned list is bound as is, and the placeholder below is inserted
                        // into that same list object.
                        coursesList = TabControlSelectionChanged();
                        if (coursesList != null)
                        {
                            //Select-Course-use for first element
                            coursesList.Insert(0, new Courses
                            {
                                CourseId = -1,
                                CourseName = "-Select Course-",
                                CourseType = 0
                            });
                            // The placeholder has CourseId -1 and CourseType 0, so it never
                            // matches type 1 or 2. An enabled, non-editable combo with the dark
                            // label colour marks courses as available.
                            CmbSelectCourse.IsEditable = false;
                            CmbSelectCourse.IsEnabled = true;
                            BrushConverter brushConverter = new BrushConverter();
                            LblPostCourses.Foreground = (Brush)brushConverter.ConvertFrom("#333");
                            // DisplayMemberPath shows CourseName and SelectedValuePath makes
                            // SelectedValue the CourseId; the handlers below still read CourseId
                            // from SelectedItem.
                            CmbSelectCourse.ItemsSource = coursesList;
                            CmbSelectCourse.DisplayMemberPath = "CourseName";
                            CmbSelectCourse.SelectedValuePath = "CourseId";
                            // Selecting index 0 raises CmbSelectCourse_SelectionChanged with the
                            // placeholder chosen, which reports "text empty", so sharing starts as
                            // not ready.
                            CmbSelectCourse.SelectedIndex = 0;
                            CreateCoursesLink.Visibility = System.Windows.Visibility.Collapsed;
                            DRARAREN.CustomException.Error.WriteLog("Courses binding succesuly", string.Empty);
                        }
                        else
                        {
                            //No course is there
                            DRARAREN.CustomException.Error.WriteLog("No Courses",string.Empty);
                            // No courses: the combo is made editable only so that its Text can
                            // show the placeholder without any items. It is then disabled, the
                            // label greyed, the create-courses link shown and all child combos
                            // hidden.
                            CreateCoursesLink.Visibility = System.Windows.Visibility.Visible;
                            CmbSelectCourse.Text = "-Select Course-";
                            CmbSelectCourse.IsEditable = true;
                            CmbSelectCourse.IsEnabled = false;
                            BrushConverter brushConverter = new BrushConverter();
                            LblPostCourses.Foreground = (Brush)brushConverter.ConvertFrom("#888");
                            CmbSelectSection.Visibility = System.Windows.Visibility.Collapsed;
                            CmbSelectWeek.Visibility = System.Windows.Visibility.Collapsed;
                            CmbSelectDay.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }));
                }
                else if (TabItemEmail.IsSelected == false)
                {
                    // Whenever the e-mail tab is not selected and the first-load branch did not
                    // run, readiness is worked out again from the combos. Example: a course at
                    // index 2 with the section combo visible and still on index 0 reports "text
                    // empty"; choosing section 1 reports "Text Changed". While the e-mail tab is
                    // selected nothing is raised here.
                    if (CmbSelectCourse != null && CmbSelectCourse.SelectedIndex > 0)
                    {
                        // If a course is chosen but neither the section nor the week combo is
                        // visible, as when that course had no sections or weeks, no command is
                        // raised here.
                        if (CmbSelectSection != null && CmbSelectSection.Visibility == Visibility.Visible)
                            if (CmbSelectSection.SelectedIndex > 0)
                                AddContactShareControl_btnClickEvent("Text Changed");
                            else
                                AddContactShareControl_btnClickEvent("text empty");
                        else if (CmbSelectWeek != null && CmbSelectWeek.Visibility == Visibility.Visible)
                        {
                            // A week above the placeholder counts as ready, because choosing a
                            // week already selects its first day in
                            // CmbSelectWeek_SelectionChanged.
                            if (CmbSelectDay != null && CmbSelectWeek.SelectedIndex > 0)
                                AddContactShareControl_btnClickEvent("Text Changed");                
                            else
                                AddContactShareControl_btnClickEvent("text empty");
                        }
                    }
                    else
                        AddContactShareControl_btnClickEvent("text empty");
                }
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("TabControl_SelectionChanged", ex.ToString());
            }
        }
        /// <summary>
        ///  Combo Course SelectionChanged
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void CmbSelectCourse_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (CmbSelectCourse != null)
                {
                    // Any index except the placeholder's reaches this branch, including -1 when
                    // the selection is cleared; at -1 SelectedItem is null, reading CourseId
                    // throws and the catch logs it.
                    if (CmbSelectCourse.SelectedIndex != 0)
                    {
                        // Notices and share results left from the previous course are hidden
                        // before the new course is loaded.
                        NoWeekAdded.Visibility = NoSectionAdded.Visibility = System.Windows.Visibility.Collapsed;
                        CoursesUploadSuccessfulBorder.Visibility = CoursesShareFailureBorder.Visibility = System.Windows.Visibility.Collapsed;
                       
                        // The type comes from coursesList, not from the selected item, so a course
                        // id that appears twice resolves to its first entry.
                        courseType = FindCourseType(Convert.ToInt64(((Courses)(CmbSelectCourse.SelectedItem)).CourseId));
                        if (courseType == 1)
                        {
                            // Example: for a type-1 course whose subscriber returns three weeks,
                            // the combo ends with four items, the placeholder at index 0 and the
                            // weeks at 1 to 3.
                            weekList = ComboSyncSectionSelectionChanged(Convert.ToInt64(((Courses)(CmbSelectCourse.SelectedItem)).CourseId));
                            
                            if (weekList != null && weekList.Count > 0)
                            {
                                //-Select Week- used as first element
                                weekList.Insert(0, new WeekScheduled
                                {
                                    SectionId = -1,
                                    WeekName = "-Select Week-",
                                    WeekNo = "-1"
                                });
                                if (weekList != null)
                                {
                                    // Week values are their SectionId, so the placeholder's value
                                    // is -1. Resetting to index 0 can raise
                                    // CmbSelectWeek_SelectionChanged, which hides the day combo
                                    // and reports "text empty".
                                    CmbSelectWeek.ItemsSource = weekList;
                                    CmbSelectWeek.DisplayMemberPath = "WeekName";
                                    CmbSelectWeek.SelectedValuePath = "SectionId";
                                    CmbSelectWeek.SelectedIndex = 0;
                                }
                                CmbSelectSection.Visibility = System.Windows.Visibility.Collapsed;
                                CmbSelectWeek.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                // No weeks: every child combo is hidden, NoWeekAdded is shown and
                                // input is reported as not ready.
                                CmbSelectWeek.Visibility = System.Windows.Visibility.Collapsed;
                                CmbSelectSection.Visibility = System.Windows.Visibility.Collapsed;
                                CmbSelectDay.Visibility = System.Windows.Visibility.Collapsed;
                                NoWeekAdded.Visibility = System.Windows.Visibility.Visible;
                                AddContactShareControl_btnClickEvent("text empty");
                            }

                            // Logged after either outcome, including when no weeks came back.
                            DRARAREN.CustomException.Error.WriteLog("Sync courses sucessfuly binded : courseid", Convert.ToString(((Courses)(CmbSelectCourse.SelectedItem)).CourseId));
                        }
                        else if (courseType == 2)
                        {
                          
                            // Type-2 courses use sections and never show the week or day combos.
                            sectionList = ComboSectionSelectionChanged(Convert.ToInt64(((Courses)(CmbSelectCourse.SelectedItem)).CourseId));

                            if (sectionList != null && sectionList.Count > 0)
                            {
                                //-Select Section- used as first element
                                sectionList.Insert(0, new Section
                                {
                                    SectionId = -1,
                                    SectionName = "-Select Section-",
                                    SectionNo = "-1"
                                });
                                if (sectionList != null)
                                {
                                    // Section values are their SectionId; index 0 is the
                                    // placeholder, which CmbSelectSection_SelectionChanged reports
                                    // as "text empty".
                                    CmbSelectSection.ItemsSource = sectionList;
                                    CmbSelectSection.DisplayMemberPath = "SectionName";
                                    CmbSelectSection.SelectedValuePath = "SectionId";
                                    CmbSelectSection.SelectedIndex = 0;
                                }
                               
                                CmbSelectSection.Visibility = System.Windows.Visibility.Visible;
                                CmbSelectWeek.Visibility = System.Windows.Visibility.Collapsed;
                                CmbSelectDay.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                            {
                                CmbSelectSection.Visibility = System.Windows.Visibility.Collapsed;
                                CmbSelectWeek.Visibility = System.Windows.Visibility.Collapsed;
                                CmbSelectDay.Visibility = System.Windows.Visibility.Collapsed;
                                NoSectionAdded.Visibility = System.Windows.Visibility.Visible;
                                AddContactShareControl_btnClickEvent("text empty");

                            }
                            DRARAREN.CustomException.Error.WriteLog("ASync courses sucessfuly binded : courseid", Convert.ToString(((Courses)(CmbSelectCourse.SelectedItem)).CourseId));
                        }
                    }
                    else if (CmbSelectCourse.SelectedIndex == 0)
                    {
                        // Placeholder course: input is not ready, and whichever child combo is
                        // showing is hidden and reset to its placeholder. Resetting the week combo
                        // can in turn hide the day combo through CmbSelectWeek_SelectionChanged.
                        AddContactShareControl_btnClickEvent("text empty");
                        if (CmbSelectSection.Visibility == Visibility.Visible)
                        {
                            // Clear entries in the combobox when user is selecting a different course
                            CmbSelectSection.Visibility = Visibility.Collapsed;
                            CmbSelectSection.SelectedIndex = 0;
                        }
                        else if (CmbSelectWeek.Visibility == Visibility.Visible)
                        {
                            // Clear entries in the combobox when user is selecting a different course
                            CmbSelectWeek.Visibility = Visibility.Collapsed;
                            CmbSelectWeek.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("CmbSelectCourse_SelectionChanged", ex.ToString());
            }
        }
        /// <summary>
        ///  get CourseType
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private int FindCourseType(long courseID)
        {
            // A linear search of coursesList that returns the type of the first course with this
            // id. It returns -1 when the list is null, when no course matches, or when anything
            // throws. The placeholder id -1 finds the placeholder itself and yields 0.
            try
            {
                if (coursesList != null)
                {
                    foreach (Courses course in coursesList)
                    {
                        if (course.CourseId == courseID)
                            return course.CourseType;
                    }
                    return -1;
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Combo Week  Event-SelectionChanged
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void CmbSelectWeek_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The guard covers the event firing before the day combo exists.
                if (CmbSelectDay != null)
                {
                    // A real week shows the day combo bound to that week's SubSectionList; days
                    // display their date, take SubSectionId as value, and the first day is
                    // selected at once. Example: choosing week 2, which has four days, selects day
                    // 1 of 4 and reports ready.
                    if (CmbSelectWeek.SelectedIndex > 0)
                    {
                        CmbSelectDay.Visibility = System.Windows.Visibility.Visible;
                        
                        WeekScheduled weekScheduled = (WeekScheduled)CmbSelectWeek.SelectedItem;
                        subsection = weekScheduled.SubSectionList;
                            CmbSelectDay.ItemsSource = subsection;
                            CmbSelectDay.DisplayMemberPath = "date";
                            CmbSelectDay.SelectedValuePath = "SubSectionId";
                            CmbSelectDay.SelectedIndex = 0;
                            AddContactShareControl_btnClickEvent("text changed");
                    }
                    // Covers both the placeholder and -1, as when the week list is replaced;
                    // either one reports not ready and hides the day combo.
                    if (!(CmbSelectWeek.SelectedIndex > 0))
                    {
                        AddContactShareControl_btnClickEvent("text empty");
                        CmbSelectDay.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("CmbSelectWeek_SelectionChanged", ex.ToString());
            }
        }
        /// <summary>
        /// Combo Section Event-SelectionChanged
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void CmbSelectSection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Index 0 is the placeholder and -1 means no selection, so only a real section
                // reports ready.
                if (CmbSelectSection.SelectedIndex > 0)
                    AddContactShareControl_btnClickEvent("text changed");
                else
                    AddContactShareControl_btnClickEvent("text empty");
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("CmbSelectSection_SelectionChanged", ex.ToString());
            }
        }
        /// <summary>
        /// Combo Schdeule Date Event-SelectionChanged
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void CmbSelectDay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("CmbSelectDay_SelectionChanged", ex.ToString());
            }
        }
        /// <summary>
        ///  Courses UploadSuccessfulBorder -  IsVisibleChanged
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void CoursesUploadSuccessfulBorder_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // When this success banner stops being visible, the details label returns to a top
                // margin of 20; becoming visible leaves the margin unchanged here.
                Border border = sender as Border;
                if (border.Visibility != System.Windows.Visibility.Visible)
                    lblEnterDetails.Margin = new Thickness(0, 20, 0, 0);
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("CoursesUploadSuccessfulBorder_IsVisibleChanged", ex.ToString());
            }
        }
        /// <summary>
        ///  Create Courses - Click
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void CreateCourses_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the portal's teacher course page in the default browser through the shell;
                // a failure is only logged.
                Process.Start("https://www.learning-portal.example/courses/mycourses.aspx?asteacher=1");
              
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("CreateCourses_Click", ex.ToString());
            }
        }
        /// <summary>
        ///  Course ShareFailureBorder - IsVisibleChanged
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void CoursesShareFailureBorder_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // The failure and success banners are kept exclusive: showing the failure banner
                // hides the success banner.
                Border border = sender as Border;
                if (border.Visibility == System.Windows.Visibility.Visible)
                    CoursesUploadSuccessfulBorder.Visibility = System.Windows.Visibility.Collapsed;
                // Only Collapsed resets the details label margin to 20; a Hidden banner leaves it
                // as it is.
                if (border.Visibility == System.Windows.Visibility.Collapsed)
                    lblEnterDetails.Margin = new Thickness(0, 20, 0, 0);
              
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("CoursesShareFailureBorder_IsVisibleChanged", ex.ToString());
            }
        }
        /// <summary>
        /// Courses CoursesDescription - KeyDown Event
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void Textbox_CoursesDescription_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Runs before the key is applied; once the text is already over 2000 characters,
                // the key is marked handled and the length warning is shown.
                if (Textbox_CoursesDescription.Text.Length > 2000)
                {
                    e.Handled = true;
                    CoursesDescLbl.Content = "*Max length is 2000 character.";
                    CoursesDescLbl.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("Textbox_CoursesDescription_KeyDown", ex.ToString());
            }
        }
        /// <summary>
        /// Courses CoursesDescription - TextChanged Event
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void Textbox_CoursesDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Example: a paste that leaves 2050 characters keeps the first 2000 and moves the
                // caret to the end. Assigning Text raises TextChanged again, but at exactly 2000
                // characters the check fails, so it stops there.
                if (Textbox_CoursesDescription.Text.Length > 2000)
                {
                    e.Handled = true;
                    CoursesDescLbl.Content = "*Max length is 2000 character.";
                    CoursesDescLbl.Visibility = Visibility.Visible;
                    Textbox_CoursesDescription.Text = Textbox_CoursesDescription.Text.Substring(0, 2000);
                    Textbox_CoursesDescription.CaretIndex = Textbox_CoursesDescription.Text.Length;
                }
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("Textbox_CoursesDescription_TextChanged", ex.ToString());
            }
        }
        /// <summary>
        /// Courses CoursesDescription - LostFocus Event
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void Textbox_CoursesDescription_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unlike the other boxes, an empty description gets the grey style without any
            // placeholder text.
            if (Textbox_CoursesDescription.Text == String.Empty)
            {
                BrushConverter brushConverter = new BrushConverter();
                Textbox_CoursesDescription.Foreground = (Brush)brushConverter.ConvertFrom("#666");
                Textbox_CoursesDescription.FontSize = 15;
            }
            if (CoursesDescLbl.Visibility == Visibility.Visible)
                CoursesDescLbl.Visibility = Visibility.Collapsed;// blank the descriptionLabel because if the warning occurs then lost focus is not initialised.
        }
        /// <summary>
        /// Courses Textbox_CoursesDescription-GotFocus
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void Textbox_CoursesDescription_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focus restores the normal style and hides the title length warning and both
                // course share banners.
                Textbox_CoursesDescription.FontSize = 15;
                Textbox_CoursesDescription.Foreground = Brushes.Black;
                CoursesEmptyEmailLbl.Visibility = Visibility.Collapsed;
                CoursesShareFailureBorder.Visibility = Visibility.Collapsed;
                try
                {
                    CoursesUploadSuccessfulBorder.Visibility = Visibility.Collapsed;
                    CoursesShareFailureBorder.Visibility = Visibility.Collapsed;

                }
                catch (Exception ex)
                {
                    DRARAREN.CustomException.Error.WriteLog("TextBox_CoursesTitle_GotFocus", ex.ToString());
                }

            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("Message textbox  got focus", ex.ToString());
            }
        }
        /// <summary>
        /// Course Textbox_CoursesTitle-GotFocus
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void TextBox_CoursesTitle_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                
                // Both course share banners are hidden when the title gets focus.
                CoursesUploadSuccessfulBorder.Visibility = Visibility.Collapsed;
                CoursesShareFailureBorder.Visibility = Visibility.Collapsed;
               
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("TextBox_CoursesTitle_GotFocus", ex.ToString());
            }
        }
        /// <summary>
        /// Textbox_CoursesTitle-LostFocus
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void TextBox_CoursesTitle_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {                
                // blank the CoursesEmptyEmailLbl because if the warning occurs then lost focus is not initialised.                
                CoursesEmptyEmailLbl.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("TextBox_CoursesTitle_LostFocus", ex.ToString());
            }
        }
        /// <summary>
        /// Textbox_CoursesTitle-TextChanged
        /// </summary>
        /// <history> 
        /// 6/Dec/2014 - Created
        /// </history>
        private void TextBox_CoursesTitle_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Example: a paste that leaves 75 characters keeps the first 70 and puts the caret
                // at the end. The warning uses CoursesEmptyEmailLbl, which the title's LostFocus
                // and the description's GotFocus hide again. The reassignment raises TextChanged
                // once more at exactly 70 characters, so it stops there.
                if (TextBox_CoursesTitle.Text.Length > 70)
                {
                    CoursesEmptyEmailLbl.Content = "*Max length is 70 character.";
                    CoursesEmptyEmailLbl.Visibility = Visibility.Visible;
                    TextBox_CoursesTitle.Text = TextBox_CoursesTitle.Text.Substring(0, 70);

                    TextBox_CoursesTitle.CaretIndex = TextBox_CoursesTitle.Text.Length;
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("TextBox_CoursesTitle_TextChanged", ex.ToString());
            }
        }
        #endregion
    }
}
