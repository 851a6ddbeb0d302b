/*
 * Runs MySQLConnector against a live database. The first test takes one connector through open,
 * DDL, parameterized inserts through PrepareCommand, update, scalar, reader and data adapter, then
 * close, reading the columns back with the Utils.DB* helpers. The second test checks that a
 * connector that never opened returns -1 or null from each call instead of throwing.
 */
using System.Data;
using MeldaZa.Controls;
using MySql.Data.MySqlClient;
using Xunit;

namespace MeldaZa.Tests
{
    /// <summary>
    /// Against the MariaDB server .ci/servers.sh starts: database zalvo_test, user zalvo.
    /// </summary>
    public class MySQLConnectorTests
    {
        /// <summary>
        /// Port is passed as the string "3306". The defaults give a working login, and the tests
        /// change only the password or the host to make it fail.
        /// </summary>
        private static MySQLConnector Connector(string password = "zalvo-pass", string host = "127.0.0.1")
        {
            return new MySQLConnector(host, "3306", "zalvo", password, "zalvo_test");
        }

        [Fact]
        public void Rows_go_in_with_parameters_and_come_back_through_every_call()
        {
            MySQLConnector db = Connector();
            Assert.True(db.Open());
            Assert.True(db.isOpen);
            // The table is dropped first so that a rerun on the same database starts with no rows
            // from an earlier run.
            db.ExecuteNonQuery("DROP TABLE IF EXISTS stock");
            db.ExecuteNonQuery("CREATE TABLE stock (CODE VARCHAR(10), ACTIVE VARCHAR(5), QTY INT, PRICE DECIMAL(10,2), BIG BIGINT)");
            // Two rows: BIG 9000000000 is larger than Int32 can hold, so DBLong must read it as a
            // 64-bit value.
            foreach (object[] row in new[] { new object[] { "A1", "yes", 3, 10.25m, 9000000000L }, new object[] { "B2", "N", 7, 2.50m, 1L } })
            {
                MySqlCommand insert = db.PrepareCommand("INSERT INTO stock VALUES (@code, @active, @qty, @price, @big)");
                insert.Parameters.AddWithValue("@code", row[0]);
                insert.Parameters.AddWithValue("@active", row[1]);
                insert.Parameters.AddWithValue("@qty", row[2]);
                insert.Parameters.AddWithValue("@price", row[3]);
                insert.Parameters.AddWithValue("@big", row[4]);
                Assert.Equal(1, insert.ExecuteNonQuery());
            }

            // The UPDATE touches both rows, so it returns 2. The sum is then (3+1) + (7+1) = 12.
            // Convert is needed because MySQL returns SUM over INT as DECIMAL, not long.
            Assert.Equal(2, db.ExecuteNonQuery("UPDATE stock SET QTY = QTY + 1"));
            Assert.Equal(12L, System.Convert.ToInt64(db.ExecuteScalar("SELECT SUM(QTY) FROM stock")));

            using (MySqlDataReader reader = db.ExecuteReader("SELECT * FROM stock ORDER BY CODE"))
            {
                Assert.True(reader.Read());
                Assert.Equal("A1", Utils.DBString(reader, "CODE"));
                // ACTIVE holds text, and DBInt is expected to give 1 for "yes" here and 0 for "N"
                // on the second row.
                Assert.Equal(1, Utils.DBInt(reader, "ACTIVE"));
                Assert.Equal(4, Utils.DBInt(reader, "QTY"));
                Assert.Equal(10.25m, Utils.DBDecimal(reader, "PRICE"));
                Assert.Equal(9000000000L, Utils.DBLong(reader, "BIG"));
                Assert.True(reader.Read());
                Assert.Equal(0, Utils.DBInt(reader, "ACTIVE"));
            }

            DataTable table = new DataTable();
            // Only B2 passes the filter: its QTY is 8, while A1's is 4.
            db.ExecuteDataAdapter("SELECT CODE, QTY FROM stock WHERE QTY > 5").Fill(table);
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal("B2", table.Rows[0]["CODE"]);

            Assert.True(db.Close());
            Assert.False(db.isOpen);
        }

        [Fact]
        public void A_refused_login_or_an_empty_host_gives_minus_one_and_null()
        {
            // A refused password and an empty host must fail alike. Every call after that is
            // expected to give -1 or null.
            foreach (MySQLConnector db in new[] { Connector("wrong"), Connector(host: "") })
            {
                Assert.False(db.Open());
                Assert.False(db.isOpen);
                Assert.Equal(-1, db.ExecuteNonQuery("SELECT 1"));
                Assert.Null(db.ExecuteReader("SELECT 1"));
                Assert.Null(db.ExecuteDataAdapter("SELECT 1"));
                Assert.Null(db.PrepareCommand("SELECT 1"));
            }
        }
    }
}
