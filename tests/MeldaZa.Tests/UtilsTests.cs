/*
 * Unit tests for the Utils helpers, SQLGenerator, SpecialObj, and the image and network helpers;
 * none of them opens a database. Checks that depend on culture switch the thread culture inside
 * try/finally, so the change cannot leak into later tests. The image tests serve PNG and PPM bytes
 * from a LoopbackHttp server on a local port.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MeldaZa.Controls;
using MeldaZa.Models;
using Xunit;

namespace MeldaZa.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void genSysAudit_writes_one_insert_with_quoted_values_and_the_session_user()
        {
            // genSysAudit ends the statement with the session user code and device id, so both are
            // set first.
            GlobalSession.USER = new genSYSUSER { USERCODE = "U7" };
            GlobalSession.DEVICEID = "PC1";
            string sql = SQLGenerator.genSysAudit(new genSysAudit { CO = "C1", BRANCH = "B1", MODCODE = "STK", DESCRIPTION1 = "O'Brien", OLDVALUE = 1.5f, NEWVALUE = 2f });
            Assert.StartsWith(" INSERT INTO [SYSAudit]( [CO], [Branch]", sql);
            // The apostrophe in O'Brien is doubled, the floats print as 1.5 and 2, and the date
            // part is today's date as yyyy/MM/dd.
            Assert.Contains("VALUES ('C1', 'B1','STK', '', '', '', '', 'O''Brien', '', '', '', '','1.5','2', '" + DateTime.Now.ToString("yyyy/MM/dd") + "', ", sql);
            Assert.EndsWith(", 'U7', 'PC1'); ", sql);
        }

        [Fact]
        public void SQLformat_quotes_every_kind_of_value()
        {
            Assert.Equal("'O''Brien'", Utils.SQLformat("O'Brien"));
            Assert.Equal("''", Utils.SQLformat((string)null));
            Assert.Equal("'42'", Utils.SQLformat((int?)42));
            // Null numbers, booleans and dates become '0', while a null string becomes ''.
            Assert.Equal("'0'", Utils.SQLformat((int?)null));
            Assert.Equal("'7'", Utils.SQLformat((long?)7));
            Assert.Equal("'1'", Utils.SQLformat((bool?)true));
            Assert.Equal("'0'", Utils.SQLformat((bool?)null));
            Assert.Equal("'0'", Utils.SQLformat((DateTime?)null));
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // German culture would write 12,5. The expected '12.5' shows that numbers and dates
            // are formatted the same whatever the thread culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("'12.5'", Utils.SQLformat((decimal?)12.5m));
                Assert.Equal("'12.5'", Utils.SQLformat((float?)12.5f));
                Assert.Equal("'2024-06-04T10:15:00.000'", Utils.SQLformat((DateTime?)new DateTime(2024, 6, 4, 10, 15, 0)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void SQLformatLike_places_the_wildcards_where_the_asterisks_are()
        {
            // With no asterisk, the value gets % at both ends. An asterisk at one end marks where
            // % goes, so *abc gives %abc. An empty value becomes an equality test.
            Assert.Equal(" LIKE '%abc%'", Utils.SQLformatLike("abc"));
            Assert.Equal(" LIKE '%abc'", Utils.SQLformatLike("*abc"));
            Assert.Equal(" LIKE 'a''bc%'", Utils.SQLformatLike("a'bc*"));
            Assert.Equal(" LIKE '%abc%'", Utils.SQLformatLike("*abc*"));
            Assert.Equal(" = ''", Utils.SQLformatLike(""));
            Assert.Equal(" LIKE 'abc%'", Utils.SQLformatLike_Start("abc"));
            Assert.Equal(" LIKE '%abc'", Utils.SQLformatLike_End("abc"));
            Assert.Equal(" = ''", Utils.SQLformatLike_End(null));
            Assert.Equal(" LIKE '%abc'", Utils.SQLformatLikeForce("*abc"));
            // _Full adds no wildcards and keeps LIKE even for an empty value.
            Assert.Equal(" LIKE 'abc'", Utils.SQLformatLike_Full("abc"));
            Assert.Equal(" LIKE ''", Utils.SQLformatLike_Full(""));
            // StripCode keeps the text before " - " and gives empty when there is no separator.
            // StripEndCode keeps the text after the last separator.
            Assert.Equal("A01", Utils.StripCode("A01 - Widget"));
            Assert.Equal("", Utils.StripCode("A01"));
            Assert.Equal("Widget", Utils.StripEndCode("A01 - Big - Widget"));
        }

        [Fact]
        public void Conversions_fall_back_instead_of_throwing()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal(0L, Utils.Object2Long(null));
                Assert.Equal(0L, Utils.Object2Long(DBNull.Value));
                Assert.Equal(2222, "2222".Object2Int());
                // A number followed by other text is not parsed and gives 0.
                Assert.Equal(0, "22 kg".Object2Int());
                // A value in brackets is not read as negative; the result is 0.
                Assert.Equal(0m, Utils.Object2Decimal((object)"(3.50)"));
                // The comma is read as the decimal separator here, giving 1.5.
                Assert.Equal(1.5m, Utils.Object2Decimal("1,5"));
                Assert.Equal("1.5", Utils.Decimal2String(1.5m));
                // 2.375 rounds to one decimal place, 2.4, and comes back as a double.
                Assert.Equal(2.4, Utils.RoundDecimal(2.375m));
                Assert.False(Utils.Object2Bool("yes"));
                Assert.Equal(DateTime.MinValue, Utils.Object2DateTime("never"));
                Assert.Equal("", new Dictionary<int, string>().Dictionary_Value(3));
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // A second add for the same key replaces the value instead of throwing.
                dic.Dictionary_Add("K", "1");
                dic.Dictionary_Add("K", "2");
                Assert.Equal("2", dic.Dictionary_Value("K"));
                Assert.Equal("", Utils.DBString((System.Data.SqlClient.SqlDataReader)null, "A"));
                Assert.Null(Utils.DBByteArray(null, "A"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }

        [Fact]
        public void Padding_helpers_pad_wrap_and_centre()
        {
            // FullSizeString pads on the left to the width. Longer text is cut into lines of that
            // width with the last line padded, so abcdefgh at width 5 gives abcde, a newline, then
            // two spaces and fgh.
            Assert.Equal("  abc", Utils.FullSizeString("abc", " ", 5));
            Assert.Equal("abcde\n  fgh", Utils.FullSizeString("abcdefgh", " ", 5));
            Assert.Equal("abc  ", Utils.FullSizeString_END("abc", " ", 5));
            Assert.Equal("abcde\nfgh  ", Utils.FullSizeString_END("abcdefgh", " ", 5));
            // abc centred in width 10 gets three pad characters on each side.
            Assert.Equal("   abc   ", Utils.FullSizeString_CENTER("abc", " ", 10));
            Assert.Equal("..abc", Utils.LineSizeString("abc", ".", 5));
            Assert.Equal("abc..", Utils.LineSizeString_END("abc", ".", 5));
            Assert.Equal(10, Utils.LineString_CENTER("abcd", "-", 10).Length);
            Assert.Equal("***", Utils.CharReplicate("*", 3));
            // Letter and number-pad keys map to their character; function keys map to an empty
            // string.
            Assert.Equal("A", Utils.InputValue(Keys.A));
            Assert.Equal("7", Utils.InputValue(Keys.NumPad7));
            Assert.Equal("", Utils.InputValue(Keys.F1));
            // The signature is the same for the same data and key, and changes when the key
            // changes.
            Assert.Equal(Utils.GetSignature("data", "secret"), Utils.GetSignature("data", "secret"));
            Assert.NotEqual(Utils.GetSignature("data", "secret"), Utils.GetSignature("data", "other"));
        }

        [Fact]
        public void WriteLog_appends_to_the_day_file()
        {
            Utils.WriteLog("first", "UtilsTests.cs");
            Utils.WriteLog("second", "UtilsTests.cs");
            // The log goes to a fixed Windows folder with one file per day, named by date. Each
            // line carries the source name in brackets before the message.
            string text = File.ReadAllText(@"C:\TorbeTec-Logs\Log-" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt");
            Assert.Contains("(UtilsTests.cs) -> first", text);
            Assert.Contains("(UtilsTests.cs) -> second", text);
        }

        [Fact]
        public void SpecialObj_shows_text_with_value_and_compares_by_the_first_two_values()
        {
            // ToString shows Text followed by the value in brackets, or only the text when the two
            // are equal.
            Assert.Equal("Apples[A1]", new SpecialObj("A1") { Text = "Apples" }.ToString());
            Assert.Equal("A1", new SpecialObj("A1") { Text = "A1" }.ToString());
            // Equality and hashing use only the first two values, so Value3 is ignored, including
            // inside a HashSet.
            Assert.Equal(new SpecialObj("A1", "B"), new SpecialObj("A1", "B") { Value3 = "x" });
            Assert.True(new HashSet<SpecialObj> { new SpecialObj("A1", "B") { Value3 = "x" } }.Contains(new SpecialObj("A1", "B") { Value3 = "y" }));
            Assert.NotEqual(new SpecialObj("A1", "B"), new SpecialObj("A1", "C"));
            SysDeviceTriggers trigger = new SysDeviceTriggers { RECID = 3, TITLE = "T" };
            // Clone gives an independent copy, so changing the copy's TITLE leaves the original
            // unchanged.
            SysDeviceTriggers copy = (SysDeviceTriggers)trigger.Clone();
            copy.TITLE = "U";
            Assert.Equal(3, copy.RECID);
            Assert.Equal("T", trigger.TITLE);
        }

        [Fact]
        public void Images_round_trip_through_bytes_and_load_from_resources()
        {
            using (Bitmap bitmap = new Bitmap(4, 3))
            {
                // A 4x3 bitmap goes to bytes and back with its size kept.
                byte[] png = Utils.ImageToByte(bitmap);
                Image back = Utils.ByteArrayToImage(png);
                Assert.Equal(new Size(4, 3), back.Size);
                Assert.NotEmpty(Utils.converterImage(back));
            }
            Assert.NotNull(MeldaZa.Properties.Resources.logo_red);
            Assert.NotNull(MeldaZa.Properties.Resources.MsgRead_32);
            Assert.Contains("All Files (*.*)|*.*", Utils.GetImageFilters());
        }

        [Fact]
        public void Images_come_from_a_url_through_Magick_or_the_raw_reader()
        {
            // A PPM image: Magick.NET reads it, System.Drawing alone cannot.
            byte[] ppm = System.Text.Encoding.ASCII.GetBytes("P3\n2 1\n255\n255 0 0 0 0 255\n");
            byte[] png;
            using (Bitmap bitmap = new Bitmap(5, 2))
                png = Utils.ImageToByte(bitmap);
            // The server answers URLs ending in .ppm with the PPM bytes and anything else with the
            // PNG bytes.
            using (LoopbackHttp server = new LoopbackHttp((request, body) => request.RawUrl.EndsWith(".ppm") ? ppm : png))
            {
                // The async helper decodes the PPM as 2 by 1 pixels with a red first pixel.
                Image fromMagick = ImageHelper.GetImageFromUrlAsync(server.Url + "a.ppm").Result;
                Assert.Equal(new Size(2, 1), fromMagick.Size);
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), ((Bitmap)fromMagick).GetPixel(0, 0).ToArgb());
                // The raw reader cannot decode PPM, so it gives null.
                Assert.Null(ImageHelper.GetImageFromUrl_Raw(server.Url + "a.ppm"));
                Assert.Equal(new Size(5, 2), Utils.ImageFromURL(server.Url + "b.png").Size);
                using (Stream stream = Utils.GetStreamFromUrl(server.Url + "b.png"))
                    Assert.Equal(png.Length, stream.Length);
            }
            // An empty URL and a port with no listener both give null rather than throwing.
            Assert.Null(Utils.GetStreamFromUrl(""));
            Assert.Null(Utils.ImageFromURL("http://127.0.0.1:9/none.png"));
        }

        [Fact]
        public void Network_helpers_answer_for_this_machine()
        {
            Assert.NotEmpty(Utils.GetLocalIPAddress());
            // A name under .invalid never resolves, so PingHost gives false.
            Assert.False(Utils.PingHost("no-such-host.invalid", 500));
        }
    }
}
