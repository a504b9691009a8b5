/*
 * Holds one section as a name, a text number and a long id. The accessors store values unchanged,
 * with no checks.
 */
using System.Windows;
using System.Windows.Documents;

namespace garnoRen
{
    public class Section
    {

        public Section()
        {

            
          
        }

        private string _sectionName;
        public string SectionName
        {
            get { return _sectionName; }

            set { _sectionName = value; }

        }

        /// <summary>
        /// The number is kept as a string, so leading zeros or non-numeric text pass through as
        /// given.
        /// </summary>
        private string _sectionNo;
        public string SectionNo
        {
            get { return _sectionNo; }

            set { _sectionNo = value; }

        }

        private long _sectionID;
        public long SectionId
        {
            get { return _sectionID; }

            set { _sectionID = value; }

        }
    }

}
