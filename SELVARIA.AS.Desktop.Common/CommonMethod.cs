/*
 * Checks and normalises recipient lists whose entries are separated by commas or semicolons, and
 * matches entries against a contact list fetched from a web service. Contact rows are compared on
 * column 2, and RemoveUsername swaps in column 1. The instance keeps the fetched DataSet in dt and
 * shares it between methods: RemoveUsername fetches a list only when none is held, while
 * isValidUserName(string, long) replaces it on every call. RemoveDuplicate also adds to the public
 * totalSharedContacts on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;


namespace SELVARIA.AS.Desktop.Common
{
    public class CommonMethod
    {
        /// <summary>
        /// The web-service client is created once in the constructor and used for every contact
        /// lookup.
        /// </summary>
        aSWeb.brireNix aSWebObj = null;
        /// <summary>
        /// RemoveDuplicate adds to this running count on every call with a non-blank list, and this
        /// class never resets it.
        /// </summary>
        public int totalSharedContacts = 0;
        /// <summary>
        /// Cached contact DataSet, whichever list was loaded last, so after a call to
        /// isValidUserName(string, long) RemoveUsername works with that presentation's list.
        /// </summary>
        DataSet dt = null;
        long userId = 0;
        public CommonMethod(long UserId)
        {
            userId = UserId;
            aSWebObj = new aSWeb.brireNix();
        }

        /// <summary>
        /// A message of exactly 500 characters passes and 501 fails; any '&lt;' or '&gt;' also
        /// fails. A null message throws.
        /// </summary>
        public bool checkMessageLength(string message)
        {
            if (message.Length > 500)
            {
                return false;
            }
            else if (message.Contains(">") || message.Contains("<"))
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        public string RemoveDuplicate(string emailList)
        {

            emailList = emailList.Trim();
            if (emailList != string.Empty)
            {


                if (emailList.Last() == ',' || emailList.Last() == ';')
                {
                    emailList = emailList.Remove(emailList.Length - 1);

                }

                char[] separator = { ',', ';' };
                string[] emailStrArr = emailList.Split(separator);
                for (int i = 0; i < emailStrArr.Length; i++)
                    emailStrArr[i] = emailStrArr[i].Trim();
                emailStrArr = emailStrArr.Distinct().ToArray();
                emailList = string.Empty;
                for (int i = 0; i < emailStrArr.Length; i++)
                {
                    if (emailStrArr[i].Trim() != string.Empty)
                    {
                        if (emailList == string.Empty)

                            emailList = emailStrArr[i];
                        else
                        {

                            emailList += "," + emailStrArr[i];
                        }
                    }
                }
                emailStrArr = emailList.Split(',');
                totalSharedContacts += (emailStrArr).Length;
            }
            return emailList;

        }

        /// <summary>
        /// Splits on commas only, so it expects output such as RemoveDuplicate's. Entries that
        /// match a contact exactly are replaced with that contact's column 1 value, and unmatched
        /// or empty entries are kept in place.
        /// </summary>
        public string RemoveUsername(string emailList)
        {

            char[] separator = { ',' };
            string[] emailStrArr = emailList.Split(separator);

            // Fetches a list only when no contact list is cached yet, and otherwise reuses
            // whatever list dt holds.
            if (dt == null)
            {
                dt = aSWebObj.GetMyContactList(468678, userId);
            }
            for (int i = 0; i < emailStrArr.Length; i++)
            {
                foreach (DataRow dr in dt.Tables[0].Rows)
                {


                    if (dr[2].ToString() == emailStrArr[i])
                    {

                        emailStrArr[i] = dr[1].ToString();
                    }
                }
            }
            emailList = string.Empty;
            for (int i = 0; i < emailStrArr.Length; i++)
            {
                if ((emailList == string.Empty))
                    emailList = emailStrArr[i];
                else
                {
                    emailList += "," + emailStrArr[i];
                }
            }
            return emailList;
        }

        /// <summary>
        /// Passes only if each entry is either a well-formed address or a name found in the contact
        /// list. It returns false at the first entry that is neither, and true for a list with no
        /// entries. Each entry that is not an address causes another web-service fetch.
        /// </summary>
        public bool checkEmailValidation(string finalEmailList, long PresentationId)
        {
            char[] separator = { ',', ';' };
            string[] emailStrArr = finalEmailList.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < emailStrArr.Length; i++)
            {
                if (!isValidEmail(emailStrArr[i]))
                {
                    if (isValidUserName(emailStrArr[i], PresentationId))
                    {


                    }
                    else
                    {

                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fetches the list on every call without checking the cache and stores it in dt. A
        /// PresentationId of -1 selects a fixed id instead.
        /// </summary>
        public bool isValidUserName(string emailId, long PresentationId)
        {

            emailId = emailId.Trim();



            if (PresentationId != -1)
                dt = aSWebObj.GetMyContactList(PresentationId, userId);
            else
                dt = aSWebObj.GetMyContactList(2169361, userId);
            foreach (DataRow dr in dt.Tables[0].Rows)
            {


                if (dr[2].ToString() == emailId)
                {

                    return true;
                }
            }
            return false;
        }

        public bool isValidEmail(string emailId)
        {
            emailId = emailId.Trim();
            Regex regexObj = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}$");
            return regexObj.IsMatch(emailId);
        }

        /// <summary>
        /// Address-only check that returns false at the first malformed entry and never consults
        /// contacts.
        /// </summary>
        public bool checkEmailValidation(string finalEmailList)
        {
            char[] separator = { ',', ';' };
            string[] emailStrArr = finalEmailList.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
            bool isValid = true;
            for (int i = 0; i < emailStrArr.Length; i++)
            {
                if (!isValidEmail(emailStrArr[i]))
                {
                    isValid = false;
                    break;

                }
            }
            return isValid;
        }

        /// <summary>
        /// Looks up the name in a DataSet the caller supplies, with no web call, and leaves dt
        /// untouched.
        /// </summary>
        public bool isValidUserName(string emailId, DataSet contactList)
        {

            emailId = emailId.Trim();

            foreach (DataRow dr in contactList.Tables[0].Rows)
            {


                if (dr[2].ToString() == emailId)
                {

                    return true;
                }
            }


            return false;
        }
    }
}
