/*
 * Holds the application's session state in static fields and fills it from an ini file in the
 * 32-bit system folder. reload reads the System section. It builds the SQLConnector only when the
 * required keys are all present, and then loads the SYS and TSK parameter tables through it. Open
 * opens that connection, and GetDBURL and GetCommonURL turn the state into query-string fragments
 * for service calls. OpenGenesisSettings shows the settings dialog and calls reload until the
 * settings are complete or the user leaves, and Login stores the signed-in user that GetCommonURL
 * reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MeldaZa.Controls;
using MeldaZa.Enums;
using MeldaZa.Models;
using MeldaZa.Views;

namespace MeldaZa.Controls
{
    public class GlobalSession 
    {
        /// <summary>
        /// Path of the settings file that reload reads on every call; SystemX86 resolves to the
        /// 32-bit system folder, so the file lives outside the program's own folder.
        /// </summary>
        internal static readonly string config_file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "torbetec_service.ini");
        public static String ClientID = "";
        public static String DEVICEID = "";
        public static String CO = "";
        public static String BRANCH = "";
        public static bool GSMSYSTEM = false;
        public static String ServiceHost = "";
        public static String ServiceVersion = "V1";
        public static String AppID = "APPCRM";

        /// <summary>
        /// Connection details that GetDBURL sends to the service, read from the DBHOST2 group of
        /// keys; GetDBURL fills any left empty from DBSQL.
        /// </summary>
        public static String serv_connection_host = "";
        public static String serv_connection_port = "";
        public static String serv_connection_user = "";
        public static String serv_connection_pwd = "";

        public static IniParser ini = null;
        public static SQLConnector DBSQL = null;

        /// <summary>
        /// Parameter tables keyed by int, replaced by reload; a load that throws leaves the table
        /// it was assigning with its old contents.
        /// </summary>
        public static Dictionary<int, String> SYSPARAM = new Dictionary<int, string>();
        public static Dictionary<int, String> TSKPARAM = new Dictionary<int, string>();

        /// <summary>
        /// Signed-in user set by Login; while it is null, GetCommonURL sends an empty user code.
        /// </summary>
        public static genSYSUSER USER = null;

        private GlobalSession() { reload(); }

        /// <summary>
        /// Rereads every setting on each call. Returns true only when CLIENTID, SERVICEHOST,
        /// BRANCH, CO, DBHOST, DBPORT and DBNAME are all non-empty; DBUSER and DBPWD may be empty.
        /// On false DBSQL is cleared, so Open returns false and GetDBURL sends empty values.
        /// </summary>
        public static bool reload()
        {
            ini = new IniParser(config_file);
            CO = ini.GetSetting("System", "CO");
            BRANCH = ini.GetSetting("System", "BRANCH");
            ClientID = ini.GetSetting("System", "CLIENTID");
            ServiceHost = ini.GetSetting("System", "SERVICEHOST");
            // Only the exact value Y turns the flag on; y or Yes leave it false.
            GSMSYSTEM = ini.GetSetting("System", "GSMSYSTEM").Equals("Y");
            String DB_CONNECTION_HOST = ini.GetSetting("System", "DBHOST");
            String DB_CONNECTION_PORT = ini.GetSetting("System", "DBPORT");
            String DB_CONNECTION_USER = ini.GetSetting("System", "DBUSER");
            String DB_CONNECTION_PWD = ini.GetSetting("System", "DBPWD");
            String DB_CONNECTION_DB = ini.GetSetting("System", "DBNAME");

            serv_connection_host = ini.GetSetting("System", "DBHOST2");
            serv_connection_port = ini.GetSetting("System", "DBPORT2");
            serv_connection_user = ini.GetSetting("System", "DBUSER2");
            serv_connection_pwd = ini.GetSetting("System", "DBPWD2");

            if (!String.IsNullOrEmpty(ClientID) 
                && !String.IsNullOrEmpty(ServiceHost)
                && !String.IsNullOrEmpty(BRANCH)
                && !String.IsNullOrEmpty(CO)
                && !String.IsNullOrEmpty(DB_CONNECTION_HOST) 
                && !String.IsNullOrEmpty(DB_CONNECTION_PORT) 
                && !String.IsNullOrEmpty(DB_CONNECTION_DB))
            {
                DBSQL = new SQLConnector(DB_CONNECTION_HOST, DB_CONNECTION_PORT, DB_CONNECTION_USER, DB_CONNECTION_PWD, DB_CONNECTION_DB);
                // A failure here is only printed and the method still returns true. If the TSK
                // load fails after the SYS load succeeds, SYSPARAM holds new values and TSKPARAM
                // old ones.
                try
                {
                    SYSPARAM = DBUTILITY.GetParameters("SYS");
                    TSKPARAM = DBUTILITY.GetParameters("TSK");
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }

                return true;
            }

            DBSQL = null;

            return false;
        }

        /// <summary>
        /// Builds a fragment that starts with &amp; so it can be appended to a URL that already has
        /// parameters. Example: host db1, port 3306, database crm, user app, password p+1 gives
        /// &amp;db_host=db1&amp;db_port=3306&amp;db_name=crm&amp;db_user=app&amp;db_pwd=p%2B1. The
        /// database name always comes from DBSQL.
        /// </summary>
        public static String GetDBURL()
        {
            String result = "";
            
            if (DBSQL != null)
            {
                // Only empty values are filled, and the copies stay in the static fields, so later
                // calls reuse them until reload rereads the ini file.
                if (string.IsNullOrEmpty(serv_connection_host)) serv_connection_host = DBSQL.connection_host;
                if (string.IsNullOrEmpty(serv_connection_port)) serv_connection_port = DBSQL.connection_port;
                if (string.IsNullOrEmpty(serv_connection_user)) serv_connection_user = DBSQL.connection_user;
                if (string.IsNullOrEmpty(serv_connection_pwd)) serv_connection_pwd = DBSQL.connection_pwd;

                // Each value is escaped, so a character such as & or + in it reaches the service
                // as it is.
                result = "&db_host=" + Uri.EscapeDataString(serv_connection_host) +
                        "&db_port=" + Uri.EscapeDataString(serv_connection_port) +
                        "&db_name=" + Uri.EscapeDataString(DBSQL.connection_db) +
                        "&db_user=" + Uri.EscapeDataString(serv_connection_user) +
                        "&db_pwd=" + Uri.EscapeDataString(serv_connection_pwd);
            }
            else
            {
                result = "&db_host=&db_port=&db_name=&db_user=&db_pwd=";
            }
            
            return result;
        }

        public static String GetCommonURL()
        {
            return "&user=" + (USER != null ? USER.USERCODE : "");
        }


        /// <summary>
        /// Shows the settings dialog modally. OK rereads the settings and, while they stay
        /// incomplete, opens the dialog again by recursion. Abort always exits the application, and
        /// any other result exits only when closeafter is true. Returns true only after a
        /// successful reload.
        /// </summary>
        public static bool OpenGenesisSettings(IWin32Window parent, bool closeafter = true)
        {
            var genesissetting = new frmGenesisSettings();
            var result = genesissetting.ShowDialog(parent);
            if (result == DialogResult.OK)
            {
                if (!reload())
                {
                    return OpenGenesisSettings(parent, closeafter);
                }
                else
                {
                    return true;
                }
            }
            else if (result == DialogResult.Abort)
            {
                Application.Exit();
                return false;
            }
            else
            {
                if (closeafter) Application.Exit();
                return false;
            }
        }


        /// <summary>
        /// Short-circuits, so DBSQL.Open runs only once reload has created both the ini reader and
        /// the connector.
        /// </summary>
        public static bool Open()
        {
            return (ini != null && DBSQL != null && DBSQL.Open());
        }


        /// <summary>
        /// Shows a new sign-in form modally. USER is replaced only on OK; a cancel leaves any
        /// earlier user in place.
        /// </summary>
        public static LoginStatus Login(IWin32Window parent, String MOD, int allow_permision)
        {
            var sb = new StringBuilder();
            sb.AppendLine("MODULE:  " + MOD);
            sb.AppendLine("Access Number:  " + allow_permision.ToString());
            LoginStatus result;

            // The loop stops right after Close, because closing a form removes it from
            // Application.OpenForms and going on with the enumeration would throw.
            foreach (Form aFrm in Application.OpenForms)
            {
                if (aFrm.GetType() == typeof(frmSignIn))
                {
                    aFrm.Close();
                    break;
                }
            }
            var frm = new frmSignIn();
            if (frm.ShowDialog(parent) == DialogResult.OK)
            {
                USER = frm.USER;
                result = LoginStatus.Success;
            }
            else
            {
                result = LoginStatus.Cancel;
            }
            return result;
        }
    }


}
