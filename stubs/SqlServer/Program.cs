// Plain stand-in for Microsoft SQL Server, which no served package provides: a TDS listener on
// 127.0.0.1 that speaks enough of the protocol for Mono's SqlClient (pre-login, login, SQL
// batches, RPC for parameterised commands, errors) and runs each batch on SQLite, rewriting only
// the T-SQL shapes MeldaZa sends. It knows no table or procedure of the project: the schema file
// it is given is run once at start, as a real server would run it.
//   dotnet SqlServer.dll PORT SCHEMA.sql [DATABASE.db]
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: SqlServer PORT SCHEMA.sql [DATABASE.db]");
            return 2;
        }
        int port = int.Parse(args[0]);
        string dbPath = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "sqlserver-standin-" + Environment.ProcessId + ".db");
        if (File.Exists(dbPath))
            File.Delete(dbPath);
        string connectionString = new SqliteConnectionStringBuilder { DataSource = dbPath, DefaultTimeout = 30 }.ToString();

        Procedures procedures = new Procedures();
        using (SqliteConnection db = new SqliteConnection(connectionString))
        {
            db.Open();
            new SqliteCommand("PRAGMA journal_mode=WAL;", db).ExecuteNonQuery();
            Executor schema = new Executor(db, procedures);
            foreach (string batch in SqlText.SplitGo(File.ReadAllText(args[1])))
            {
                TokenWriter output = new TokenWriter();
                schema.Run(batch, new Dictionary<string, object>(), output, false);
                if (output.Failed)
                {
                    Console.Error.WriteLine("schema batch failed: " + output.LastError);
                    return 1;
                }
            }
        }

        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port + ", database " + dbPath);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new TdsConnection(client, connectionString, procedures).Serve()) { IsBackground = true }.Start();
        }
    }
}
