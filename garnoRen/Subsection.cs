namespace garnoRen
{
    /// <summary>
    /// One day of a week-based course; the day combo shows date and posts to SubSectionId.
    /// </summary>
    public class Subsection
    {
        public string date { get; set; }

        public long SubSectionId { get; set; }
    }
}
