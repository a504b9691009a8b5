using System.ComponentModel;

namespace garnoRen
{
    /// <summary>
    /// New instances start unticked, with null name and e-mail. A change of IsChecked is told to
    /// the picker's check box binding.
    /// </summary>
    public class ContactDetail : INotifyPropertyChanged
    {
        private bool isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
            }
        }

        public string ContactName { get; set; }

        public string ContactEmail { get; set; }
    }
}
