/*
 * Shows the user's contacts as a checkable list and tracks which ones are picked.
 * GenerateContactsGrid loads rows through ProcessUpload, and ManageUI turns each row into a
 * ContactDetail inside the collection supplied by the XAML resource "_contactList". The
 * per-contact and select-all check handlers keep three things in step: the ListBox selection, the
 * TotalSelected count and finalList, a comma-separated string of picked emails. Listeners learn of
 * changes through checkBoxCheckEvent, which carries a true or false flag, and through
 * ButtonClickEvent, which carries "addcontact" or "back".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Data;
using DRARAREN.CustomException;
using SELVARIA.ABL.ASD.Domain;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace garnoRen
{
    public partial class AddContactControl
    {
        /// <summary>
        /// Number of rows from the last load that returned rows; ManageUI reads exactly this many
        /// rows from dt.
        /// </summary>
        public int totalCount = 0;
        /// <summary>
        /// Holds dataTable wrapped in a DataSet. It stays null until a load returns rows, and it is
        /// what GenerateContactsGrid returns.
        /// </summary>
        System.Data.DataSet dt = null;
        public System.Data.DataTable dataTable = null;
        public int IsPrivate { get; set; }
        internal ContactListObservableCollection contactList;

        public delegate void CheckBoxCheckedEventHandler(bool isChecked);
        public delegate void ButtonEventHandler(string ButtonName);

        event CheckBoxCheckedEventHandler checkBoxCheckedEventHandler;

        /// <summary>
        /// Subscribers are stored on the private delegate field, which the handlers below invoke
        /// directly.
        /// </summary>
        public event CheckBoxCheckedEventHandler checkBoxCheckEvent
        {
            add
            {
                checkBoxCheckedEventHandler += value;
            }
            remove
            {
                checkBoxCheckedEventHandler -= value;
            }
        }

        event ButtonEventHandler buttonEventHandler;

        public event ButtonEventHandler ButtonClickEvent
        {
            add
            {
                buttonEventHandler += value;
            }
            remove
            {
                buttonEventHandler -= value;
            }
        }
        /// <summary>
        /// Comma-separated emails of checked contacts, in the order they were checked; null before
        /// any contact is checked. Checking appends without testing for an existing entry.
        /// </summary>
        public string finalList = null;
        /// <summary>
        /// Tells SelectAll_Unchecked_1 whether clearing the select-all box should uncheck
        /// everything. ContactSelected_Unchecked_1 sets it false before clearing that box, so
        /// unchecking one contact does not clear all the others.
        /// </summary>
        bool isCheckedAll = true;


        /// <summary>
        /// isPrivate is only stored in IsPrivate. The visibility hook is attached so the control
        /// takes keyboard focus each time it is shown.
        /// </summary>
        public AddContactControl(int isPrivate)
        {
            InitializeComponent();
            IsPrivate = isPrivate;

            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(MyControl_IsVisibleChanged);
        }

        private void MyControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
                // NewValue is the new IsVisible value boxed as a bool; hiding the control needs no
                // work.
                if (!(bool)e.NewValue)
                    return;

                // Ensure the control has focus when it is displayed:
                this.Focusable = true;
                System.Windows.Input.Keyboard.Focus(this);
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // The instance comes from the XAML resource, so items added to it appear in the
                // bound list. A failure is reported with Error.Show in Exit mode.
                contactList = (ContactListObservableCollection)((ObjectDataProvider)Resources["_contactList"]).Data;

            }
            catch (Exception ex)
            {
                Error.Show("ASD_ACNT_1", ex.ToString(), Error.MessageMode.Exit);
            }
        }
        /// <summary>
        /// Function to get a list of all contacts of the user
        /// </summary>
        /// <param name="userId">Current UserID</param>
        /// <returns></returns>
        public System.Data.DataSet GenerateContactsGrid(Int64 userId)
        {
            // The loader is shown and the list hidden while contacts load. Both are restored once
            // the load returns, whatever it returns.
            AdvanceSearchLoader.Visibility = Visibility.Visible;
            ContactListGrid.Visibility = Visibility.Collapsed;
            ProcessUpload processUpload = new ProcessUpload();
            dataTable = processUpload.GetMyContactList(userId);
            // A null table sets totalCount to 0. A table with no rows leaves totalCount, dt and
            // the list as they were.
            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    totalCount = dataTable.Rows.Count;
                    // A new DataSet is made on each load that has rows, and ManageUI then appends
                    // that load's rows to contactList.
                    dt = new DataSet();
                    dt.Tables.Add(dataTable);
                    ManageUI();
                }
            }
            else
            {
                totalCount = 0;
            }
            AdvanceSearchLoader.Visibility = Visibility.Collapsed;
            ContactListGrid.Visibility = Visibility.Visible;

            // Null until some load has returned rows.
            return dt;
        }

        public List<ContactDetail> GetSelectedContacts()
        {
            // Returns a new list of the contacts in contactList whose IsChecked is true.
            return contactList.SelectedContacts();
        }

        public void ManageUI()
        {


            // Rows are read by position from dt.Tables[0], so totalCount must not exceed that
            // table's row count; GenerateContactsGrid sets both together. Each row's contactname
            // and email columns become an unchecked ContactDetail.
            TotalCountLabel.Content = totalCount.ToString();

            for (int i = 0; i < totalCount; i++)
            {
                System.Data.DataRow dr = dt.Tables[0].Rows[i];
                ContactDetail cd = new ContactDetail();
                cd.IsChecked = false;
                cd.ContactName =dr["contactname"].ToString();
                cd.ContactEmail =dr["email"].ToString() ;
                // GenerateContactsGrid can run before Loaded has set contactList, so the resource
                // is fetched here as well.
                if (contactList == null)
                {
                    contactList = (ContactListObservableCollection)((ObjectDataProvider)Resources["_contactList"]).Data;

                }
                contactList.Add(cd);
                
            }





        }

        /// <summary>
        /// function call to check the checkbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContactSelected_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The check box's Tag holds the contact email. Its DataContext is the bound item,
                // which is used to find its ListBoxItem so that the list selection follows the
                // check box.
                string ContactEmail = ((System.Windows.Controls.CheckBox)sender).Tag.ToString().Trim();
                ListBoxItem li = ListBoxControl.ItemContainerGenerator.ContainerFromItem(((System.Windows.Controls.CheckBox)sender).DataContext) as ListBoxItem;
                li.IsSelected = true;

                // The count shown comes from the ListBox selection, not from the number of entries
                // in finalList.
                TotalSelected.Content = ListBoxControl.SelectedItems.Count;


                if (finalList != null)
                    finalList = finalList + "," + ContactEmail;
                else
                    finalList = ContactEmail;
                // Any exception in this block, including one raised by a listener, is caught and
                // only logged.
                checkBoxCheckedEventHandler(true);
            
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS", ex.ToString());
            }
        }
        /// <summary>
        /// function call to uncheck the checkbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContactSelected_Unchecked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                string ContactEmail = ((System.Windows.Controls.CheckBox)sender).Tag.ToString().Trim();
                ListBoxItem li = ListBoxControl.ItemContainerGenerator.ContainerFromItem(((System.Windows.Controls.CheckBox)sender).DataContext) as ListBoxItem;
                li.IsSelected = false;
                // If the email is not in finalList, the string is left as it is and only the
                // selection and count change.
                if (("," + finalList + ",").Contains("," + ContactEmail + ","))
                {

                    // The whole entry is removed together with one adjoining comma. For "a,b,c",
                    // removing "b" (index 2, length 1) deletes 2 characters from index 1, giving
                    // "a,c". Removing "a" from "a,b" deletes 2 characters from index 0, giving
                    // "b". A single entry is removed with no comma. The commas around the search
                    // keep "b" from matching inside "ab".
                    var dLen = ContactEmail.Length;
                    var dStrIndex = ("," + finalList + ",").IndexOf("," + ContactEmail + ",");
                    var dSplit = finalList.Split(',');
                    var dlenSplit = dSplit.Length;

                    if (dlenSplit == 1)
                    {
                        finalList = finalList.Remove(dStrIndex, dLen);
                    }
                    else
                    {
                        if (dStrIndex == 0)
                        {
                            finalList = finalList.Remove(dStrIndex, dLen + 1);
                        }
                        else
                            finalList = finalList.Remove(dStrIndex - 1, dLen + 1);

                    }

                }
                TotalSelected.Content = ListBoxControl.SelectedItems.Count;
                // isCheckedAll is cleared before SelectAll is unchecked, so the
                // SelectAll_Unchecked_1 call this may raise skips clearing the other selections.
                isCheckedAll = false;
                SelectAll.IsChecked = false;
                // false is reported only once nothing is selected; unchecking one of several
                // selected contacts reports nothing.
                if (Convert.ToInt16(TotalSelected.Content) == 0)
                    checkBoxCheckedEventHandler(false);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS", ex.ToString());
            }
        }

        /// <summary>
        /// Returns startObject itself when it already has the type, otherwise the nearest visual
        /// ancestor of that type, or null once the walk passes the root without a match.
        /// </summary>
        public static DependencyObject GetParentDependencyObjectFromVisualTree(DependencyObject startObject, Type type)
        {


            //Walk the visual tree to get the parent 
            //of the control that is of the given type


            DependencyObject parent = startObject;



            while (parent != null)
            {

                if (type.IsInstanceOfType(parent))
                {

                    break;
                }
                else
                {

                    //proceed with next level

                    parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);

                }

            }

            return parent;


        }
        /// <summary>
        /// funciton call to select all checkbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAll_Checked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Item check states are set in the collection first, then the ListBox selects
                // every item, and the count is read from that selection.
                contactList.SetSelection(true);
                ListBoxControl.SelectAll();

                TotalSelected.Content = ListBoxControl.SelectedItems.Count;
                isCheckedAll = true;
                checkBoxCheckedEventHandler(true);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS", ex.ToString());
            }
        }
        /// <summary>
        /// function call to uncheck all checkbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAll_Unchecked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Acts only while isCheckedAll is true. ContactSelected_Unchecked_1 clears the
                // flag first, so its own unchecking of this box does nothing here.
                if (isCheckedAll)
                {
                    contactList.SetSelection(false);
                    ListBoxControl.SelectedItems.Clear();
                    TotalSelected.Content = ListBoxControl.SelectedItems.Count;
                    isCheckedAll = false;
                    checkBoxCheckedEventHandler(false);
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS", ex.ToString());
            }
        }

        private void AddContactButton_Click(object sender, RoutedEventArgs e)
        {
            // Listeners tell the two buttons apart by these lowercase names.
            buttonEventHandler("addcontact");
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            buttonEventHandler("back");
        }


    }

    /// <summary>
    /// Contact items behind the list, with helpers that set or read IsChecked in bulk.
    /// </summary>
    public class ContactListObservableCollection : ObservableCollection<ContactDetail>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        public void SetSelectedStatus(string emailID, bool isSelected)
        {
            //Get the contact within contactlist that match email id. In this case, very unlikely  their will be more than one having emailid.
            var selContacts = this.Where(ContactDetail => ContactDetail.ContactEmail == emailID);
            //If atleast one equals, make the result
            if (selContacts.Count() > 0)
            {
                // Only the first contact whose email is exactly equal is updated; if there is no
                // match, nothing changes.
                selContacts.First().IsChecked = isSelected;
            }
        }
        public void SetSelection(bool isChecked)
        {
            //Get the contacts within contactlist whose checked state differs from the requested one.
            var selContacts = this.Where(ContactDetail => ContactDetail.IsChecked != isChecked);
            // Only items whose state differs are touched. Where is lazy, so filtering and setting
            // happen in the same pass.
            foreach (ContactDetail cd in selContacts)
            {
                cd.IsChecked = isChecked;
            }
        }
        public List<ContactDetail> SelectedContacts()
        {
            var selectedContacts = this.Where(ContactDetail => ContactDetail.IsChecked == true);
            // ToList takes a snapshot, so later checks do not change a list that was already
            // returned.
            return selectedContacts.ToList();
        }
    }
}
