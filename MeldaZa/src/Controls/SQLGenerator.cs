/*
 * Builds, without executing, one INSERT statement that records an audit entry in SYSAudit from a
 * genSysAudit object plus the current local date and time and the user code and device id held in
 * GlobalSession.
 */
using System;
using System.Linq;
using System.Text;
using MeldaZa.Models;

namespace MeldaZa.Controls {
    public static class SQLGenerator {
        public static string genSysAudit(genSysAudit obj) {
            DateTime currentDate_ = DateTime.Now;
            // In a custom format string a slash or colon is replaced by the current culture's date
            // or time separator, so on a culture that uses dots a time like 14:05:09 is stored as
            // 14.05.09.
            string strDate_ = currentDate_.ToString("yyyy/MM/dd");
            string strTime_ = currentDate_.ToString("HH:mm:ss");

            StringBuilder SQL = new StringBuilder();
            SQL.Append(" INSERT INTO [SYSAudit]( [CO], [Branch], [ModCode], [FormCode], [Account], [StockCode], [LinkCode], [Description1], [FieldName], [FieldDesc], [OldText], [NewText], [OldValue], [NewValue], [DTODate], [DTOTime], [DTOUser], [DTOMacID])  ");
            // GlobalSession.USER is dereferenced directly here, so a user must be set before this
            // is called or a NullReferenceException follows.
            SQL.Append(" VALUES (" + Utils.SQLformat(obj.CO) + ", " + Utils.SQLformat(obj.BRANCH) + "," + Utils.SQLformat(obj.MODCODE) + ", " + Utils.SQLformat(obj.FORMCODE) + ", " + Utils.SQLformat(obj.ACCOUNT) + ", " + Utils.SQLformat(obj.STOCKCODE) + ", " + Utils.SQLformat(obj.LINKCODE) + ", " + Utils.SQLformat(obj.DESCRIPTION1) + ", " + Utils.SQLformat(obj.FIELDNAME) + ", " + Utils.SQLformat(obj.FIELDDESC) + ", " + Utils.SQLformat(obj.OLDTEXT) + ", " + Utils.SQLformat(obj.NEWTEXT) + "," + Utils.SQLformat(obj.OLDVALUE) + "," + Utils.SQLformat(obj.NEWVALUE) + ", " + Utils.SQLformat(strDate_) + ", " + Utils.SQLformat(strTime_) + ", " + Utils.SQLformat(GlobalSession.USER.USERCODE) + ", " + Utils.SQLformat(GlobalSession.DEVICEID) + "); ");
            return SQL.ToString();
        }
    }
}
