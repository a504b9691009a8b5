/*
 * Records when each of a fixed set of user actions happens, keeps those records in a user data
 * file between runs, and turns them into one compact text line that is sent out. Each action has
 * its own list of UTC timestamps. IncrementUsage appends to one list, Clear empties them all, and
 * CreateUploadString reads them all. Load and Save move the whole object between memory and the
 * file at Config.GetUserDataFilePath with a DataContractSerializer, and Dispose calls Save. A
 * typical run loads the stored instance, records actions, calls UploadData (which sends the text
 * and clears the lists once the send returns), then disposes so the new state is written back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using DRARAREN.CustomException;
using System.Text;
using SELVARIA.AS.Desktop.Common.Enums;
namespace SELVARIA.AS.Desktop.Common
{
    /// <summary>
    /// The type has no data contract attributes, so DataContractSerializer serializes every field,
    /// private lists included, and uses the field names as element names in the file. Renaming a
    /// field therefore changes the stored format. An instance built by new starts with empty lists,
    /// but one read from a file may hold null lists.
    /// </summary>
    [Serializable]
    public class UsageInfoWZ : IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Each list holds one UTC timestamp per occurrence of one action, in recording order. A
        /// list's Count is the occurrence count written into the upload text. These initializers
        /// run only for instances created with new, not for ones produced by deserialization, which
        /// is why later code still guards against null.
        /// </summary>
        private List<DateTime> UploadToElraNorClicked = new List<DateTime>();
        private List<DateTime> NavigateToElraNorWebSite = new List<DateTime>();
        private List<DateTime> UploadHistoryClicked = new List<DateTime>();
        private List<DateTime> ShareEmailsUsage = new List<DateTime>();
        private List<DateTime> CaptureAudioOnly = new List<DateTime>();
        private List<DateTime> ShareFromRibbion = new List<DateTime>();
        private List<DateTime> SettingsFromRibbion = new List<DateTime>();
        private List<DateTime> UpdatesAndAlerts = new List<DateTime>();
        private List<DateTime> AskAQuestion = new List<DateTime>();
        private List<DateTime> TellYourFriends = new List<DateTime>();
        private List<DateTime> AboutElraNor = new List<DateTime>();
        private List<DateTime> LooksFineClicked = new List<DateTime>();
        private List<DateTime> DiscardClicked = new List<DateTime>();
        private List<DateTime> ShareButtonClicked = new List<DateTime>();
        private List<DateTime> YourContactListLink = new List<DateTime>();
        private List<DateTime> PlayinWMP = new List<DateTime>();
        private List<DateTime> BrowseLocation = new List<DateTime>();
        private List<DateTime> UrlClicked = new List<DateTime>();
        private List<DateTime> PauseButtonClicked = new List<DateTime>();
        private List<DateTime> ResumeButtonClicked = new List<DateTime>();
        private List<DateTime> ReRecordButtonClicked = new List<DateTime>();
        #endregion
        #region Methods
        /// <summary>
        /// Returns the given list, or a new empty one when it is null. Callers assign the result
        /// back to the field, so a list left null by deserialization is replaced once, and later
        /// calls add to that same instance.
        /// </summary>
        internal List<DateTime> GetListObject(List<DateTime> obj)
        {
            if (obj==null)
            {
                obj=new List<DateTime>();
            }
            return obj;
        }
        /// <summary>
        /// Appends the current moment, converted to UTC, to the list that matches usageType. Each
        /// call records exactly one occurrence, so two calls with the same key add two entries.
        /// Because times are stored in UTC, the same-day grouping in CreateUploadString works on
        /// UTC days, not local ones.
        /// </summary>
        public void IncrementUsage(SELVARIA.AS.Desktop.Common.Enums.UsageKeys usageType)
         {
             try
             {
                 // There is no default branch, so an enum value without a case here records
                 // nothing.
                 switch (usageType)
                 {
                     case Enums.UsageKeys.UploadToElraNorClicked:
                         // Assigning the GetListObject result back to the field keeps the
                         // following Add from hitting a null list on an instance read from a file
                         // that lacked this list. Every case below uses the same pair of steps.
                         this.UploadToElraNorClicked = GetListObject(this.UploadToElraNorClicked);
                         this.UploadToElraNorClicked.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.NavigateToElraNorWebSite:
                         this.NavigateToElraNorWebSite = GetListObject(this.NavigateToElraNorWebSite);
                         this.NavigateToElraNorWebSite.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.UploadHistoryClicked:
                         this.UploadHistoryClicked = GetListObject(this.UploadHistoryClicked);
                         this.UploadHistoryClicked.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.ShareEmailsUsage:
                         this.ShareEmailsUsage = GetListObject(this.ShareEmailsUsage);
                         this.ShareEmailsUsage.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.YourContactListLink:
                         this.YourContactListLink = GetListObject(this.YourContactListLink);
                         this.YourContactListLink.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.CaptureAudioOnly:
                         this.CaptureAudioOnly = GetListObject(this.CaptureAudioOnly);
                         this.CaptureAudioOnly.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.ShareFromRibbion:
                         this.ShareFromRibbion = GetListObject(this.ShareFromRibbion);
                         this.ShareFromRibbion.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.SettingsFromRibbion:
                         this.SettingsFromRibbion = GetListObject(this.SettingsFromRibbion);
                         this.SettingsFromRibbion.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.UpdatesAndAlerts:
                         this.UpdatesAndAlerts = GetListObject(this.UpdatesAndAlerts);
                         this.UpdatesAndAlerts.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.AskAQuestion:
                         this.AskAQuestion = GetListObject(this.AskAQuestion);
                         this.AskAQuestion.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.TellYourFriends:
                         this.TellYourFriends = GetListObject(this.TellYourFriends);
                         this.TellYourFriends.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.AboutElraNor:
                         this.AboutElraNor = GetListObject(this.AboutElraNor);
                         this.AboutElraNor.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.BrowseLocation:
                         this.BrowseLocation = GetListObject(this.BrowseLocation);
                         this.BrowseLocation.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.DiscardClicked:
                         this.DiscardClicked = GetListObject(this.DiscardClicked);
                         this.DiscardClicked.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.LooksFineClicked:
                         this.LooksFineClicked = GetListObject(this.LooksFineClicked);
                         this.LooksFineClicked.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.PauseButtonClicked:
                         this.PauseButtonClicked = GetListObject(this.PauseButtonClicked);
                         this.PauseButtonClicked.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.ResumeButtonClicked:
                         this.ResumeButtonClicked = GetListObject(this.ResumeButtonClicked);
                         this.ResumeButtonClicked.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.ReRecordButtonClicked:
                         this.ReRecordButtonClicked = GetListObject(this.ReRecordButtonClicked);
                         this.ReRecordButtonClicked.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.PlayinWMP:
                         this.PlayinWMP = GetListObject(this.PlayinWMP);
                         this.PlayinWMP.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.ShareButtonClicked:
                         this.ShareButtonClicked = GetListObject(this.ShareButtonClicked);
                         this.ShareButtonClicked.Add(DateTime.Now.ToUniversalTime());
                         break;
                     case Enums.UsageKeys.UrlClicked:
                         this.UrlClicked = GetListObject(this.UrlClicked);
                         this.UrlClicked.Add(DateTime.Now.ToUniversalTime());
                         break;
                 }
                
             }
             catch (Exception ex)
             {
             }
         }
        /// <summary>
        /// Empties every action list in place and skips any that are null, so the fields keep
        /// referring to the same list instances. It changes memory only; the emptied state reaches
        /// the file when Save runs, for example through Dispose.
        /// </summary>
        public void Clear()
        {
            try
            {
                // The null checks matter for instances from Load whose file lacked a list. Such a
                // list stays null after this call rather than becoming empty, and GetListObject or
                // the null guards in CreateUploadString handle it later.
                if (this.UploadToElraNorClicked != null) this.UploadToElraNorClicked.Clear();
                if (this.NavigateToElraNorWebSite != null) this.NavigateToElraNorWebSite.Clear();
                if (this.UploadHistoryClicked != null) this.UploadHistoryClicked.Clear();
                if (this.ShareEmailsUsage != null) this.ShareEmailsUsage.Clear();
                if (this.YourContactListLink != null) this.YourContactListLink.Clear();
                if (this.CaptureAudioOnly != null) this.CaptureAudioOnly.Clear();
                if (this.AboutElraNor != null) this.AboutElraNor.Clear();
                if (this.AskAQuestion != null) this.AskAQuestion.Clear();
                if (this.BrowseLocation != null) this.BrowseLocation.Clear();
                if (this.DiscardClicked != null) this.DiscardClicked.Clear();
                if (this.LooksFineClicked != null) this.LooksFineClicked.Clear();
                if (this.PauseButtonClicked != null) this.PauseButtonClicked.Clear();
                if (this.ResumeButtonClicked != null) this.ResumeButtonClicked.Clear();
                if (this.ReRecordButtonClicked != null) this.ReRecordButtonClicked.Clear();
                if (this.ShareButtonClicked != null) this.ShareButtonClicked.Clear();
                if (this.ShareFromRibbion != null) this.ShareFromRibbion.Clear();
                if (this.SettingsFromRibbion != null) this.SettingsFromRibbion.Clear();
                if (this.TellYourFriends != null) this.TellYourFriends.Clear();
                if (this.UpdatesAndAlerts != null) this.UpdatesAndAlerts.Clear();
                if (this.PlayinWMP != null) this.PlayinWMP.Clear();
                if (this.UrlClicked != null) this.UrlClicked.Clear();
                
            }
            catch (Exception ex)
            {
                // A failure is logged under the class name and not rethrown. Lists already cleared
                // before the failure stay empty, and the rest keep their entries.
                Error.WriteLog("UsageInfoWZ",ex.ToString());
            }
        }
         /// <summary>
         /// Builds an instance from the user data file if one exists, otherwise returns a fresh
         /// instance with empty lists. The fresh instance is created first and replaced only after
         /// ReadObject succeeds. A missing file, a file that cannot be opened or unreadable
         /// contents therefore all yield the fresh instance, with any error logged.
         /// </summary>
         public static UsageInfoWZ Load()
        {
            UsageInfoWZ usageInfo = new UsageInfoWZ();
            try
            {
                // A missing file is the normal first-run case; it yields the fresh instance
                // without logging anything.
                if (File.Exists(Config.GetUserDataFilePath))
                {
                    // Opens the file read-only and lets other readers share it. The using block
                    // closes the stream before the method returns, on both the normal and the
                    // exception path.
                    using (Stream stream = new FileStream(Config.GetUserDataFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // The serializer is built for this exact type, the same as in Save, so the
                        // root element that Save writes is the one expected here.
                        DataContractSerializer serializer = new DataContractSerializer(typeof(UsageInfoWZ));
                        // DataContractSerializer creates the object without running constructors
                        // or field initializers. Any list absent from the file therefore comes
                        // back null, which is why IncrementUsage, Clear and CreateUploadString all
                        // allow for null lists.
                        usageInfo = (UsageInfoWZ)serializer.ReadObject(stream);
                    }
                }
                return usageInfo;
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS", ex.ToString());
                // usageInfo still holds the fresh instance here, because the assignment from
                // ReadObject is the last step and does not happen if reading throws.
                return usageInfo;
            }
        }
        /// <summary>
        /// Writes the whole object to the user data file, replacing any earlier contents. Failures
        /// are logged and not rethrown, so callers such as Dispose get no signal about whether the
        /// write happened.
        /// </summary>
        public void Save()
        {
            Stream stream = null;
            try
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(UsageInfoWZ));
                // FileMode.Create truncates an existing file or creates a new one. FileShare.None
                // keeps other opens, including the one in Load, from reading the file while it is
                // being written.
                stream = new FileStream(Config.GetUserDataFilePath, FileMode.Create, FileAccess.Write, FileShare.None);
                // Writes the object graph, with every private list, as XML into the stream.
                serializer.WriteObject(stream, this);
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS", ex.ToString());
            }
            finally
            {
                // The stream is closed here rather than by a using block. The null check covers
                // the case where the FileStream constructor itself threw and no stream exists.
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }
        /// <summary>
        /// Builds the upload text from the current lists and hands it to SendInfo, which clears the
        /// lists only after a send. Nothing is saved here, so the caller must still call Save or
        /// Dispose for the cleared state to reach the file.
        /// </summary>
        public void UploadData()
        {
            SendInfo(CreateUploadString());
        }
        /// <summary>
        /// Concatenates one section per non-empty list, each shaped as -TAG:count(entries), where
        /// every entry is followed by a comma. An entry shows its full date and time unless it
        /// falls on the same UTC day as the entry just before it; then only the time is written.
        /// Example: entries at 09:15 and 14:40 on one day and 08:05 on the next give -aSUp:3(D1
        /// 09:15,14:40,D2 08:05,), with D1 and D2 the two dates in day/month/two-digit-year form.
        /// When every list is null or empty, the result is the empty string.
        /// </summary>
        private string CreateUploadString()
        {
            StringBuilder analyticsConstructorMain = new StringBuilder();
            // This is a reused scratch buffer for one section's entries. It must be reset after
            // each section, or entries would carry over into the next one.
            StringBuilder analyticsConstructorSub = new StringBuilder();
            try
            {

                // Null and empty lists are skipped entirely, so a tag with a zero count never
                // appears in the output.
                if (this.UploadToElraNorClicked != null && this.UploadToElraNorClicked.Count > 0)
                {
                    // Starts at default(DateTime), midnight of year 1, so the first entry is
                    // compared against a date no real entry is expected to share.
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.UploadToElraNorClicked)
                    {
                        // This branch is meant to catch the first pass, while OldUTCDate still
                        // holds the default value. The string form depends on the current culture,
                        // but this branch and the final else append the same full format. The
                        // first entry is therefore written in full either way, unless its own date
                        // is the default date.
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            // In a custom format, / and : are replaced by the current culture's
                            // date and time separators, and HH gives a 24-hour hour. The exact
                            // text of the upload therefore depends on the culture the process runs
                            // under.
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            // The entry is on the same UTC day as the previous entry, so the date
                            // is dropped and only hours and minutes are written.
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            // The day differs from the previous entry's day, not from the
                            // section's first entry. Order therefore shapes the output, and
                            // IncrementUsage appends in recording order.
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        // Remembers this entry for the next comparison. Only its .Date part is
                        // used, so the time of day plays no role in grouping.
                        OldUTCDate = dtObj;
                    }
                    // The count comes from the list itself, so it equals the number of
                    // comma-terminated entries inside the parentheses. Concatenating the
                    // StringBuilder into the string calls its ToString.
                    analyticsConstructorMain.Append("-aSUp:" + this.UploadToElraNorClicked.Count + "(" + analyticsConstructorSub + ")");
                    // Setting Length to zero empties the buffer while keeping its allocated
                    // capacity, ready for the next section.
                    analyticsConstructorSub.Length = 0;
                }
                // Every following block repeats the same loop and reset with its own list and tag.
                // A new action needs three things to be counted, sent and reset: a block here, a
                // case in IncrementUsage and a line in Clear.
                if (this.NavigateToElraNorWebSite != null && this.NavigateToElraNorWebSite.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.NavigateToElraNorWebSite)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-WZIQ:" + this.NavigateToElraNorWebSite.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.UploadHistoryClicked != null && this.UploadHistoryClicked.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.UploadHistoryClicked)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-UHC:" + this.UploadHistoryClicked.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.ShareEmailsUsage != null && this.ShareEmailsUsage.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.ShareEmailsUsage)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-SVE:" + this.ShareEmailsUsage.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.YourContactListLink != null && this.YourContactListLink.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.YourContactListLink)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-SYCL:" + this.YourContactListLink.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.CaptureAudioOnly != null && this.CaptureAudioOnly.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.CaptureAudioOnly)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-SCAO:" + this.CaptureAudioOnly.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.AboutElraNor != null && this.AboutElraNor.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.AboutElraNor)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-ABTWQ:" + this.AboutElraNor.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.AskAQuestion != null && this.AskAQuestion.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.AskAQuestion)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-ASKQ:" + this.AskAQuestion.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.BrowseLocation != null && this.BrowseLocation.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.BrowseLocation)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-BRWSLOC:" + this.BrowseLocation.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.DiscardClicked != null && this.DiscardClicked.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.DiscardClicked)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-DSCRD:" + this.DiscardClicked.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.LooksFineClicked != null && this.LooksFineClicked.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.LooksFineClicked)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-LKSFN:" + this.LooksFineClicked.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.PauseButtonClicked != null && this.PauseButtonClicked.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.PauseButtonClicked)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-PAUSEB:" + this.PauseButtonClicked.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                // The order of these blocks fixes the order of sections in the upload text. It
                // differs from the order used in Clear and IncrementUsage, which has no effect on
                // the output.
                if (this.ReRecordButtonClicked != null && this.ReRecordButtonClicked.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.ReRecordButtonClicked)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-RRCRDB:" + this.ReRecordButtonClicked.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.ResumeButtonClicked != null && this.ResumeButtonClicked.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.ResumeButtonClicked)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-RSMB:" + this.ResumeButtonClicked.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.PlayinWMP != null && this.PlayinWMP.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.PlayinWMP)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-PLYWMP:" + this.PlayinWMP.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.ShareButtonClicked != null && this.ShareButtonClicked.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.ShareButtonClicked)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-SHB:" + this.ShareButtonClicked.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.ShareFromRibbion != null && this.ShareFromRibbion.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.ShareFromRibbion)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-SHR:" + this.ShareFromRibbion.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.SettingsFromRibbion != null && this.SettingsFromRibbion.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.SettingsFromRibbion)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-STNGR:" + this.SettingsFromRibbion.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.TellYourFriends != null && this.TellYourFriends.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.TellYourFriends)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-TYF:" + this.TellYourFriends.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.UpdatesAndAlerts != null && this.UpdatesAndAlerts.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.UpdatesAndAlerts)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    analyticsConstructorMain.Append("-UPDT:" + this.UpdatesAndAlerts.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
                if (this.UrlClicked != null && this.UrlClicked.Count > 0)
                {
                    DateTime OldUTCDate = new DateTime();
                    foreach (DateTime dtObj in this.UrlClicked)
                    {
                        if (OldUTCDate.Date.ToString().Equals("1/1/0001 12:00:00 AM"))
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        else if (OldUTCDate.Date == dtObj.Date)
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("HH:mm") + ",");
                        }
                        else
                        {
                            analyticsConstructorSub.Append(dtObj.ToString("d/M/yy HH:mm") + ",");
                        }
                        OldUTCDate = dtObj;
                    }
                    // This is the final section. After it, the main buffer holds the complete
                    // text, with sections joined directly and separated only by each tag's leading
                    // hyphen.
                    analyticsConstructorMain.Append("-URLHIS:" + this.UrlClicked.Count + "(" + analyticsConstructorSub + ")");
                    analyticsConstructorSub.Length = 0;
                }
               
            }
            catch (Exception ex)
            {
            }
            // If an exception escapes one of the blocks, the sections completed before it are
            // still returned. The partly built section in the scratch buffer is dropped, because
            // it is appended to the main buffer only after its loop finishes.
            return analyticsConstructorMain.ToString();
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Sends a non-empty usage string and, only after the send call returns, clears the
        /// in-memory lists so the same occurrences are not sent twice. An empty string skips the
        /// send and leaves the lists untouched. If anything in the try throws, the error is logged
        /// and the lists keep their entries for a later attempt.
        /// </summary>
        private void SendInfo(String usageInfo)
        {
            WebHandles webHandles = null;
            try
            {
                // The length check means nothing is created or sent, and nothing is cleared, when
                // no list had entries.
                if (usageInfo.Length > 0)
                {
                    webHandles = new WebHandles();
                    Error.WriteLog("Usage Info String Size", usageInfo.Length.ToString());
               // The first argument is Error.Version with its dots removed and the remaining
               // characters parsed as one integer, so the digits of each part are joined in order.
               // A non-digit character makes Convert.ToInt32 throw, which reaches the catch before
               // any send.
               webHandles.SendInfo(Convert.ToInt32(Error.Version.Replace(".", "")), usageInfo);
                   Error.WriteLog("Customer Info Send Successfully", String.Empty);
                    // Clearing happens after the success log and only on this path, so a send that
                    // throws leaves every recorded timestamp in place.
                    this.Clear();
                }
            }
            catch (Exception ex)
            {
                Error.WriteLog("AS",ex.ToString());
            }
            finally
            {
                // The WebHandles instance is disposed whether or not the send succeeded. It is
                // null when the string was empty, because no instance was created.
                if (webHandles != null)
                {
                    webHandles.Dispose();
                }
            }
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Persists the current state by calling Save, so a using block around a loaded instance
        /// writes it back on exit. It releases nothing else, and each call writes the file again.
        /// </summary>
        public void Dispose()
        {
            this.Save();
        }
        #endregion
    }
}
