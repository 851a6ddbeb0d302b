/*
 * Processes pending device triggers by reading every row of appDevicesTriggers ordered by RECID
 * and sending each pending PUSH row to the notification web service with an HTTP POST. The outcome
 * is recorded on each row object, and the results are then written back as UPDATE statements run
 * in batched transactions. All database access goes through GlobalSession.DBSQL, and the service
 * address, client, company, branch, user and device values come from other GlobalSession members.
 * The caller gets a dictionary whose key 0 holds a status code and key 1 a message.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using MeldaZa.Models;

namespace MeldaZa.Controls {
    public class TriggerUtil {
        /// <summary>
        /// Key 0 is "0" with "Done" at key 1 when no error text was gathered, or "EX" with the
        /// exception message when reading or writing fails outside the per-row handling.
        /// </summary>
        public Dictionary<int, string> RunTriggers() {
            Dictionary<int, string> dicReturn_ = new Dictionary<int, string>();
            try {
                List<genAppTrigger> lstData_ = new List<genAppTrigger>();
                string strPushPort_ = Utils.Dictionary_Value(GlobalSession.SYSPARAM, 700);
                string strPushPass_ = Utils.Dictionary_Value(GlobalSession.SYSPARAM, 702);
                string strFCMAPIKey_ = Utils.Dictionary_Value(GlobalSession.SYSPARAM, 703);

                StringBuilder sbQry_ = new StringBuilder();
                sbQry_.Append("SELECT ");
                sbQry_.Append(" [RECID],[CO], [APPID], [USER], [DEVICE_ID], [ACTION], [ACTION_TYPE], [STATUS], [DETAILS], [PARAM1], [PARAM2], [PARAM3], [PARAM4], [PARAM5], [PARAM6], [PARAM7], [PARAM8], [PARAM9], [PARAM10], [REQ_DATE], [REQ_TIME], [REQ_DEVICE], [REQ_USER], [RES_DATE], [RES_TIME], [RES_DEVICE], [RES_USER], [RES_CODE], [RES_MSG]");
                sbQry_.Append("  FROM [appDevicesTriggers] WITH(NOLOCK) ");
                sbQry_.Append("   ORDER BY [RECID] ASC;");
                // The reader is drained into lstData_ and closed before any HTTP call or UPDATE
                // runs; a null reader leaves the list empty, and the method then reports Done.
                SqlDataReader dtData_ = GlobalSession.DBSQL.ExecuteReader(sbQry_.ToString());

                if (dtData_ != null) {
                    while (dtData_.Read()) {
                        lstData_.Add(DBUTILITY.GetAPTRIGGER_FROM_DB(dtData_));
                    }
                    dtData_.Close();
                }

                //Update Result
                List<StringBuilder> lstUpdateQry_ = new List<StringBuilder>();
                StringBuilder strUpdateQry_ = new StringBuilder();
                StringBuilder strErrUpdateQry_ = new StringBuilder();

                int hitCnt_ = 0;
                foreach (genAppTrigger obj in lstData_) {
                    // Rows with a null ACTION or ACTION_TYPE, and rows already answered (STATUS
                    // other than empty or "0"), are skipped entirely and get no UPDATE.
                    if (obj != null && obj.ACTION != null && obj.ACTION_TYPE != null && (string.IsNullOrEmpty(obj.STATUS) || obj.STATUS.Equals("0"))) {
                        try {
                            // ACTION is upper-cased and trimmed before the comparison, so " push "
                            // matches; any other action is marked STATUS 2 with RES_CODE ERR.
                            if (obj.ACTION.ToUpper().Trim() == "PUSH") {
                                //check if already get response
                                if (string.IsNullOrEmpty(obj.STATUS) || obj.STATUS.Equals("0")) {
                                    Dictionary<string, string> dicParam_ = new Dictionary<string, string>();
                                    dicParam_.Add("action", "PUSH_NOTIFICATION");

                                    dicParam_.Add("ls", "Y");
                                    dicParam_.Add("client", GlobalSession.ClientID);
                                    dicParam_.Add("deviceid", string.IsNullOrEmpty(GlobalSession.DEVICEID) ? "CRM" : GlobalSession.DEVICEID);
                                    dicParam_.Add("co", GlobalSession.CO);
                                    dicParam_.Add("branch", GlobalSession.BRANCH);
                                    dicParam_.Add("usercode", GlobalSession.USER?.USERCODE);
                                    dicParam_.Add("module", "SYS");

                                    dicParam_.Add("app_name", "DORREZO_CRM");
                                    dicParam_.Add("fcm_project", obj.PARAM7);
                                    dicParam_.Add("devices[]", obj.DEVICE_ID);

                                    dicParam_.Add("title", obj.PARAM9);
                                    dicParam_.Add("body", obj.DETAILS);
                                    dicParam_.Add("noti_action", "");
                                    dicParam_.Add("txtp", "");
                                    dicParam_.Add("docno", "");

                                    dicParam_.Add("noti_param1", obj.PARAM1);
                                    dicParam_.Add("noti_param2", obj.PARAM2);
                                    dicParam_.Add("noti_param3", obj.PARAM3);
                                    dicParam_.Add("noti_param4", obj.PARAM4);
                                    dicParam_.Add("noti_param5", obj.PARAM5);

                                    // The address joins ServiceHost, a slash only when the host
                                    // lacks one, ServiceVersion, /Local-PUT/ and the row's APPID;
                                    // with host H or H/ and version V, both give H/V/Local-PUT/
                                    // followed by the APPID.
                                    string strRes_ = HttpUtils.doWebRequest((GlobalSession.ServiceHost + (GlobalSession.ServiceHost.EndsWith("/") ? "" : "/") + GlobalSession.ServiceVersion + "/Local-PUT/" + obj.APPID), "", "POST", dicParam_);

                                    if (!string.IsNullOrEmpty(strRes_)) {
                                        var jsonSerialiser_ = new System.Web.Script.Serialization.JavaScriptSerializer();
                                        // JavaScriptSerializer turns a JSON object into a
                                        // string-keyed dictionary, which the ContainsKey and
                                        // indexer calls rely on; a reply that is not a JSON object
                                        // throws and lands in the per-row catch.
                                        dynamic reqResponse_ = jsonSerialiser_.Deserialize<dynamic>(strRes_);
                                        string strPushFailErr_ = "";
                                        if (reqResponse_.ContainsKey("CODE")) {
                                            obj.STATUS = reqResponse_["CODE"].ToString();
                                        }
                                        if (reqResponse_.ContainsKey("MESSAGE")) {
                                            strPushFailErr_ = reqResponse_["MESSAGE"].ToString();
                                        }

                                        // The STATUS taken from CODE is replaced by whichever
                                        // branch runs: a non-empty MESSAGE gives STATUS 9 with
                                        // RES_CODE 0 and that message, otherwise STATUS 2, ERR and
                                        // the raw response text.
                                        if (!string.IsNullOrEmpty(strPushFailErr_)) {
                                            obj.STATUS = "9";
                                            obj.RES_CODE = "0";
                                            obj.RES_MSG = strPushFailErr_;
                                        } else {
                                            obj.STATUS = "2";
                                            obj.RES_CODE = "ERR";
                                            obj.RES_MSG = "Oops, " + strRes_;
                                        }
                                    } else {
                                        obj.STATUS = "2";
                                        obj.RES_CODE = "ERR";
                                        obj.RES_MSG = "Oops, Failed To Get API Response";
                                    }
                                }
                            } else {
                                obj.STATUS = "2";
                                obj.RES_CODE = "ERR";
                                obj.RES_MSG = "Action Type Not Supported";
                            }
                        } catch (Exception ex) {
                            obj.STATUS = "2";
                            obj.RES_CODE = "ERR";
                            obj.RES_MSG = ex.Message;
                        }

                        // Counts rows queued in the current batch; it is reset to zero whenever a
                        // batch is flushed below.
                        hitCnt_++;

                        obj.RES_DATE = DateTime.Now.ToString("yyyy/MM/dd");
                        obj.RES_TIME = DateTime.Now.ToString("HH:mm:ss");
                        obj.RES_DEVICE = GlobalSession.DEVICEID;
                        obj.RES_USER = "SYSTEM";
                        // Every branch above assigns RES_MSG, so it is non-null here; a message
                        // longer than 200 characters is cut to its first 199, so 250 becomes 199,
                        // while exactly 200 is kept.
                        if (obj.RES_MSG.Length > 200) {
                            obj.RES_MSG = obj.RES_MSG.Substring(0, 199);
                        }

                        // One UPDATE per processed row is appended, keyed by RecID; rows skipped
                        // by the filter above keep their stored values.
                        strUpdateQry_.Append("UPDATE [appDevicesTriggers] SET [RES_CODE]= " + Utils.SQLformat(obj.RES_CODE));
                        strUpdateQry_.Append(" ,[RES_MSG]= " + Utils.SQLformat(obj.RES_MSG));
                        strUpdateQry_.Append(" ,[STATUS]= " + Utils.SQLformat(obj.STATUS));
                        strUpdateQry_.Append(" ,[RES_DATE]= " + Utils.SQLformat(obj.RES_DATE));
                        strUpdateQry_.Append(" ,[RES_TIME]= " + Utils.SQLformat(obj.RES_TIME));
                        strUpdateQry_.Append(" ,[RES_DEVICE]= " + Utils.SQLformat(obj.RES_DEVICE));
                        strUpdateQry_.Append(" ,[RES_USER]= " + Utils.SQLformat(obj.RES_USER));
                        strUpdateQry_.Append("  WHERE [RecID]=" + Utils.SQLformat(obj.RECID) + "; ");

                        // A batch is closed once it holds 501 statements, since the count must
                        // exceed 500; 1,200 processed rows give batches of 501, 501 and 198.
                        if (hitCnt_ > 500) {
                            lstUpdateQry_.Add(strUpdateQry_);
                            strUpdateQry_ = new StringBuilder();
                            hitCnt_ = 0;
                        }
                    }
                }

                // Adds the last partial batch; it is empty only when the processed count is a
                // multiple of 501, so no empty transaction is sent.
                if (!string.IsNullOrEmpty(strUpdateQry_.ToString())) {
                    lstUpdateQry_.Add(strUpdateQry_);
                }

                foreach (StringBuilder sb in lstUpdateQry_) {
                    // Each batch goes out as one ExecuteNonQuery call wrapped in BEGIN and COMMIT
                    // TRANSACTION; the batches run one after another, each in its own transaction.
                    GlobalSession.DBSQL.ExecuteNonQuery(("BEGIN TRANSACTION; " + sb.ToString() + " COMMIT TRANSACTION;"));
                }

                if (string.IsNullOrEmpty(strErrUpdateQry_.ToString())) {
                    Utils.Dictionary_Add(dicReturn_, 0, "0");
                    Utils.Dictionary_Add(dicReturn_, 1, "Done");
                } else {
                    Utils.Dictionary_Add(dicReturn_, 0, "1");
                    Utils.Dictionary_Add(dicReturn_, 1, strErrUpdateQry_.ToString());
                }

            } catch(Exception ex) {
                Utils.Dictionary_Add(dicReturn_, 0, "EX");
                Utils.Dictionary_Add(dicReturn_, 1, ex.Message);
            }

            return dicReturn_;
        }
    }
}
