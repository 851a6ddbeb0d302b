/*
 * Pins down the results of a static utility class: time rounding, start of week, lenient number,
 * date, bool and byte conversions, dictionary lookups, string helpers, database row readers and
 * the daily log file. Number parsing runs under the invariant UI culture, which is restored
 * afterwards, so expected results do not depend on the machine. The database test needs a SQL
 * Server instance listening locally, and the log test reads back a file from a fixed log folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using TordaNex.Controls;
using Xunit;

namespace TordaNex.Tests
{
    public class UI_UtilsTests
    {
        /// <summary>
        /// Fifteen-minute step shared by the rounding assertions.
        /// </summary>
        private static readonly TimeSpan Quarter = TimeSpan.FromMinutes(15);

        [Fact]
        public void Rounding_times_to_a_quarter_hour()
        {
            // 10:07:30 rounds up to 10:15, a time already on a quarter such as 10:15 stays
            // unchanged, and 10:14 rounds down to 10:00.
            DateTime at = new DateTime(2024, 5, 1, 10, 7, 30);
            Assert.Equal(new DateTime(2024, 5, 1, 10, 15, 0), at.RoundUp(Quarter));
            Assert.Equal(new DateTime(2024, 5, 1, 10, 15, 0), new DateTime(2024, 5, 1, 10, 15, 0).RoundUp(Quarter));
            Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0), new DateTime(2024, 5, 1, 10, 14, 0).RoundDown(Quarter));
            // An exact half rounds down, anything past it rounds up.
            Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0), at.RoundToNearest(Quarter));
            Assert.Equal(new DateTime(2024, 5, 1, 10, 15, 0), new DateTime(2024, 5, 1, 10, 8, 0).RoundToNearest(Quarter));
        }

        [Fact]
        public void StartOfWeek_goes_back_to_midnight_of_the_day_asked_for()
        {
            // From a Wednesday afternoon, asking for Monday goes back two days and asking for
            // Wednesday keeps the day. Both results drop the time of day.
            DateTime wednesday = new DateTime(2024, 5, 1, 13, 45, 0);
            Assert.Equal(new DateTime(2024, 4, 29), wednesday.StartOfWeek(DayOfWeek.Monday));
            Assert.Equal(new DateTime(2024, 5, 1), wednesday.StartOfWeek(DayOfWeek.Wednesday));
        }

        [Fact]
        public void Number_conversions_fall_back_instead_of_throwing()
        {
            // Saved here and restored in finally so the culture change does not leak into other
            // tests.
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            try
            {
                // Expected results: null gives -1, a number before a unit is kept, and a grouped
                // number such as 1,234 gives 0.
                Assert.Equal(-1L, UI_Utils.Object2Long(null));
                Assert.Equal(12L, UI_Utils.Object2Long("12 kg"));
                Assert.Equal(0L, UI_Utils.Object2Long("1,234"));
                // A bracketed negative and DBNull give 0. A comma is read as the decimal
                // separator, and a currency sign and a digit-group space are dropped.
                Assert.Equal(0m, UI_Utils.Object2Decimal((object)"(12.50)"));
                Assert.Equal(0m, UI_Utils.Object2Decimal((object)DBNull.Value));
                Assert.Equal(1.5m, UI_Utils.Object2Decimal((object)"1,5"));
                Assert.Equal(-1234.5m, UI_Utils.Object2Decimal("$-1 234,5"));
                // Halves go to the even neighbour, so 12.5 gives 12 and 13.5 gives 14; a short
                // parsed from "12.0" gives 0.
                Assert.Equal(12, UI_Utils.Object2Int("12.5"));
                Assert.Equal(14, UI_Utils.Object2Int("13.5"));
                Assert.Equal(0, UI_Utils.Object2short("12.0"));
                // Y reads as false and TRUE as true.
                Assert.False(UI_Utils.Object2Bool("Y"));
                Assert.True(UI_Utils.Object2Bool("TRUE"));
                // An unparsable date gives DateTime.MinValue. With a format given, day and month
                // are read in the order the format sets.
                Assert.Equal(DateTime.MinValue, UI_Utils.Object2DateTime("not a date"));
                Assert.Equal(new DateTime(2024, 5, 1), UI_Utils.Object2DateTime("01/05/2024", "dd/MM/yyyy"));
                Assert.Empty(UI_Utils.Object2Bytes("text"));
                Assert.Null(UI_Utils.Object2Image("text"));
                // Results are the nearest multiple of 0.05, returned as a double: 2.37 gives 2.35,
                // and the tie at 2.375 goes to 2.4.
                Assert.Equal(2.4, UI_Utils.RoundDecimal(2.375m));
                Assert.Equal(2.35, UI_Utils.RoundDecimal(2.37m));
                Assert.Equal("1.5", UI_Utils.Decimal2String(1.5m));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }

        [Fact]
        public void Dictionary_helpers_overwrite_and_default_to_empty()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // A second add for the same key replaces the value instead of throwing.
            dic.Dictionary_Add("A", "1");
            dic.Dictionary_Add("A", "2");
            Assert.Equal("2", dic.Dictionary_Value("A"));
            // Missing keys and a null dictionary give the empty string, for string and object
            // values alike.
            Assert.Equal("", dic.Dictionary_Value("B"));
            Assert.Equal("", ((Dictionary<int, string>)null).Dictionary_Value(1));
            Assert.Equal("", new Dictionary<string, object>().Dictionary_Value("X"));
        }

        [Fact]
        public void Byte_and_string_helpers_and_DB_readers_without_a_reader()
        {
            // The round trip keeps a non-ASCII character intact in both directions.
            Assert.Equal("héllo", UI_Utils.ByteArrayToString(UI_Utils.StringToByteArray("héllo")));
            Assert.Equal("Caf\u00e9", UI_Utils.Cp1252String(new byte[] { 0x20, 0x43, 0x61, 0x66, 0xE9, 0x20 }));
            Assert.Equal("===", UI_Utils.CharReplicate("=", 3));
            // A null pattern gives the empty string. The reader helpers, given no reader, give the
            // empty string or 0.
            Assert.Equal("", UI_Utils.CharReplicate(null, 3));
            Assert.Equal("", UI_Utils.DBString(null, "A"));
            Assert.Equal(0, UI_Utils.DBInt(null, "A"));
            Assert.Equal(0m, UI_Utils.DBDecimal(null, "A"));
            Assert.Equal(0L, UI_Utils.DBLong(null, "A"));
        }

        [Fact]
        public void DB_readers_map_a_row_from_the_SQL_Server_stand_in()
        {
            // The stand-in that .ci/servers.sh starts on 127.0.0.1:1433.
            using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection("Server=127.0.0.1,1433;User Id=sa;Password=pw"))
            {
                // Needs the database server running. The query returns one row of literals: text
                // flags, a decimal as text, NULL and a value past the int range.
                connection.Open();
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT 'Yes' AS [FLAG], 'false' AS [OFF], '12.5' AS [AMOUNT], NULL AS [EMPTY], 9000000000 AS [BIG]", connection);
                using (System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    // Yes reads as 1 and false as 0 when asked for an int.
                    Assert.Equal(1, UI_Utils.DBInt(reader, "FLAG"));
                    Assert.Equal(0, UI_Utils.DBInt(reader, "OFF"));
                    Assert.Equal(12.5m, UI_Utils.DBDecimal(reader, "AMOUNT"));
                    // NULL gives the empty string and 0, and the large value comes back whole as a
                    // long. An absent column gives the empty string instead of throwing.
                    Assert.Equal("", UI_Utils.DBString(reader, "EMPTY"));
                    Assert.Equal(0L, UI_Utils.DBLong(reader, "EMPTY"));
                    Assert.Equal(9000000000L, UI_Utils.DBLong(reader, "BIG"));
                    Assert.Equal("", UI_Utils.DBString(reader, "NO_SUCH_COLUMN"));
                }
            }
        }

        [Fact]
        public void WriteLog_appends_entries_to_the_day_file()
        {
            // The file name carries today's date, so both calls append to the same file, which the
            // test then reads back.
            string file = @"C:\Logs\Log-" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
            UI_Utils.WriteLog("first entry", "UI_UtilsTests.cs");
            UI_Utils.WriteLog("second entry", "UI_UtilsTests.cs");
            string text = File.ReadAllText(file);
            Assert.Contains("(UI_UtilsTests.cs) -> first entry", text);
            Assert.Contains("(UI_UtilsTests.cs) -> second entry", text);
        }
    }
}
