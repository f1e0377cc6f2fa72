// Stand-in for SQL Server for this project: written from what its callers (Mono's SqlClient, the data-access code, db/MicroERP.sql) need, not from SQL Server.
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

// Usage: SqlServer <database file> <schema .sql file>
// Creates the SQLite database from the schema when the file does not exist, then serves TDS on 127.0.0.1:1433.
static class Program
{
    internal static string ConnectionString;

    // Every statement runs under this lock; a test harness writing to the same file directly is covered by WAL and the busy timeout.
    internal static readonly object Gate = new();

    const RegexOptions I = RegexOptions.IgnoreCase;

    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: SqlServer <database file> <schema .sql file>");
            return 2;
        }
        string dbFile = Path.GetFullPath(args[0]);
        ConnectionString = new SqliteConnectionStringBuilder { DataSource = dbFile, Pooling = false, DefaultTimeout = 30 }.ToString();

        if (!File.Exists(dbFile))
        {
            try
            {
                using var db = Open();
                Execute(db, RewriteSchema(File.ReadAllText(args[1])));
            }
            catch (Exception e)
            {
                foreach (var f in new[] { dbFile, dbFile + "-wal", dbFile + "-shm" }) File.Delete(f);
                Console.Error.WriteLine($"creating {dbFile} from {args[1]} failed: {e.Message}");
                return 1;
            }
        }
        using (var db = Open()) Execute(db, "PRAGMA journal_mode=WAL");

        var listener = new TcpListener(IPAddress.Loopback, 1433);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:1433");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }

    internal static SqliteConnection Open()
    {
        var db = new SqliteConnection(ConnectionString);
        db.Open();
        return db;
    }

    static void Execute(SqliteConnection db, string sql)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    // T-SQL of the schema file into SQLite: GO lines, IDENTITY keys, GETDATE(). Money and decimal columns get
    // REAL affinity so that SQLite keeps 100.00 as a real number and sums of them come back as money.
    internal static string RewriteSchema(string sql) => OutsideLiterals(sql, s =>
    {
        s = Regex.Replace(s, @"^\s*GO\s*$", ";", RegexOptions.Multiline | I);
        s = Regex.Replace(s, @"\bint\s+(NOT\s+NULL\s+)?IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?\s+PRIMARY\s+KEY(\s+CLUSTERED)?",
            "INTEGER PRIMARY KEY AUTOINCREMENT", I);
        s = Regex.Replace(s, @"\b(small)?money\b|\bdecimal\b|\bnumeric\b", "$0 real", I);
        return Regex.Replace(s, @"\bgetdate\s*\(\s*\)", "(datetime('now','localtime'))", I);
    });

    // T-SQL of a statement into SQLite: N'...' literals, "select top N ..." as "select ... limit N".
    internal static string RewriteStatement(string sql)
    {
        sql = OutsideLiterals(sql, s => s);
        var top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", I);
        if (top.Success)
            sql = "select " + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " limit " + top.Groups[1].Value;
        return sql;
    }

    // Applies rewrite to the text outside string literals and comments, and drops the N of N'...' literals.
    static string OutsideLiterals(string sql, Func<string, string> rewrite)
    {
        string[] parts = Regex.Split(sql, @"('(?:[^']|'')*'|--[^\n]*|/\*.*?\*/)", RegexOptions.Singleline);
        for (int i = 0; i < parts.Length; i += 2)
        {
            parts[i] = rewrite(parts[i]);
            if (i + 1 < parts.Length && parts[i + 1].StartsWith('\''))
                parts[i] = Regex.Replace(parts[i], @"(?<![\w@#$])N$", "", I);
        }
        return string.Concat(parts);
    }
}
