/*
 * Wraps one MySQL connection built from host, port, user, password and database name. The
 * constructor only composes the connection string. Each query method checks isOpen and calls Open
 * on demand, so callers can run queries without opening first. Failures are written through
 * Utils.WriteLog and reported as -1 or null rather than thrown. The connection and the latest
 * command sit in fields that all calls share.
 */
using MySql.Data.MySqlClient;
using System;

namespace MeldaZa.Controls
{ 
    public class MySQLConnector
    {
        /// <summary>
        /// Each Open call replaces this with a new connection, and every query method reuses it.
        /// </summary>
        MySqlConnection connection = null;
        /// <summary>
        /// Each ExecuteNonQuery, ExecuteScalar or ExecuteReader call overwrites this with its own
        /// command.
        /// </summary>
        MySqlCommand command = null;

        public String connection_host = "";
        public String connection_port = "";
        public String connection_user = "";
        public String connection_pwd = "";
        public String connection_db = "";
        public String connection_string = "";

        /// <summary>
        /// With an empty host the connection string stays empty, and Open then returns false
        /// without trying. An empty database leaves out the database part. Example: host db1, user
        /// app, database crm, port 3306, password p gives
        /// server=db1;user=app;database=crm;port=3306;password=p; .
        /// </summary>
        public MySQLConnector(String connection_host_, String connection_port_, String connection_user_, String connection_pwd_, String connection_db_)
        {
            try
            {
                connection_host = connection_host_;
                connection_port = connection_port_;
                connection_user = connection_user_;
                connection_pwd = connection_pwd_;
                connection_db = connection_db_;

                if (!String.IsNullOrEmpty(connection_host))
                {
                    if (!String.IsNullOrEmpty(connection_db))
                    {
                        connection_string = "server=" + connection_host + ";user=" + connection_user + ";database=" + connection_db + ";port=" + connection_port + ";password=" + connection_pwd + "; ";
                    }
                    else
                    {
                        connection_string = "server=" + connection_host + ";user=" + connection_user + ";port=" + connection_port + ";password=" + connection_pwd + "; ";
                    }                    
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog(" [DBConnector] " + ex.Message + ex.InnerException?.ToString() + " HOST : " + connection_host, "MySQLConnector.cs");
            }
        }

        /// <summary>
        /// Creates a new connection object on each call and opens it. Returns false, after logging,
        /// when there is no connection string or opening throws.
        /// </summary>
        public Boolean Open()
        {
            Boolean result = false;

            try
            {
                if (!String.IsNullOrEmpty(connection_string))
                {
                    connection = new MySqlConnection(connection_string);
                    connection.Open();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog(" [OPEN] " + ex.Message + ex.InnerException?.ToString() + " HOST : " + connection_host, "SQLConnector.cs");
            }

            return result;
        } 

        /// <summary>
        /// Returns true whenever a connection object exists, including one that was already closed.
        /// </summary>
        public Boolean Close()
        {
            Boolean result = false;

            try
            {
                if (connection != null)
                {
                    connection.Close();        
                    result = true;
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog(" [DBConnector-Close] " + ex.Message + ex.InnerException?.ToString() + " HOST : " + connection_host + " DB : " + connection_db, "MySQLConnector.cs");
            }

            return result;
        }

        /// <summary>
        /// Counts every state other than Closed and Broken as open, so a connection that is still
        /// connecting or fetching also counts.
        /// </summary>
        public Boolean isOpen
        {
            get
            {
                Boolean result = false;

                try
                {
                    if (connection != null && 
                        connection.State != System.Data.ConnectionState.Closed && 
                        connection.State != System.Data.ConnectionState.Broken)
                    {
                        result = true;
                    }
                }
                catch (Exception ex)
                {
                    Utils.WriteLog(" [DBConnector-isOpen] " + ex.Message + ex.InnerException?.ToString() + " HOST : " + connection_host + " DB : " + connection_db, "MySQLConnector.cs");
                }

                return result;
            }

        }

        /// <summary>
        /// Returns the affected row count, or -1 when the connection cannot be opened or the
        /// statement fails; the error itself goes only to the log.
        /// </summary>
        public int ExecuteNonQuery(String queryString)
        {

            int result = -1;
            try
            {
                // Opens on demand: Open runs only when isOpen is false, and a failed open ends the
                // call at once.
                if (!isOpen && !Open())
                {
                    return -1;
                }

                if (isOpen)
                {
                    command = new MySqlCommand(queryString, connection);
                    result = command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog(" [ExecuteNonQuery] " + ex.Message + ex.InnerException?.ToString() + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "MySQLConnector.cs");
            }

            return result;
        }
                

        /// <summary>
        /// Returns a command bound to the open connection but not yet run, so callers can add
        /// parameters first; returns null when the connection cannot be opened.
        /// </summary>
        public MySqlCommand PrepareCommand(String queryString)
        {
            MySqlCommand result = null;

            try
            {
                if (!isOpen && !Open())
                {
                    return null;
                }

                if (isOpen)
                {
                    result = new MySqlCommand(queryString, connection);
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog(" [PrepareCommand] " + ex.Message + ex.InnerException?.ToString() + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "MySQLConnector.cs");
            }

            return result;
        }


        /// <summary>
        /// Returns the first column of the first row, null when the query yields no rows, and a
        /// boxed int -1 when opening or the query fails.
        /// </summary>
        public object ExecuteScalar(String queryString)
        {

            object result = -1;
            try
            {
                if (!isOpen && !Open())
                {
                    return -1;
                }

                if (isOpen)
                {
                    command = new MySqlCommand(queryString, connection);
                    result = command.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog(" [ExecuteScalar] " + ex.Message + ex.InnerException?.ToString() + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "MySQLConnector.cs");
            }

            return result;
        }

        /// <summary>
        /// The returned reader keeps the shared connection busy, and MySQL allows one open reader
        /// per connection, so the caller must close it before running another query through this
        /// object. Returns null on failure.
        /// </summary>
        public MySqlDataReader ExecuteReader(String queryString)
        {
            MySqlDataReader result = null;

            try
            {
                if (!isOpen && !Open())
                {
                    return null;
                }

                if (isOpen)
                {
                    command = new MySqlCommand(queryString, connection);
                    if (command != null)
                    {
                        result = command.ExecuteReader();
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog(" [ExecuteReader] " + ex.Message + ex.InnerException?.ToString() + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "MySQLConnector.cs");
            }

            return result;
        }


        /// <summary>
        /// Creating the adapter runs nothing; the query executes when the caller fills a DataSet or
        /// DataTable from it.
        /// </summary>
        public MySqlDataAdapter ExecuteDataAdapter(String queryString)
        {
            MySqlDataAdapter result = null;

            try
            {
                if (!isOpen && !Open())
                {
                    return null;
                }

                if (isOpen)
                {
                    result = new MySqlDataAdapter(queryString, connection);
                }
            }
            catch (Exception ex)
            {
                Utils.WriteLog(" [SqlDataAdapter] " + ex.Message + ex.InnerException?.ToString() + " HOST : " + connection_host + " DB : " + connection_db + " QUERY : " + queryString, "MySQLConnector.cs");
            }

            return result;
        }


        

    }



}
