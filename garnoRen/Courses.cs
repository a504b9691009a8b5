/*
 * Holds one course as a name, an integer type and a long id. The accessors store whatever value
 * they receive, with no checks.
 */
using System.Windows;

namespace garnoRen
{
    public class Courses
    {

        /// <summary>
        /// Leaves the name null and both numbers zero until they are set.
        /// </summary>
        public Courses()
        {

            
          
        }

        private string _courseName;
        public string CourseName
        {
            get { return _courseName; }

            set { _courseName = value; }

        }

        private int _courseType;
        public int CourseType
        {
            get { return _courseType; }

            set { _courseType = value; }

        }

        private long _courseID;
        public long CourseId
        {
            get { return _courseID; }

            set { _courseID = value; }

        }
    }

}
