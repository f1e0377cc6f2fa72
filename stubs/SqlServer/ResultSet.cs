// Stand-in for SQL Server for this project: written from what its callers (Mono's SqlClient, the data-access code, db/MicroERP.sql) need, not from SQL Server.
using System.Data;
using System.Globalization;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

enum Kind { Int, BigInt, Bit, Money, Decimal, DateTime, Float, Text }

// One SQLite result read whole, with a SQL Server type chosen for each column: from the declared column type
// for table columns, from the values for expressions.
sealed class ResultSet
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    internal static readonly DateTime Base = new(1900, 1, 1); // day 0 of TDS datetime
    static readonly Dictionary<string, string> DeclaredTypes = new(); // "table.column" → type as declared; used under Program.Gate

    public readonly List<object[]> Rows = new();
    string[] names;
    Kind[] kinds;
    int[] precisions, scales;

    public static ResultSet Read(SqliteDataReader reader, SqliteConnection db)
    {
        int n = reader.FieldCount;
        var set = new ResultSet { names = new string[n], kinds = new Kind[n], precisions = new int[n], scales = new int[n] };
        DataTable schema = reader.GetSchemaTable();
        while (reader.Read())
        {
            var row = new object[n];
            reader.GetValues(row);
            set.Rows.Add(row);
        }
        for (int i = 0; i < n; i++)
        {
            set.names[i] = reader.GetName(i);
            string table = schema.Rows[i]["BaseTableName"] as string, column = schema.Rows[i]["BaseColumnName"] as string;
            string declared = string.IsNullOrEmpty(table) || string.IsNullOrEmpty(column) ? null : DeclaredType(db, table, column);
            set.Pick(i, declared);
        }
        return set;
    }

    // The full declared type, e.g. "decimal real(18,2)": SqliteDataReader.GetDataTypeName drops the "(18,2)".
    static string DeclaredType(SqliteConnection db, string table, string column)
    {
        string key = table + "." + column;
        if (!DeclaredTypes.TryGetValue(key, out string type))
        {
            using var cmd = db.CreateCommand();
            cmd.CommandText = "select type from pragma_table_info($t) where name = $c collate nocase";
            cmd.Parameters.AddWithValue("$t", table);
            cmd.Parameters.AddWithValue("$c", column);
            DeclaredTypes[key] = type = (cmd.ExecuteScalar() as string ?? "").ToLowerInvariant();
        }
        return type;
    }

    void Pick(int i, string declared)
    {
        if (declared == null)
        {
            // An expression: count(...) stays int, a sum or product of money columns (real in SQLite) is money.
            var values = Rows.Select(r => r[i]).Where(v => v is not DBNull).ToList();
            // Expression columns are typed from the values returned here, so a column holding only
            // nulls, or an empty result, becomes int. SQL Server types an expression from the
            // query itself.
            kinds[i] = values.Any(v => v is string or byte[]) ? Kind.Text
                : values.Any(v => v is double) ? Kind.Money
                : values.Any(v => v is long l && (l < int.MinValue || l > int.MaxValue)) ? Kind.BigInt
                : Kind.Int;
        }
        else if (declared.Contains("money")) kinds[i] = Kind.Money;
        else if (declared.StartsWith("decimal") || declared.StartsWith("numeric"))
        {
            kinds[i] = Kind.Decimal;
            var m = Regex.Match(declared, @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
            // Precision is capped at 28 here, while SQL Server allows decimal precision up to 38.
            precisions[i] = m.Success ? Math.Clamp(int.Parse(m.Groups[1].Value), 1, 28) : 18;
            scales[i] = m.Success && m.Groups[2].Success ? Math.Min(int.Parse(m.Groups[2].Value), precisions[i]) : 0;
        }
        else if (declared.Contains("date") || declared.Contains("time")) kinds[i] = Kind.DateTime;
        else if (declared == "bit") kinds[i] = Kind.Bit;
        else if (declared.Contains("int")) kinds[i] = declared.StartsWith("bigint") ? Kind.BigInt : Kind.Int;
        else if (declared.Contains("real") || declared.Contains("floa") || declared.Contains("doub")) kinds[i] = Kind.Float;
        else kinds[i] = Kind.Text;
    }

    // COLMETADATA and ROW tokens.
    public void Write(TdsWriter w)
    {
        w.Write((byte)0x81);
        w.Write((ushort)names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            w.Write(0u);             // user type
            w.Write((ushort)0x0001); // nullable
            switch (kinds[i])
            {
                case Kind.Int: w.Write(new byte[] { 0x26, 4 }); break;
                case Kind.BigInt: w.Write(new byte[] { 0x26, 8 }); break;
                case Kind.Bit: w.Write(new byte[] { 0x68, 1 }); break;
                case Kind.Money: w.Write(new byte[] { 0x6E, 8 }); break;
                case Kind.DateTime: w.Write(new byte[] { 0x6F, 8 }); break;
                case Kind.Float: w.Write(new byte[] { 0x6D, 8 }); break;
                case Kind.Decimal: w.Write(new byte[] { 0x6A, (byte)DecimalLength(precisions[i]), (byte)precisions[i], (byte)scales[i] }); break;
                // SQL Server reports each text column's declared type and length, such as varchar
                // or nvarchar(50), not always this one.
                case Kind.Text: // NVARCHAR(MAX), so any length goes
                    w.Write((byte)0xE7);
                    w.Write((ushort)0xFFFF);
                    w.Write(Session.Collation);
                    break;
            }
            w.BVarChar(names[i]);
        }
        foreach (var row in Rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++) WriteValue(w, i, row[i]);
        }
    }

    static int DecimalLength(int precision) => precision <= 9 ? 5 : precision <= 19 ? 9 : 13;

    void WriteValue(TdsWriter w, int i, object v)
    {
        if (v is DBNull)
        {
            if (kinds[i] == Kind.Text) w.Write(ulong.MaxValue); // PLP null
            else w.Write((byte)0);
            return;
        }
        switch (kinds[i])
        {
            case Kind.Int:
                w.Write((byte)4);
                w.Write(Convert.ToInt32(v, Invariant));
                break;
            case Kind.BigInt:
                w.Write((byte)8);
                w.Write(Convert.ToInt64(v, Invariant));
                break;
            case Kind.Bit:
                w.Write((byte)1);
                w.Write((byte)(Convert.ToInt64(v, Invariant) != 0 ? 1 : 0));
                break;
            case Kind.Float:
                w.Write((byte)8);
                w.Write(Convert.ToDouble(v, Invariant));
                break;
            case Kind.Money:
                long units = (long)Math.Round(Convert.ToDecimal(v, Invariant) * 10000);
                w.Write((byte)8);
                w.Write((int)(units >> 32));
                w.Write((uint)units);
                break;
            case Kind.Decimal:
            {
                decimal scaled = Math.Round(Convert.ToDecimal(v, Invariant), scales[i]) * (decimal)Math.Pow(10, scales[i]);
                var magnitude = new byte[DecimalLength(precisions[i]) - 1];
                new BigInteger(Math.Abs(scaled)).TryWriteBytes(magnitude, out _, isUnsigned: true);
                w.Write((byte)(magnitude.Length + 1));
                w.Write((byte)(scaled >= 0 ? 1 : 0));
                w.Write(magnitude);
                break;
            }
            case Kind.DateTime:
            {
                var time = DateTime.Parse(Convert.ToString(v, Invariant), Invariant);
                w.Write((byte)8);
                w.Write((time.Date - Base).Days);
                w.Write((uint)Math.Min(Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3), 25919999));
                break;
            }
            case Kind.Text:
            {
                // A binary value goes out as Base64 text in an nvarchar column, whereas SQL Server
                // returns binary columns as binary.
                byte[] bytes = Encoding.Unicode.GetBytes(v is byte[] b ? Convert.ToBase64String(b) : Convert.ToString(v, Invariant));
                w.Write((ulong)bytes.Length);
                if (bytes.Length > 0)
                {
                    w.Write((uint)bytes.Length);
                    w.Write(bytes);
                }
                w.Write(0u); // PLP terminator
                break;
            }
        }
    }
}
