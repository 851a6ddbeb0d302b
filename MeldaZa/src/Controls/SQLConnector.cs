/*
 * Holds one SQL Server connection built from host, port, user, password and database strings, and
 * runs raw query strings on it. The constructor composes connection_string once, Open creates and
 * opens the SqlConnection from it, and isOpen reports its state. Every query helper checks isOpen
 * and calls Open when needed, so callers need not open the connection first. Apart from
 * ExecuteXmlReader, each method catches exceptions, logs them through Utils.WriteLog and returns
 * false, -1 or null instead.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;


using MeldaZa.Models;

namespace MeldaZa.Controls {
    public class SQLConnector {
        /// <summary>
        /// Reassigned by every ExecuteNonQuery, ExecuteScalar, ExecuteReader and ExecuteXmlReader
        /// call, so it only holds the latest command; PrepareCommand hands its command back instead
        /// of storing it.
        /// </summary>
        SqlCommand command;
        SqlConnection connection;

        public string connection_host = "";

        public string connection_port = "";

        public string connection_user = "";
        public string connection_pwd = "";

        public string connection_db = "";
        public string connection_string = "";

        public SQLConnector(string connection_host_, string connection_port_, string connection_user_, string connection_pwd_, string connection_db_) {
            try {
                connection_host = connection_host_;
                connection_port = connection_port_;
                connection_user = connection_user_;
                connection_pwd = connection_pwd_;
                connection_db = connection_db_;

                // With no host, connection_string stays empty and Open returns false; with a host
                // but no database, Initial Catalog is left out and the server uses the login's
                // default database.
                if (!string.IsNullOrEmpty(connection_host)) {
                    if (!string.IsNullOrEmpty(connection_db)) {
                        // Host srv with port 1433 becomes Server=srv,1433;
                        // MultipleActiveResultSets=True lets a reader from ExecuteReader stay open
                        // while other commands run on this connection.
                        connection_string = "Server=" + connection_host + "," + connection_port + ";Initial Catalog=" + connection_db + ";Integrated Security=False;User Id=" + connection_user + ";Password=" + connection_pwd + ";MultipleActiveResultSets=True";
                    } else {
                        connection_string = "Server=" + connection_host + "," + connection_port + ";Integrated Security=False;User Id=" + connection_user + ";Password=" + connection_pwd + ";MultipleActiveResultSets=True";
                    }
                }
            } catch(Exception ex) {
                Utils.WriteLog(" [DBConnector] " + ex.Message + ex.InnerException + " HOST : " + connection_host, "SQLConnector.cs");
            }
        }
        /// <summary>
        /// Returns true only when connection_string is non-empty and SqlConnection.Open succeeds;
        /// each call stores a new SqlConnection in the field rather than reopening the previous
        /// one.
        /// </summary>
        public bool Open() {
            bool opened = false;
            try {
                if (!(string.IsNullOrEmpty(connection_string))) {
                    connection = new SqlConnection(connection_string);
                    connection.Open();
                    opened = true;
                }
            } catch (Exception ex) {
                Utils.WriteLog(" [OPEN] " + ex.Message + ex.InnerException + " HOST : " + connection_host, "SQLConnector.cs");
            }
            return opened;
        }

        /// <summary>
        /// True when a connection object exists and Close did not throw; the object is kept, so
        /// isOpen then reports false and the next helper call reopens through Open.
        /// </summary>
        public bool Close() {
            bool closed = false;
            try {
                if (connection != null) {
                    connection.Close();
                    closed = true;
                }
            } catch (Exception ex) {
                Utils.WriteLog(" [DBConnector-Close] " + ex.Message + ex.InnerException + " HOST : " + connection_host + " DB : " + connection_db, "SQLConnector.cs");
            }
            return closed;
        }

        public bool isOpen {
            get {
                bool open = false;
                try {
                    if (connection != null) {
                        // Every state except Closed and Broken counts as open, including
                        // Connecting, Executing and Fetching.
                        if (connection.State != System.Data.ConnectionState.Closed && connection.State != System.Data.ConnectionState.Broken) {
                            open = true;
                        }
                    }
                } catch(Exception ex) {
                    Utils.WriteLog(" [DBConnector-isOpen] " + ex.Message + ex.InnerException + " HOST : " + connection_host + " DB : " + connection_db, "SQLConnector.cs");
                }
                return open;
            }
        }
        #region ExecuteNonQuery
        /// <summary>
        /// Returns the affected-row count, or -1 when opening or executing fails; SQL Server also
        /// reports -1 for statements without a row count, such as under SET NOCOUNT ON, so -1 alone
        /// does not prove failure.
        /// </summary>
        public int ExecuteNonQuery(string queryString) {
            int returnData_ = -1;
            try {
                if (!isOpen) {
                    if (!Open()) {
                        return -1;
                    }
                }

                if (isOpen) {
                    command = new SqlCommand(queryString, connection);
                    returnData_ = command.ExecuteNonQuery();
                }
            } catch (Exception ex) {
                Utils.WriteLog(" [ExecuteNonQuery] " + ex.Message + ex.InnerException + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "SQLConnector.cs");
            }
            return returnData_;
        }

        /// <summary>
        /// Builds a command on the open connection without running it, so the caller can add
        /// parameters first; null means the connection could not be opened or construction failed.
        /// </summary>
        public SqlCommand PrepareCommand(string queryString) {
            SqlCommand returnCommand_ = null;
            try {
                if (!isOpen) {
                    if (!Open()) {
                        return null;
                    }
                }

                if (isOpen) {
                    returnCommand_ = new SqlCommand(queryString, connection);
                }
            } catch (Exception ex) {
                Utils.WriteLog(" [PrepareCommand] " + ex.Message + ex.InnerException + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "SQLConnector.cs");
            }
            return returnCommand_;
        }

        public Object ExecuteScalar(string queryString) {
            // The failure value is a boxed -1, which cannot be told apart from a query that
            // returns -1; a query returning no rows gives null from SqlCommand.ExecuteScalar.
            Object returnData_ = -1;
            try {
                if (!isOpen) {
                    if (!Open()) {
                        return -1;
                    }
                }

                if (isOpen) {
                    command = new SqlCommand(queryString, connection);
                    returnData_ = command.ExecuteScalar();
                }
            } catch (Exception ex) {
                Utils.WriteLog(" [ExecuteScalar] " + ex.Message + ex.InnerException + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "SQLConnector.cs");
            }
            return returnData_;
        }

        /// <summary>
        /// The caller must close the returned reader; null means the connection could not be opened
        /// or the query failed.
        /// </summary>
        public SqlDataReader ExecuteReader(string queryString) {
            SqlDataReader returnReader_ = null;
            try {
                if (!isOpen) {
                    if (!Open()) {
                        return null;
                    }
                }

                if (isOpen) {
                    command = new SqlCommand(queryString, connection);
                    if (command != null) {
                        returnReader_ = command.ExecuteReader();
                    }
                }
            } catch (Exception ex) {
                Utils.WriteLog(" [ExecuteReader] " + ex.Message + ex.InnerException + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "SQLConnector.cs");
            }
            return returnReader_;
        }

        /// <summary>
        /// A failed Open still yields null because Open catches its own errors, but errors from
        /// running the query reach the caller as exceptions; the query must produce XML, such as
        /// with FOR XML.
        /// </summary>
        public XmlReader ExecuteXmlReader(string queryString) {
            XmlReader returnReader_ = null;
            if (!isOpen) {
                if (!Open()) {
                    return null;
                }
            }

            if (isOpen) {
                command = new SqlCommand(queryString, connection);
                returnReader_ = command.ExecuteXmlReader();
            }
            return returnReader_;
        }
        /// <summary>
        /// The adapter is bound to the already open connection, and SqlDataAdapter.Fill leaves an
        /// open connection open, so the shared connection stays usable after filling.
        /// </summary>
        public SqlDataAdapter ExecuteDataAdapter(string queryString) {
            SqlDataAdapter returnAdapter_ = null;
            try {
                if (!isOpen) {
                    if (!Open()) {
                        return null;
                    }
                }

                if (isOpen) {
                    returnAdapter_ = new SqlDataAdapter(queryString, connection);
                }
            } catch (Exception ex) {
                Utils.WriteLog(" [SqlDataAdapter] " + ex.Message + ex.InnerException + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "SQLConnector.cs");
            }
            return returnAdapter_;
        }
        #endregion
    }
}
