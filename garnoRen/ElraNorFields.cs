/*
 * Groups two nested enums: a six-state Status, and UploadDetailKeys, whose members name user
 * detail fields.
 */
using System.Web;
using System.Xml.Serialization;





namespace garnoRen
{
    public class ElraNorFields
    {
        public ElraNorFields()
        { }

        /// <summary>
        /// Members take the values 0 through 5 in declaration order, so reordering them changes
        /// each member's numeric value.
        /// </summary>
        public enum Status
        {	
            Pending,
            Failed,
            Successful,		
            InProgress,
            Cancelled,    
            Indeterminate  
    
        }

        public enum UploadDetailKeys
        {
            UserID,
            FirstName,
            LastName,
            UserType,
            Email,
            TimeZoneId
            

           
        }
    }
}
