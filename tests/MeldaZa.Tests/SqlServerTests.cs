/*
 * Exercises the data layer against a live SQL Server database that holds the application schema.
 * Each test calls Connect first. Connect rewrites the System section of the settings file and has
 * GlobalSession.reload rebuild the shared connector, which DBUTILITY and the tests then use
 * through GlobalSession.DBSQL. Insert puts the seed rows in through that same connector. Rows are
 * keyed by a company code made for each test-class instance, so rows left by earlier runs or by
 * other tests do not match the look-ups. The tests run one at a time because they share
 * GlobalSession and the settings file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using MeldaZa.Controls;
using MeldaZa.Enums;
using MeldaZa.Models;
using MeldaZa.Views;
using Xunit;

namespace MeldaZa.Tests
{
    /// <summary>
    /// Through the SQL Server stand-in that .ci/servers.sh starts on 127.0.0.1:1433 with
    /// MeldaZa/src/schema.sql: settings written to the ini file, GlobalSession.reload building
    /// the connector, rows put in with parameters through SQLConnector.PrepareCommand.
    /// </summary>
    public class SqlServerTests
    {
        /// <summary>
        /// "C" plus the first eight hex digits of a new GUID gives a nine-character company code.
        /// xUnit builds a new instance for each test, so every test gets its own code.
        /// </summary>
        private readonly string co = "C" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // Numbers the look-ups search by, unique to this run: the stand-in's database outlives it.
        private readonly int unique = new Random().Next(100000, 999999);

        /// <summary>
        /// Writes the connection settings, then requires reload and Open to succeed, so every later
        /// call goes through a freshly built GlobalSession.DBSQL. gsm writes GSMSYSTEM as Y or N,
        /// which switches the store and progress look-ups between the GSM and POS tables. Calling
        /// it again within a test replaces the settings and rebuilds the session. Later tests do
        /// this to load new parameters or to turn GSM mode on.
        /// </summary>
        private void Connect(bool gsm = false)
        {
            Settings.WriteSystem(new Dictionary<string, string>
            {
                { "CO", co }, { "BRANCH", "B1" }, { "CLIENTID", "CL1" }, { "SERVICEHOST", "http://127.0.0.1:9" }, { "GSMSYSTEM", gsm ? "Y" : "N" },
                { "DBHOST", "127.0.0.1" }, { "DBPORT", "1433" }, { "DBUSER", "sa" }, { "DBPWD", "pw" }, { "DBNAME", "GEN" },
            });
            // reload must run after the file above is written, and Open must run after reload.
            Assert.True(GlobalSession.reload());
            Assert.True(GlobalSession.Open());
        }

        internal static void Insert(string table, params object[] pairs)
        {
            List<string> names = Enumerable.Range(0, pairs.Length / 2).Select(i => (string)pairs[2 * i]).ToList();
            SqlCommand command = GlobalSession.DBSQL.PrepareCommand("INSERT INTO [" + table + "] (" + string.Join(", ", names.Select(n => "[" + n + "]")) + ") VALUES (" + string.Join(", ", names.Select(n => "@" + n)) + ")");
            for (int i = 0; i < names.Count; i++)
                command.Parameters.AddWithValue("@" + names[i], pairs[2 * i + 1]);
            // The statement must add exactly one row, or the test fails at the point of seeding.
            Assert.Equal(1, command.ExecuteNonQuery());
        }

        [Fact]
        public void SQLConnector_runs_every_kind_of_call()
        {
            Connect();
            SQLConnector db = GlobalSession.DBSQL;
            Assert.True(db.isOpen);
            Insert("STKMaster", "CO", co, "BRANCH", "B1", "STOCKCODE", "S1", "LINKCODE", "L1", "DESCRIPTION1", "Apples");
            Insert("STKMaster", "CO", co, "BRANCH", "B1", "STOCKCODE", "S2", "LINKCODE", "L2", "DESCRIPTION1", "Pears & <Plums>");
            // The UPDATE matches both seeded rows, so it reports 2 rows affected.
            Assert.Equal(2, db.ExecuteNonQuery("UPDATE [STKMaster] SET [DESCRIPTION2]='x' WHERE [CO]='" + co + "'"));
            // A SELECT changes no rows, and ExecuteNonQuery reports -1 for it. That is the same
            // value it gives for a failing statement below.
            Assert.Equal(-1, db.ExecuteNonQuery("SELECT 1"));
            Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM [STKMaster] WITH(NOLOCK) WHERE [CO]='" + co + "'")));
            // When no row matches, ExecuteScalar gives null.
            Assert.Null(db.ExecuteScalar("SELECT [STOCKCODE] FROM [STKMaster] WHERE [CO]='none'"));
            using (SqlDataReader reader = db.ExecuteReader("SELECT [STOCKCODE], ISNULL([DESCRIPTION2], '') AS [D2] FROM [STKMaster] WHERE [CO]='" + co + "' ORDER BY [STOCKCODE]"))
            {
                Assert.True(reader.Read());
                // DBString finds the column even though the name is given in lower case.
                Assert.Equal("S1", Utils.DBString(reader, "stockcode"));
                Assert.Equal("x", Utils.DBString(reader, "D2"));
                Assert.True(reader.Read());
                // There are exactly two rows, so the third Read returns false.
                Assert.False(reader.Read());
            }
            // FOR XML RAW returns one row element per record with the columns as attributes. The
            // first Read lands on the S1 element and the next on S2. The attribute value comes
            // back unescaped even though the XML escapes & and <.
            XmlReader xml = db.ExecuteXmlReader("SELECT [STOCKCODE], [DESCRIPTION1] FROM [STKMaster] WHERE [CO]='" + co + "' ORDER BY [STOCKCODE] FOR XML RAW");
            xml.Read();
            Assert.Equal("S1", xml.GetAttribute("STOCKCODE"));
            xml.Read();
            Assert.Equal("Pears & <Plums>", xml.GetAttribute("DESCRIPTION1"));
            xml.Close();
            DataTable table = new DataTable();
            // ExecuteDataAdapter only returns an adapter for the query; the caller fills the
            // table.
            db.ExecuteDataAdapter("SELECT * FROM [STKMaster] WHERE [CO]='" + co + "'").Fill(table);
            Assert.Equal(2, table.Rows.Count);
            // A failing statement is logged and reported as -1.
            Assert.Equal(-1, db.ExecuteNonQuery("INSERT INTO [NoSuchTable] VALUES (1)"));
            // Close reports success and leaves isOpen false.
            Assert.True(db.Close());
            Assert.False(db.isOpen);
        }

        [Fact]
        public void SQLConnector_gives_minus_one_and_null_when_nothing_listens()
        {
            // Built directly rather than through GlobalSession, and pointed at a port the test
            // expects to have no listener, so Open fails.
            SQLConnector db = new SQLConnector("127.0.0.1", "9", "sa", "pw", "GEN");
            Assert.False(db.Open());
            // After a failed Open, ExecuteNonQuery gives -1.
            Assert.Equal(-1, db.ExecuteNonQuery("SELECT 1"));
            // ExecuteScalar gives -1 here but null when a query finds no row, so callers must tell
            // the two cases apart.
            Assert.Equal(-1, db.ExecuteScalar("SELECT 1"));
            // The reader, XML reader, adapter and prepared command all come back null when there
            // is no connection.
            Assert.Null(db.ExecuteReader("SELECT 1"));
            Assert.Null(db.ExecuteXmlReader("SELECT 1"));
            Assert.Null(db.ExecuteDataAdapter("SELECT 1"));
            Assert.Null(db.PrepareCommand("SELECT 1"));
            // An empty host also makes Open fail.
            Assert.False(new SQLConnector("", "1433", "sa", "pw", "GEN").Open());
        }

        [Fact]
        public void Each_look_up_finds_its_row_or_gives_null()
        {
            Connect();
            Insert("STKPROPERTY", "CO", co, "PROPNO", 2, "PROPCODE", "RED", "PROPDESCRIPTION", "Red");
            Insert("STKMaster", "CO", co, "BRANCH", "B1", "STOCKCODE", "S1", "LINKCODE", "L1", "DESCRIPTION1", "Apples");
            Insert("STKDEPT", "CO", co, "DEPTCODE", "FR", "DESCRIPTION", "Fruit", "DEFGP", 12.5m);
            Insert("APPPROMOTIONS", "APPID", co, "PROMOTIONTYPE", "P", "PROMOTION", "PR1");
            // Banners, news and competitions are looked up by CODE, so the per-test company code
            // goes into that column.
            Insert("APPBANNERS", "APPID", "A", "CODE", co, "DESCRIPTION", "Banner");
            // The widget list and the competition entry are searched by number, so they take the
            // per-run random number instead of co.
            Insert("APPWIDGETLIST", "DESCRIPTION", co, "LINE", unique, "PAGE", "HOME");
            Insert("appNews", "CODE", co, "TITLE", "News");
            Insert("POSVIPCompetition", "CODE", co, "TITLE", "Win", "ENTRY_POINTS", 5);
            Insert("POSVIPCompetitionEntry", "COMPETITION_CODE", co, "ENTRYNO", unique, "VIPNO", 9, "POINTS", 3);
            Insert("POSVIPRewardHdr", "CO", co, "BRANCH", "B1", "VIPREWARDCODE", "RW", "DESCRIPTION", "Reward");
            Insert("STKVarPromHdr", "CO", co, "BRANCH", "B1", "VARPROMNO", "VP", "DESCRIPTION", "Var");
            Insert("STKCprHdr", "CO", co, "BRANCH", "B1", "CPRNO", "CP", "DESCRIPTION", "Rule");
            Insert("appDevices", "CO", co, "APPID", "APPCRM", "DEVICE_ID", "D1", "DEVICE_NAME", "Phone");

            // Each pair of assertions finds the seeded row and then changes one part of the key to
            // get null.
            Assert.Equal("Red", DBUTILITY.GetSTKPROPERTY(co, 2, "RED").PROPDESCRIPTION);
            Assert.Null(DBUTILITY.GetSTKPROPERTY(co, 3, "RED"));
            Assert.Equal("Apples", DBUTILITY.GetSTKMASTER(co, "B1", "S1", "L1").DESCRIPTION1);
            Assert.Null(DBUTILITY.GetSTKMASTER(co, "B1", "S1", "L9"));
            Assert.Equal(12.5m, DBUTILITY.GetSTKDEPT(co, "FR").DEFGP);
            Assert.Null(DBUTILITY.GetSTKDEPT(co, "VEG"));
            Assert.Equal("PR1", DBUTILITY.GetappPROMOTION(co, "P", "PR1").PROMOTION);
            Assert.Null(DBUTILITY.GetappPROMOTION(co, "Q", "PR1"));
            Assert.Equal("Banner", DBUTILITY.GetAppBanner(co).DESCRIPTION);
            Assert.Null(DBUTILITY.GetAppBanner(co + "X"));
            // GetAppWidget_ByLine finds the row by LINE. Its RECID, assigned by the database, then
            // feeds GetAppWidget.
            AppWidget byLine = DBUTILITY.GetAppWidget_ByLine(unique);
            Assert.Equal("HOME", byLine.PAGE);
            Assert.Equal(co, DBUTILITY.GetAppWidget(byLine.RECID).DESCRIPTION);
            Assert.Null(DBUTILITY.GetAppWidget(-5));
            Assert.Equal("News", DBUTILITY.GetNews(co).TITLE);
            Assert.Null(DBUTILITY.GetNews(co + "X"));
            Assert.Equal(5, DBUTILITY.GetVIPCompetition(co).ENTRY_POINTS);
            // The entry number is passed as a string.
            Assert.Equal(9, DBUTILITY.GetVIPCompetitionEntry(unique.ToString()).VIPNO);
            Assert.Null(DBUTILITY.GetVIPCompetitionEntry((unique + 1).ToString()));
            Assert.Equal("Reward", DBUTILITY.GetVIPREWARDHDR(co, "B1", "RW").DESCRIPTION);
            Assert.Null(DBUTILITY.GetVIPREWARDHDR(co, "B2", "RW"));
            Assert.Equal("Var", DBUTILITY.GetSTKVARPROMHDR(co, "B1", "VP").DESCRIPTION);
            Assert.Equal("Rule", DBUTILITY.GetSTKCPRHDR(co, "B1", "CP").DESCRIPTION);
            Assert.Null(DBUTILITY.GetSTKCPRHDR(co, "B1", "XX"));
            Assert.Equal("Phone", DBUTILITY.GetAppDevice(co, "APPCRM", "D1").DEVICE_NAME);
            Assert.Null(DBUTILITY.GetAppDevice(co, "APPCRM", "D2"));
        }

        [Fact]
        public void GSMSYSTEM_picks_the_GSM_or_POS_store_and_progress_tables()
        {
            Connect();
            Insert("SYSBranch", "CO", co, "BRANCH", "B1", "BRNAME", "High Street");
            Insert("POSVIPStores", "CO", co, "BRANCH", "B1", "CONAME", "POS store");
            Insert("GSMVIPStores", "CO", co, "BRANCH", "B1", "CONAME", "GSM store");
            Insert("POSVIPProgress", "CO", co, "CODE", "GOLD", "DESCRIPTION", "POS gold", "LEVEL", 3);
            Insert("GSMVIPProgress", "CO", co, "CODE", "GOLD", "DESCRIPTION", "GSM gold", "LEVEL", 4);
            Insert("POSVIPProgressSub", "CO", co, "CODE", "GOLD", "SUBCODE", "G1", "DESCRIPTION", "POS sub");
            Insert("GSMVIPProgressSub", "CO", co, "CODE", "GOLD", "SUBCODE", "G1", "DESCRIPTION", "GSM sub");

            // With GSMSYSTEM set to N, GetStore reads POSVIPStores and adds the branch name from
            // SYSBranch.
            genVIPSTORE store = DBUTILITY.GetStore(co, "B1");
            Assert.Equal("POS store", store.CONAME);
            Assert.Equal("High Street", store.BRNAME);
            Assert.Equal(3, DBUTILITY.GetVIPProgress(co, "GOLD").LEVEL);
            Assert.Equal("POS sub", DBUTILITY.GetVIPProgressSub(co, "GOLD", "G1").DESCRIPTION);
            // Neither table has a B2 row, so the result is null.
            Assert.Null(DBUTILITY.GetStore(co, "B2"));

            // Reconnecting with GSMSYSTEM set to Y switches the same calls to the GSM tables. The
            // rows inserted above stay, so only the table choice changes the answers.
            Connect(gsm: true);
            Assert.Equal("GSM store", DBUTILITY.GetStore(co, "B1").CONAME);
            Assert.Equal(4, DBUTILITY.GetVIPProgress(co, "GOLD").LEVEL);
            Assert.Equal("GSM sub", DBUTILITY.GetVIPProgressSub(co, "GOLD", "G1").DESCRIPTION);
            Assert.Null(DBUTILITY.GetVIPProgressSub(co, "GOLD", "G2"));
        }

        [Fact]
        public void Categories_are_found_at_every_depth_under_their_parent()
        {
            Connect();
            Insert("STKCategory0", "CO", co, "Category0", "K0", "DESCRIPTION", "Depth 0");
            Insert("STKCATEGORY1", "CO", co, "CATEGORY1", "K1", "FOODLINK", "K0", "DESCRIPTION", "Depth 1");
            Insert("STKCATEGORY2", "CO", co, "CATEGORY2", "K2", "CATEGORY1", "K1", "DESCRIPTION", "Depth 2");
            Insert("STKCATEGORY3", "CO", co, "CATEGORY3", "K3", "CATEGORY2", "K2", "DESCRIPTION", "Depth 3");
            Insert("STKCATEGORY4", "CO", co, "CATEGORY4", "K4", "CATEGORY3", "K3", "DESCRIPTION", "Depth 4");
            // The depth-0 table has no parent column, so any parent value matches.
            Assert.Equal("Depth 0", DBUTILITY.GetSTKCATEGORY(co, 0, "K0", "anything").DESCRIPTION);
            for (int depth = 1; depth <= 4; depth++)
            {
                // Depth n is keyed by Kn and matches only when the parent is K(n-1). For example,
                // depth 2 finds K2 only with parent K1, held in its CATEGORY1 column. Depth 1
                // keeps its parent in FOODLINK.
                genSTKCATEGORY category = DBUTILITY.GetSTKCATEGORY(co, depth, "K" + depth, "K" + (depth - 1));
                Assert.Equal("Depth " + depth, category.DESCRIPTION);
                // PARENT carries the parent code back.
                Assert.Equal("K" + (depth - 1), category.PARENT);
                Assert.Null(DBUTILITY.GetSTKCATEGORY(co, depth, "K" + depth, "other"));
            }
            // There is no depth-5 table, so the result is null.
            Assert.Null(DBUTILITY.GetSTKCATEGORY(co, 5, "K5", "K4"));
        }

        [Fact]
        public void GenerateDocNo_seeds_10000_then_counts_on()
        {
            Connect();
            // The first number for a company, branch, module and document type is 10000, and each
            // later call adds one.
            Assert.Equal("10000", DBUTILITY.GenerateDocNo(co, "B1", "STK", "INV"));
            Assert.Equal("10001", DBUTILITY.GenerateDocNo(co, "B1", "STK", "INV"));
            // A different document type keeps its own count and starts again at 10000.
            Assert.Equal("10000", DBUTILITY.GenerateDocNo(co, "B1", "STK", "GRN"));
            // The type INVOICE gives an empty string rather than a number.
            Assert.Equal("", DBUTILITY.GenerateDocNo(co, "B1", "STK", "INVOICE"));
        }

        [Fact]
        public void Parameters_load_by_module_and_range_and_reload_fills_them()
        {
            Connect();
            Insert("APPParam", "CO", co, "MOD", "SYS", "PARAMNO", 700, "PARAMVALUE", "443");
            Insert("APPParam", "CO", co, "MOD", "SYS", "PARAMNO", 703, "PARAMVALUE", "key");
            Insert("APPParam", "CO", co, "MOD", "TSK", "PARAMNO", 1, "PARAMVALUE", "task");
            // This row has no company and must not appear among any company's parameters.
            Insert("APPParam", "CO", null, "MOD", "SYS", "PARAMNO", 5, "PARAMVALUE", "no company");

            // Only this test's rows come back even though no company is passed, so the company
            // comes from the session that Connect set up.
            Dictionary<int, string> sys = DBUTILITY.GetParameters("SYS");
            Assert.Equal(new[] { 700, 703 }, sys.Keys.OrderBy(k => k).ToArray());
            // The range 600 to 701 takes 700 but not 703.
            Assert.Equal(new[] { 700 }, DBUTILITY.GetParameters("SYS", 600, 701).Keys.ToArray());
            // Nothing matches, because the only row numbered in 1 to 10 has no company.
            Assert.Empty(DBUTILITY.GetParameters("SYS", 1, 10));

            // Reconnecting runs reload again, which loads SYSPARAM and TSKPARAM from the rows just
            // inserted.
            Connect();
            Assert.Equal("key", GlobalSession.SYSPARAM.Dictionary_Value(703));
            Assert.Equal("task", GlobalSession.TSKPARAM.Dictionary_Value(1));
        }

        [Fact]
        public void A_created_trigger_reads_back_with_its_request_stamp()
        {
            Connect();
            GlobalSession.USER = new genSYSUSER { USERCODE = "U1" };
            GlobalSession.DEVICEID = "PC9";
            genAppTrigger trigger = new genAppTrigger { APPID = "APPCRM", DEVICE_ID = "D1", ACTION = "PUSH", ACTION_TYPE = "LOCAL", PARAM1 = "Title", PARAM10 = "ten" };
            // CreateTrigger reports its outcome in a dictionary. Key 0 holding "0" is what this
            // test treats as success.
            Dictionary<int, string> result = DBUTILITY.CreateTrigger(trigger);
            Assert.Equal("0", result.Dictionary_Value(0));
            // The new row has the highest RECID for this company, because co is unique to this
            // test.
            int recid = Convert.ToInt32(GlobalSession.DBSQL.ExecuteScalar("SELECT MAX([RECID]) FROM [appDevicesTriggers] WHERE [CO]='" + co + "'"));
            genAppTrigger back = DBUTILITY.GetAppDeviceTrigger(recid);
            Assert.Equal("PUSH", back.ACTION);
            Assert.Equal("ten", back.PARAM10);
            // A new trigger is stored with STATUS "0".
            Assert.Equal("0", back.STATUS);
            // CreateTrigger sets REQ_DATE on the object passed in, and the stored value must read
            // back equal to it.
            Assert.Equal(trigger.REQ_DATE, back.REQ_DATE);
            // CO was never set on the trigger, so the stored company comes from the session.
            Assert.Equal(co, back.CO);
            Assert.Null(DBUTILITY.GetAppDeviceTrigger(-1));
        }

        [Fact]
        public void Sign_in_sets_the_session_user_only_for_the_right_password()
        {
            Connect();
            // The user code reuses co so that the row is unique to this test.
            Insert("SYSUser", "USERCODE", co, "USERNAME", "Ann", "PASSWORD", "s3cret", "STATUS", "A", "DEFCO", co, "DEFBRANCH", "B1");
            GlobalSession.USER = null;
            string message = null;
            LoginStatus status = LoginStatus.Restart;
            // Login shows frmSignIn modally. The action runs inside that modal loop, driven by the
            // timer in WithDialog.
            Settings.WithDialog<frmSignIn>(() => status = GlobalSession.Login(null, "MOD", 1), dialog =>
            {
                Settings.Find(dialog, "txtUser").Text = co;
                Settings.Find(dialog, "txtPassword").Text = "wrong";
                ((Button)Settings.Find(dialog, "btnSignIn")).PerformClick();
                message = Settings.Find(dialog, "lblMessage").Text;
                // A wrong password leaves the dialog open with a message. The second click, with
                // the right password, lets Login return.
                Assert.True(dialog.Visible);
                Settings.Find(dialog, "txtPassword").Text = "s3cret";
                ((Button)Settings.Find(dialog, "btnSignIn")).PerformClick();
            });
            Assert.Equal("Wrong user code or password.", message);
            Assert.Equal(LoginStatus.Success, status);
            Assert.Equal("Ann", GlobalSession.USER.USERNAME);
            Assert.Equal(co, GlobalSession.USER.DEFCO);
        }
    }
}
