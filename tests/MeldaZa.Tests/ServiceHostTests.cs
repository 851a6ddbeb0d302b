/*
 * Tests trigger processing, the set-up check and the HTTP helpers end to end. Connect writes the
 * System settings and reloads GlobalSession, which is shared static state, so each test calls it
 * before anything else. Trigger rows are queued through DBUTILITY.CreateTrigger and read back with
 * GetAppDeviceTrigger, so the asserts check exactly what RunTriggers wrote to the database. The
 * HTTP test uses its own LoopbackHttp and checks both what was sent and what came back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MeldaZa.Controls;
using MeldaZa.Models;
using Xunit;

namespace MeldaZa.Tests
{
    /// <summary>
    /// Trigger runs and the set-up test against the service host stand-in (127.0.0.1:8780) and the
    /// SQL Server stand-in; HTTP helpers against a loopback listener of the test's own.
    /// </summary>
    public class ServiceHostTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own company code,
        /// such as "T" plus 8 hex digits. This keeps its trigger rows apart from other tests and
        /// from earlier runs.
        /// </summary>
        private readonly string co = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// database false leaves DBNAME empty, which the FlushAll test uses to make the service
        /// host refuse the request.
        /// </summary>
        private void Connect(string serviceHost = "http://127.0.0.1:8780", bool database = true)
        {
            Dictionary<string, string> values = new Dictionary<string, string>
            {
                { "CO", co }, { "BRANCH", "B1" }, { "CLIENTID", "CL1" }, { "SERVICEHOST", serviceHost },
                { "DBHOST", "127.0.0.1" }, { "DBPORT", "1433" }, { "DBUSER", "sa" }, { "DBPWD", "pw" }, { "DBNAME", database ? "GEN" : "" },
            };
            // Settings are written before reload so that GlobalSession reads them. USER and
            // DEVICEID are set after the reload, and DEVICEID is expected back as RES_DEVICE.
            Settings.WriteSystem(values);
            GlobalSession.reload();
            GlobalSession.USER = new genSYSUSER { USERCODE = "U1" };
            GlobalSession.DEVICEID = "PC1";
        }

        /// <summary>
        /// CreateTrigger reports success as "0" under key 0. The new row's RECID is taken as the
        /// highest one for this company, which holds because this test is the only writer under its
        /// own CO.
        /// </summary>
        private int Queue(genAppTrigger trigger)
        {
            Assert.Equal("0", DBUTILITY.CreateTrigger(trigger).Dictionary_Value(0));
            return Convert.ToInt32(GlobalSession.DBSQL.ExecuteScalar("SELECT MAX([RECID]) FROM [appDevicesTriggers] WHERE [CO]='" + co + "'"));
        }

        [Fact]
        public void RunTriggers_posts_each_push_and_writes_the_answer_back()
        {
            Connect();
            // Four cases follow: a push that should succeed, an SMS the LOCAL action type does not
            // handle, a push with no device, and a push with a 300-character title.
            int sent = Queue(new genAppTrigger { APPID = "APPCRM", DEVICE_ID = "D1", ACTION = "PUSH", ACTION_TYPE = "LOCAL", PARAM9 = "Sale", DETAILS = "Half price" });
            int other = Queue(new genAppTrigger { APPID = "APPCRM", DEVICE_ID = "D1", ACTION = "SMS", ACTION_TYPE = "LOCAL", PARAM9 = "Sale" });
            int noDevice = Queue(new genAppTrigger { APPID = "APPCRM", DEVICE_ID = "", ACTION = "PUSH", ACTION_TYPE = "LOCAL", PARAM9 = "Sale" });
            int longTitle = Queue(new genAppTrigger { APPID = "APPCRM", DEVICE_ID = "D2", ACTION = "PUSH", ACTION_TYPE = "LOCAL", PARAM9 = new string('x', 300) });

            Dictionary<int, string> result = new TriggerUtil().RunTriggers();
            // "0" here means the run as a whole finished; the individual rows still carry their
            // own failures.
            Assert.Equal("0", result.Dictionary_Value(0));

            genAppTrigger answered = DBUTILITY.GetAppDeviceTrigger(sent);
            // STATUS "9" marks a sent row, and "2" marks a failed or unsupported one.
            Assert.Equal("9", answered.STATUS);
            Assert.Equal("0", answered.RES_CODE);
            Assert.Equal("Push 'Sale' (Half price) from APPCRM sent to device D1", answered.RES_MSG);
            Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), answered.RES_DATE);
            // RES_USER is "SYSTEM", not the signed-in U1, while RES_DEVICE comes from
            // GlobalSession.DEVICEID.
            Assert.Equal("SYSTEM", answered.RES_USER);
            Assert.Equal("PC1", answered.RES_DEVICE);

            genAppTrigger unsupported = DBUTILITY.GetAppDeviceTrigger(other);
            Assert.Equal("2", unsupported.STATUS);
            Assert.Equal("Action Type Not Supported", unsupported.RES_MSG);

            genAppTrigger failed = DBUTILITY.GetAppDeviceTrigger(noDevice);
            Assert.Equal("2", failed.STATUS);
            Assert.Equal("ERR", failed.RES_CODE);
            // A failure stores "Oops, " followed by the service host's JSON answer, which carries
            // the error text.
            Assert.StartsWith("Oops, {", failed.RES_MSG);
            Assert.Contains("No device to send to", failed.RES_MSG);

            // The message built from the 300-character title is stored cut to 199 characters.
            Assert.Equal(199, DBUTILITY.GetAppDeviceTrigger(longTitle).RES_MSG.Length);

            // An answered row is not sent again, nor is its answer written over.
            GlobalSession.DBSQL.ExecuteNonQuery("UPDATE [appDevicesTriggers] SET [RES_DATE]='2000/01/01' WHERE [RECID] IN (" + sent + "," + other + ")");
            // RES_DATE was set to a marker before this run, so any rewrite of the answer would
            // replace it. Both rows must keep the marker, and the sent row must stay "9".
            new TriggerUtil().RunTriggers();
            Assert.Equal("9", DBUTILITY.GetAppDeviceTrigger(sent).STATUS);
            Assert.Equal("2000/01/01", DBUTILITY.GetAppDeviceTrigger(sent).RES_DATE);
            Assert.Equal("2000/01/01", DBUTILITY.GetAppDeviceTrigger(other).RES_DATE);
        }

        [Fact]
        public void RunTriggers_without_a_service_host_stores_the_failure()
        {
            // Nothing listens on port 9, so the request itself fails and the error has to be
            // stored on the row.
            Connect("http://127.0.0.1:9");
            int queued = Queue(new genAppTrigger { APPID = "APPCRM", DEVICE_ID = "D1", ACTION = "PUSH", ACTION_TYPE = "LOCAL", PARAM9 = "Sale" });
            new TriggerUtil().RunTriggers();
            genAppTrigger failed = DBUTILITY.GetAppDeviceTrigger(queued);
            Assert.Equal("2", failed.STATUS);
            Assert.Equal("ERR", failed.RES_CODE);
            Assert.NotEmpty(failed.RES_MSG);
        }

        [Fact]
        public void FlushAll_sends_the_set_up_test_that_the_service_host_accepts()
        {
            // FlushAll reports failures on Console.Error instead of returning them, so stderr is
            // captured. It is restored in finally so that later tests write to the real stream.
            TextWriter saved = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            try
            {
                Connect();
                Utitlity.FlushAll();
                Assert.DoesNotContain("Failed to retrieve JSON data", errors.ToString());

                // Without a database the db_ fields are empty and the service host refuses.
                Connect(database: false);
                Utitlity.FlushAll();
                // Both calls write to the same writer, so this check works only because the first
                // call left no such line.
                Assert.Contains("Failed to retrieve JSON data. Status code: BadRequest", errors.ToString());
            }
            finally
            {
                Console.SetError(saved);
            }
        }

        [Fact]
        public void HTTP_helpers_send_forms_and_json_and_read_the_answer()
        {
            // The listener answers each request with JSON that echoes its Content-Type. It also
            // records one line per request: method, path, authorization header and body.
            using (LoopbackHttp server = new LoopbackHttp((request, body) => Encoding.UTF8.GetBytes("{\"got\":\"" + request.ContentType + "\"}")))
            {
                // Form values are URL-encoded with spaces as %20, so "1 & 2" is sent as
                // 1%20%26%202.
                string form = HttpUtils.doWebRequest(server.Url + "form", "", "POST", new Dictionary<string, string> { { "a", "1 & 2" }, { "b", "x" } });
                Assert.Equal("{\"got\":\"application/x-www-form-urlencoded\"}", form);
                string json = HttpUtils.doWebRequestJson(server.Url + "json", "application/json", "POST", "Bearer T", new Dictionary<string, object> { { "n", 5 } });
                Assert.Equal("{\"got\":\"application/json\"}", json);
                string push = HttpUtils.doHttpClient_Onesignal(server.Url + "push", "KEY", new Dictionary<string, object> { { "app_id", "A" } });
                Assert.Contains("application/json", push);

                string[] requests;
                lock (server.Requests)
                    requests = server.Requests.ToArray();
                // The form request carries no authorization header, hence the two spaces between
                // path and body. The OneSignal helper sends its key under the Basic scheme.
                Assert.Equal("POST /form  a=1%20%26%202&b=x", requests[0]);
                Assert.Equal("POST /json Bearer T {\"n\":5}", requests[1]);
                Assert.Equal("POST /push Basic KEY {\"app_id\":\"A\"}", requests[2]);
            }
            // When nothing listens, both JSON helpers return an {"ERROR":...} string instead of
            // throwing.
            Assert.StartsWith("{\"ERROR\":\"", HttpUtils.doWebRequestJson("http://127.0.0.1:9/", "", "POST", "", new Dictionary<string, object>()));
            Assert.StartsWith("{\"ERROR\":\"", HttpUtils.doHttpClient_Onesignal("http://127.0.0.1:9/", "", new Dictionary<string, object>()));
        }
    }
}
