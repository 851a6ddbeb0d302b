// Runs T-SQL batches for the SQL Server stand-in on SQLite. Only the shapes MeldaZa sends are
// rewritten: WITH(NOLOCK), ISNULL, IF [NOT] EXISTS (q) A ELSE B, EXEC of a stored procedure,
// INT IDENTITY in CREATE TABLE, CREATE PROCEDURE, FOR XML RAW and SET FMTONLY.
using System.Collections.Concurrent;
using System.Globalization;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>Stored procedures: parameter names and body, kept as CREATE PROCEDURE gave them.</summary>
public sealed class Procedures : ConcurrentDictionary<string, (string[] Parameters, string Body)>
{
    public Procedures() : base(StringComparer.OrdinalIgnoreCase)
    {
    }
}

public sealed class Executor
{
    private const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    private readonly SqliteConnection db;
    private readonly Procedures procedures;

    public Executor(SqliteConnection db, Procedures procedures)
    {
        this.db = db;
        this.procedures = procedures;
    }

    public void Reset()
    {
        // A reset only rolls back an open transaction. SQL Server's reset of a pooled connection
        // also clears session state such as temporary tables and SET options, and that is not done
        // here.
        try
        {
            new SqliteCommand("ROLLBACK", db).ExecuteNonQuery();
        }
        catch (SqliteException)
        {
            // No transaction was open.
        }
    }

    /// <summary>Runs a batch; an error ends it with an ERROR token, as SQL Server ends a failing batch.</summary>
    public void Run(string sql, Dictionary<string, object> parameters, TokenWriter output, bool rpc)
    {
        byte done = rpc ? (byte)0xFF : (byte)0xFD;
        try
        {
            sql = SqlText.StripComments(sql);
            if (Regex.IsMatch(sql, @"^\s*CREATE\s+PROC(EDURE)?\b", I))
            {
                CreateProcedure(sql);
                output.Done(done, 0, 0, 0);
            }
            else
            {
                int count = 0;
                foreach (string statement in SqlText.Split(sql))
                {
                    Statement(statement, parameters, output, done);
                    count++;
                }
                if (count == 0 && !rpc)
                    output.Done(0xFD, 0, 0, 0);
            }
        }
        catch (Exception ex)
        {
            // Any failing statement lands here, and the statements after it in the batch are not
            // run. In SQL Server many errors, such as a key violation, end only that statement,
            // and the rest of the batch still runs.
            output.Error(ex.Message);
            output.Done(done, 0x02, 0, 0);
        }
        if (rpc)
        {
            output.Byte(0x79);
            output.Int(output.Failed ? 1 : 0);
            output.Done(0xFE, (ushort)(output.Failed ? 0x02 : 0), 0, 0);
        }
    }

    private void Statement(string statement, Dictionary<string, object> parameters, TokenWriter output, byte done)
    {
        string text = Rewrite(statement);
        Match test = Regex.Match(text, @"^\s*IF\s+(NOT\s+)?EXISTS\s*\(", I);
        if (test.Success)
        {
            int close = SqlText.Closing(text, test.Length - 1);
            string query = text.Substring(test.Length, close - test.Length);
            (string then, string otherwise) = SqlText.SplitElse(text.Substring(close + 1));
            bool exists;
            using (SqliteDataReader reader = Command(query, parameters).ExecuteReader())
                exists = reader.Read();
            string chosen = exists != (test.Groups[1].Success) ? then : otherwise;
            if (!string.IsNullOrWhiteSpace(chosen))
                Statement(chosen, parameters, output, done);
            return;
        }

        Match exec = Regex.Match(text, @"^\s*EXEC(UTE)?\s+\[?([\w.]+)\]?(.*)$", I);
        if (exec.Success)
        {
            if (!procedures.TryGetValue(exec.Groups[2].Value, out (string[] Parameters, string Body) procedure))
                throw new InvalidOperationException("Could not find stored procedure '" + exec.Groups[2].Value + "'.");
            // Each declared parameter that the EXEC does not name starts as null. A declared
            // default is not applied, and a missing required argument raises no error, unlike SQL
            // Server.
            Dictionary<string, object> arguments = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in procedure.Parameters)
                arguments[name] = null;
            foreach (string argument in SqlText.SplitTop(exec.Groups[3].Value, ','))
            {
                // Only @name = value arguments are bound. A positional argument matches nothing
                // and is dropped, though SQL Server binds it by position.
                Match pair = Regex.Match(argument, @"^\s*(@\w+)\s*=\s*(.*?)\s*$", I);
                if (pair.Success)
                    arguments[pair.Groups[1].Value] = Literal(pair.Groups[2].Value, parameters);
            }
            foreach (string inner in SqlText.Split(procedure.Body))
                Statement(inner, arguments, output, done);
            return;
        }

