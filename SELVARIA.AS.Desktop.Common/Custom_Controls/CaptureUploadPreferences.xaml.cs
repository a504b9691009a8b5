using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SELVARIA.AS.Desktop.Common.Enums;

namespace SELVARIA.AS.Desktop.Common.Custom_Controls
{
    /// <summary>
    /// Interaction logic for CaptureUploadPreferences.xaml
    /// </summary>
    public partial class CaptureUploadPreferences : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// This is static, so categories given to SetCategories are kept for later instances, whose
        /// constructors fill the combo box from it.
        /// </summary>
        static List<String> savedCategories = null; 

        /// <summary>
        /// Sets the categories.
        /// </summary>
        /// <value>The categories.</value>
        public Dictionary<string, int> SetCategories
        {
            set
            {
                // A null value leaves both the combo box and the saved list unchanged. A new value
                // replaces savedCategories but adds to the combo box items already present.
                if (value != null)
                {
                    savedCategories = new List<string>();
                    foreach (KeyValuePair<string, int> kvp in value)
                    {
                        try
                        {
                            CategoryComboBox.Items.Add(kvp.Key);
                            savedCategories.Add(kvp.Key);
                        }
                        catch (Exception)
                        {

                        }
                    }
                    CategoryComboBox.SelectedIndex = 0;
                }
            }
        }

        public CaptureUploadPreferences()
        {
            InitializeComponent();

            if (savedCategories !=  null)
            {
                foreach (String item in savedCategories)
                {
                    CategoryComboBox.Items.Add(item);
                }
                CategoryComboBox.SelectedIndex = 0;
            }
        }
        private void PrivacyComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void UserControl_Unloaded_1(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Config categories that the combo box lacks are appended to the items the
            // constructor, SetCategories or an earlier load may already have added.
            Config config = new Config();
            string categories = config.GetConfigSettings(ConfigKeyNames.Categories);
            foreach (string category in categories.Split(','))
            {
                if (!CategoryComboBox.Items.Contains(category))
                    CategoryComboBox.Items.Add(category);
            }
            // The first "Education" entry is selected. If there is none, SelectedIndex becomes -1
            // and nothing is selected.
            CategoryComboBox.SelectedIndex = CategoryComboBox.Items.IndexOf("Education");

        }
    }
}
