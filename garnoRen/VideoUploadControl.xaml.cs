/*
 * Holds one row of upload details as plain properties and hosts a user control whose layout comes
 * from its XAML. CapHistoryDetails keeps each value in its own private field, and its getters and
 * setters only read and write that field with no checks, so null strings pass through unchanged.
 * The control's constructor only loads its markup, and nothing in this code links the two types.
 */
using System.Windows;
using System.Windows.Controls;
namespace garnoRen
{
    /// <summary>
    /// Status, date, duration, privacy and sizes are all carried as text, so any parsing or
    /// formatting is left to the code that uses them; only ProgressedValue and ToolTipWidth are
    /// numeric.
    /// </summary>
    public class CapHistoryDetails
    {
        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        public string UploadStatus
        {
            get
            {
                return this.uploadStatusField;
            }
            set
            {
                this.uploadStatusField = value;
            }
        }

        public string UplodedDate
        {
            get
            {
                return this.uplodedDateField;
            }
            set
            {
                this.uplodedDateField = value;
            }
        }

        public string Url
        {
            get
            {
                return this.urlField;
            }
            set
            {
                this.urlField = value;
            }
        }

        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        /// <summary>
        /// IsPrivate is a string rather than a bool, so any text can be stored and no true or false
        /// conversion happens here.
        /// </summary>
        public string IsPrivate
        {
            get
            {
                return this.isPrivateField;
            }
            set
            {
                this.isPrivateField = value;
            }
        }

        public string Duration
        {
            get
            {
                return this.durationField;
            }
            set
            {
                this.durationField = value;
            }
        }

        public string Imgpath {
            get {
                return this.imgpathField;
            }
            set {
                this.imgpathField = value;
            }
        }
        
        /// <summary>
        /// The value is stored as given, with no range clamp, and stays 0 until it is set, while
        /// the string properties stay null until set.
        /// </summary>
        public double ProgressedValue {
            get {
                return this.progressedValueField;
            }
            set {
                this.progressedValueField = value;
            }
        }
        
        public string TotalFileSize {
            get {
                return this.totalFileSizeField;
            }
            set {
                this.totalFileSizeField = value;
            }
        }
        
        public string ElraNorUrl {
            get {
                return this.elraNorUrlField;
            }
            set {
                this.elraNorUrlField = value;
            }
        }
        
        public string TransferedSize {
            get {
                return this.transferedSizeField;
            }
            set {
                this.transferedSizeField = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                return this.toolTipTextField;
            }
            set
            {
                this.toolTipTextField = value;
            }
        }

        /// <summary>
        /// Like ProgressedValue, this stays 0 until it is set and accepts any double, including
        /// negative values or NaN.
        /// </summary>
        public double ToolTipWidth
        {
            get
            {
                return this.toolTipWidthField;
            }
            set
            {
                this.toolTipWidthField = value;
            }
        }
        /// <summary>
        /// The empty constructor leaves every field at its default, so the caller must fill in each
        /// property after creating the object.
        /// </summary>
        public CapHistoryDetails()
        {
        }
        /// <summary>
        /// These backing fields are written only through the matching property setters above.
        /// </summary>
        private string userNameField;

        private string uploadStatusField;

        private string uplodedDateField;

        private string urlField;

        private string titleField;

        private string isPrivateField;

        private string durationField;

        private string imgpathField;

        private double progressedValueField;

        private string totalFileSizeField;

        private string elraNorUrlField;

        private string transferedSizeField;

        private string toolTipTextField;

        private double toolTipWidthField;
    }

    /// <summary>
    /// Interaction logic for VideoUploadControl.xaml
    /// </summary>
    public partial class VideoUploadControl : UserControl
    {
        public VideoUploadControl()
        {
            // InitializeComponent loads the XAML and wires up the named elements, so it must run
            // before any of those elements are used.
            InitializeComponent();
        }
    }
}
