using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media;

using SELVARIA.AS.Desktop.Common;
using SELVARIA.AS.Desktop.Common.Enums;
using DRARAREN.CustomException;
using System.Reflection;

namespace SELVARIA.WZ.Recorder
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        #region Variables
        /// <summary>
        /// One shared instance, so repeated requests reuse the open About window instead of
        /// stacking copies. It is reset to null whenever the window closes.
        /// </summary>
        static About aboutObject;
        #endregion

        #region Constructor
        /// <summary>
        /// Private so that instances are only created through GetAboutWindow.
        /// </summary>
        private About()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        private string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
        #endregion

        #region Internal Methods
        //get about window
        internal static About GetAboutWindow()
        {
            try
            {
                // A closed WPF window cannot be shown again. The Closed handler clears the field,
                // so a new window is built after the previous one has closed.
                if (null == aboutObject)
                {
                    aboutObject = new About();
                    // The handler is static because it works on the shared field and not on a
                    // particular instance.
                    aboutObject.Closed += new EventHandler(aboutObject_Closed);
                }
                return aboutObject;
            }
            catch (Exception ex)
            {
                Error.WriteLog("About", ex.ToString());
                // If construction failed, this returns whatever the field held, which may be null.
                return aboutObject;
            }
        }

        //show about window
        internal void ShowWindow()
        {
            try
            {
                // Works on the shared field rather than this instance, so GetAboutWindow must have
                // been called first. If the field is null, the exception is logged and nothing is
                // shown.
                aboutObject.Show();
                aboutObject.Activate();
            }
            catch (Exception ex)
            {
                Error.WriteLog("About", ex.ToString());
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles the Loaded event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //set border color
            OptionsSeparator.Background = new SolidColorBrush(Config.LineStyle);
            
            //Set version number using Assembly version number
            VersionNumber.Text = AssemblyVersion;
        }

        /// <summary>
        /// Handles the KeyDown event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                aboutObject.Close();
                aboutObject = null;
            }
        }

        /// <summary>
        /// Handles the Closed event of the aboutObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private static void aboutObject_Closed(object sender, EventArgs e)
        {
            // Close raises Closed before returning, so by the time the Close button or Escape
            // handler sets the field to null it is already cleared here.
            aboutObject.Closed -= new EventHandler(aboutObject_Closed);
            aboutObject = null;
        }

        /// <summary>
        /// Handles the Click event of the ShowLicenseFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ShowLicenseFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the address in the default browser through the shell. If that fails, it is
                // logged and the window stays open.
                System.Diagnostics.Process.Start("https://www.recorder-vendor.example/recordor/eula/");
            }
            catch (Exception ex)
            {
                Error.WriteLog("Learn More", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Click event of the closeWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void closeWindow_Click(object sender, RoutedEventArgs e)
        {
            aboutObject.Close();
            aboutObject = null;
        }

        /// <summary>
        /// Starts the system information tool.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void showSystemInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("MSInfo32.exe");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the Click event of the Support control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void getSupport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.recorder-vendor.example/contact/");
            }
            catch (Exception ex)
            {
                Error.WriteLog("Contact elraNor", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Click event of the CustomerFeedback control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CustomerFeedback_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reuses the one feedback window. Activate brings it to the front if it is already
                // open.
                CustomerInfo oWindow = CustomerInfo.GetCustInfoWindow();
                oWindow.Show();
                oWindow.Activate();
            }
            catch (Exception ex)
            {
                Error.WriteLog("AboutWindow", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the MouseEnter event of the link buttons.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void Link_MouseEnter(object sender, MouseEventArgs e)
        {
            // Shared by all three links, which start without decoration in the markup. The sender
            // must be a Hyperlink. Hovering adds an underline and leaving removes it.
            Hyperlink oLink = sender as Hyperlink;
            oLink.TextDecorations = System.Windows.TextDecorations.Underline;
        }

        /// <summary>
        /// Handles the MouseLeave event of the link buttons.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void Link_MouseLeave(object sender, MouseEventArgs e)
        {
            Hyperlink oLink = sender as Hyperlink;
            oLink.TextDecorations = null;
        }
        #endregion
    }
}
