namespace garnoRen
{
    /// <summary>
    /// New instances start unticked, with null name and e-mail.
    /// </summary>
    public class ContactDetail
    {
        public bool IsChecked { get; set; }

        public string ContactName { get; set; }

        public string ContactEmail { get; set; }
    }
}
