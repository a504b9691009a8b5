/*
 * Holds one scheduled week: a name, a text number, a section id, a free-text status and a list of
 * Subsection items. The accessors store values unchanged, and the constructor creates the list so
 * it starts empty rather than null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace garnoRen
{
    public class WeekScheduled
    {
        private string _weekName;
        public string WeekName
        {
            get { return _weekName; }

            set { _weekName = value; }

        }

        private string _weekNo;
        public string WeekNo
        {
            get { return _weekNo; }

            set { _weekNo = value; }

        }

        private long _sectionID;
        public long SectionId
        {
            get { return _sectionID; }

            set { _sectionID = value; }

        }

        /// <summary>
        /// WeekStatus is free text with no tie to ElraNorFields.Status, so any string is accepted.
        /// </summary>
        private string _weekStatus;
        public string WeekStatus
        {
            get { return _weekStatus; }

            set { _weekStatus = value; }

        }


        /// <summary>
        /// This is a public field, so callers may replace it or set it to null after construction.
        /// </summary>
        public List<Subsection> SubSectionList;
        public WeekScheduled()
        {
            SubSectionList = new List<Subsection>();

        }
    }

}