        Match xml = Regex.Match(text, @"\s+FOR\s+XML\s+RAW\s*$", I);
        if (xml.Success)
        {
            StringBuilder rows = new StringBuilder();
            using (SqliteDataReader reader = Command(text.Substring(0, xml.Index), parameters).ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Append("<row");
                    for (int c = 0; c < reader.FieldCount; c++)
                    {
                        if (!reader.IsDBNull(c))
                            rows.Append(' ').Append(reader.GetName(c)).Append("=\"").Append(SecurityElement.Escape(TokenWriter.Text(reader.GetValue(c)))).Append('"');
                    }
                    rows.Append("/>");
                }
            }
            output.Result(new[] { "XML_F52E2B61-18A1-11d1-B105-00805F49916B" }, new List<object[]> { new object[] { rows.ToString() } });
            output.Done(done, 0x10, 0xC1, 1);
            return;
        }

        SqliteCommand command = Command(text, parameters);
        long before = Changes();
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            if (reader.FieldCount > 0)
            {
                List<string> names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
                List<object[]> rows = new List<object[]>();
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
                output.Result(names, rows);
                output.Done(done, 0x10, 0xC1, rows.Count);
                return;
            }
        }
        string verb = Regex.Match(text, @"^\s*(\w+)").Groups[1].Value.ToUpperInvariant();
        ushort kind = verb == "INSERT" ? (ushort)0xC3 : verb == "DELETE" ? (ushort)0xC4 : verb == "UPDATE" ? (ushort)0xC5 : (ushort)0;
        if (kind != 0)
            output.Done(done, 0x10, kind, Changes() - before);
        else
            output.Done(done, 0, 0, 0);
    }

    private long Changes()
    {
        return (long)new SqliteCommand("SELECT total_changes()", db).ExecuteScalar();
    }

    private SqliteCommand Command(string text, Dictionary<string, object> parameters)
    {
        SqliteCommand command = new SqliteCommand(text, db);
        foreach (Match name in Regex.Matches(text, @"@\w+"))
        {
            if (!command.Parameters.Contains(name.Value))
                command.Parameters.AddWithValue(name.Value, parameters.TryGetValue(name.Value, out object value) && value != null ? value : DBNull.Value);
        }
        return command;
    }

    private void CreateProcedure(string sql)
    {
        Match header = Regex.Match(sql, @"^\s*CREATE\s+PROC(EDURE)?\s+\[?([\w.]+)\]?(.*?)\bAS\b(.*)$", I);
        string body = header.Groups[4].Value.Trim();
        Match block = Regex.Match(body, @"^BEGIN\b(.*)\bEND\s*;?\s*$", I);
        if (block.Success)
            body = block.Groups[1].Value;
        string[] names = Regex.Matches(header.Groups[3].Value, @"@\w+").Select(m => m.Value).ToArray();
        procedures[header.Groups[2].Value] = (names, body);
    }

    private static object Literal(string value, Dictionary<string, object> parameters)
    {
        if (value.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
            value = value.Substring(1);
        if (value.StartsWith("'") && value.EndsWith("'") && value.Length >= 2)
            return value.Substring(1, value.Length - 2).Replace("''", "'");
        if (value.StartsWith("@"))
            return parameters.TryGetValue(value, out object bound) ? bound : null;
        if (value.Equals("NULL", StringComparison.OrdinalIgnoreCase))
            return null;
        return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long number) ? number : double.Parse(value, CultureInfo.InvariantCulture);
    }

    private static string Rewrite(string text)
    {
        text = Regex.Replace(text, @"\bWITH\s*\(\s*NOLOCK\s*\)", " ", I);
        text = Regex.Replace(text, @"\bISNULL\s*\(", "IFNULL(", I);
        // The seed and increment are dropped, so a column declared with IDENTITY(100, 5) is not
        // numbered from 100 in steps of 5 as SQL Server would number it.
        text = Regex.Replace(text, @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", I);
        // FMTONLY is removed rather than obeyed. Statements that SQL Server would only describe
        // under SET FMTONLY ON are run here and can change data.
        text = Regex.Replace(text, @"\bSET\s+FMTONLY\s+(ON|OFF)\b", "", I);
        text = Regex.Replace(text, @"\b(N?VARCHAR|VARBINARY)\s*\(\s*MAX\s*\)", "$1", I);
        return text;
    }
}

