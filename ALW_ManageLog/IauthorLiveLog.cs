/*
 * Contract for logging either a text message or an exception, each tagged with a session code and
 * extra information.
 */
using System;

namespace ALW_ManageLog
{
    interface IauthorLiveLog
    {
        void WriteLog(string p_strText, string p_strSessionCode, string p_strOtherInfo);
        void WriteLog(Exception p_expObject, string p_strSessionCode, string p_strOtherInfo);
    }
}