/// <summary>Quote- and bracket-aware scanning of T-SQL text.</summary>
public static class SqlText
{
    /// <summary>Drops -- and /* */ comments that stand outside quotes.</summary>
    public static string StripComments(string sql)
    {
        StringBuilder kept = new StringBuilder();
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            if (c == '\'' || c == '"' || c == '[')
            {
                int end = Math.Min(Skip(sql, i), sql.Length - 1);
                kept.Append(sql, i, end - i + 1);
                i = end;
            }
            else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                while (i < sql.Length && sql[i] != '\n')
                    i++;
                kept.Append('\n');
            }
            else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
            {
                int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 1;
                kept.Append(' ');
            }
            else
                kept.Append(c);
        }
        return kept.ToString();
    }

    public static IEnumerable<string> SplitGo(string script)
    {
        return Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(b => !string.IsNullOrWhiteSpace(b));
    }

    public static IEnumerable<string> Split(string sql)
    {
        return SplitTop(sql, ';').Where(s => !string.IsNullOrWhiteSpace(s));
    }

    /// <summary>Splits at separator where it stands outside quotes, brackets and parentheses.</summary>
    public static List<string> SplitTop(string sql, char separator)
    {
        List<string> parts = new List<string>();
        int start = 0;
        foreach ((int i, int depth) in Outside(sql, 0))
        {
            if (sql[i] == separator && depth == 0)
            {
                parts.Add(sql.Substring(start, i - start));
                start = i + 1;
            }
        }
        parts.Add(sql.Substring(start));
        return parts;
    }

    /// <summary>The index of the parenthesis that closes the one at open.</summary>
    public static int Closing(string sql, int open)
    {
        foreach ((int i, int depth) in Outside(sql, open))
        {
            if (sql[i] == ')' && depth == 0)
                return i;
        }
        throw new InvalidOperationException("Incorrect syntax: unclosed parenthesis.");
    }

    /// <summary>Splits "A ELSE B" at the first ELSE outside quotes and parentheses.</summary>
    public static (string, string) SplitElse(string sql)
    {
        foreach ((int i, int depth) in Outside(sql, 0))
        {
            if (depth == 0 && Regex.IsMatch(sql.Substring(i), @"^ELSE\b", RegexOptions.IgnoreCase) && (i == 0 || !char.IsLetterOrDigit(sql[i - 1])))
                return (sql.Substring(0, i), sql.Substring(i + 4));
        }
        return (sql, "");
    }

    /// <summary>
    /// Each index from start that stands outside quotes and brackets, with the parenthesis depth
    /// once that character is counted.
    /// </summary>
    private static IEnumerable<(int, int)> Outside(string sql, int start)
    {
        int depth = 0;
        for (int i = start; i < sql.Length; i++)
        {
            char c = sql[i];
            if (c == '\'' || c == '"' || c == '[')
            {
                i = Skip(sql, i);
                continue;
            }
            if (c == '(')
                depth++;
            else if (c == ')')
                depth--;
            yield return (i, depth);
        }
    }

    private static int Skip(string sql, int i)
    {
        char close = sql[i] == '[' ? ']' : sql[i];
        for (int j = i + 1; j < sql.Length; j++)
        {
            if (sql[j] == close)
            {
                if (close != ']' && j + 1 < sql.Length && sql[j + 1] == close)
                {
                    j++;
                    continue;
                }
                return j;
            }
        }
        return sql.Length;
    }
}
