// Stand-in for Microsoft SQL Server, which can't be had here: a small TDS 7.4 server for
// System.Data.SqlClient that runs each T-SQL batch on PostgreSQL (Npgsql). A batch
// "Exec name arg, @p = v, ..." becomes a call of the PostgreSQL function of that name (matched
// case-insensitively); rows, refcursors (one result set each) and errors go back as TDS tokens.
// The login's database, user and password open the PostgreSQL connection.
// Usage: dotnet SqlServerStandIn.dll --port 14330 --pghost 127.0.0.1 --pgport 5432
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

static class Program
{
    public static string PgHost = "127.0.0.1";
    public static int PgPort = 5432;

    static void Main(string[] args)
    {
        int port = 14330;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            else if (args[i] == "--pghost") PgHost = args[i + 1];
            else if (args[i] == "--pgport") PgPort = int.Parse(args[i + 1]);
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

// Token stream writer (TDS is little-endian).
class Tds : BinaryWriter
{
    public Tds() : base(new MemoryStream()) { }
    public byte[] Bytes { get { return ((MemoryStream)BaseStream).ToArray(); } }
    public void BStr(string s) { Write((byte)s.Length); Write(Encoding.Unicode.GetBytes(s)); }
    public void UsStr(string s) { Write((ushort)s.Length); Write(Encoding.Unicode.GetBytes(s)); }

    public void Token(byte token, Action<Tds> body)
    {
        Tds t = new Tds();
        body(t);
        byte[] b = t.Bytes;
        Write(token); Write((ushort)b.Length); Write(b);
    }

    // ENVCHANGE; values are written with their own length prefix (B_VARCHAR or B_VARBYTE).
    public void Env(byte type, Action<Tds> newValue, Action<Tds> oldValue)
    {
        Token(0xE3, t => { t.Write(type); newValue(t); oldValue(t); });
    }

    public void Done(ushort status, ushort curCmd, long count)
    {
        Write((byte)0xFD); Write(status); Write(curCmd); Write(count);
    }

    public void Error(int number, byte cls, string message)
    {
        if (message.Length > 4000) message = message.Substring(0, 4000);
        Token(0xAA, t => { t.Write(number); t.Write((byte)1); t.Write(cls); t.UsStr(message); t.BStr("PGSQL"); t.BStr(""); t.Write(0); });
    }
}

enum Kind { Int2, Int4, Int8, Flt4, Flt8, Dec, Bit, DateTime2, Date, NVarChar }

class Column
{
    public string Name;
    public Kind Kind;
    public byte Scale;
    public bool Max;
}

class Result
{
    public List<Column> Cols = new List<Column>();
    public List<object[]> Rows = new List<object[]>();
}

class Arg
{
    public string Name;
    public string Value;
    public bool Number;
}

class Session
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    static long lastTxId;
    static readonly Regex ExecRx = new Regex(@"^\s*exec(?:ute)?\s+((?:\[[^\]]+\]|""[^""]+""|[\w$#]+)(?:\.(?:\[[^\]]+\]|""[^""]+""|[\w$#]+))*)(.*)$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);
    static readonly Regex NumberRx = new Regex(@"\G[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?(?![\w.])");
    static readonly string[] IntTypes = { "smallint", "integer", "bigint" };

    readonly TcpClient client;
    readonly NetworkStream net;
    int packetSize = 4096, nextPacketSize;
    byte packetId;
    NpgsqlConnection pg;
    NpgsqlTransaction tx;
    long txId;

    public Session(TcpClient client)
    {
        this.client = client;
        net = client.GetStream();
    }

    public void Run()
    {
        try
        {
            byte type, status;
            byte[] msg;
            while ((msg = Read(out type, out status)) != null)
            {
                // A reset here only rolls back the open transaction. SQL Server's reset also
                // clears other session state, such as temporary tables and SET options.
                if ((status & 0x08) != 0 && tx != null) EndTransaction(false); // RESETCONNECTION: a pooled connection comes back
                Tds w = new Tds();
                switch (type)
                {
                    case 0x12: PreLogin(w); break;
                    case 0x10: if (!Login(msg, w)) { Send(w.Bytes); return; } break;
                    case 0x01: Batch(Encoding.Unicode.GetString(msg, Headers(msg), msg.Length - Headers(msg)), w); break; // SQL batch
                    case 0x0E: TransactionRequest(msg, Headers(msg), w); break;
                    case 0x06: w.Done(0x20, 0, 0); break; // attention
                    // SqlClient sends stored-procedure commands and commands with parameters as
                    // RPC. Here they get an empty DONE with no rows, where SQL Server would
                    // execute them.
                    default: w.Done(0, 0, 0); break;      // RPC (e.g. sp_reset_connection) and others: nothing to do
                }
                Send(w.Bytes);
                if (nextPacketSize > 0) { packetSize = nextPacketSize; nextPacketSize = 0; }
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally
        {
            if (tx != null) try { tx.Dispose(); } catch (Exception) { }
            if (pg != null) pg.Dispose();
            client.Dispose();
        }
    }

    // One message: the payloads of packets up to the one with the end-of-message status bit.
    byte[] Read(out byte type, out byte status)
    {
        MemoryStream ms = new MemoryStream();
        byte[] header = new byte[8];
        type = status = 0;
        bool first = true;
        while (true)
        {
            if (!ReadFull(header)) return null;
            if (first) { type = header[0]; status = header[1]; first = false; }
            byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadFull(body)) return null;
            ms.Write(body, 0, body.Length);
            if ((header[1] & 0x01) != 0) return ms.ToArray();
        }
    }

    bool ReadFull(byte[] buffer)
    {
        for (int n = 0, r; n < buffer.Length; n += r)
            if ((r = net.Read(buffer, n, buffer.Length - n)) == 0) return false;
        return true;
    }

    // Sends a tabular result message (type 4) in packets of the agreed size.
    void Send(byte[] data)
    {
        int chunk = packetSize - 8, offset = 0;
        do
        {
            int n = Math.Min(chunk, data.Length - offset);
            bool last = offset + n >= data.Length;
            byte[] packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            // Every session and packet carries the same SPID, whereas SQL Server gives each
            // connection its own.
            packet[5] = 51; // SPID
            packet[6] = ++packetId;
            Buffer.BlockCopy(data, offset, packet, 8, n);
            net.Write(packet, 0, packet.Length);
            offset += n;
        } while (offset < data.Length);
    }

    static int Headers(byte[] msg)
    {
        return msg.Length >= 4 ? BitConverter.ToInt32(msg, 0) : 0; // ALL_HEADERS total length
    }

    /// <summary>
    /// Answers that encryption is not supported, so no TLS follows. A client that requires
    /// encryption fails here, though SQL Server can encrypt the connection.
    /// </summary>
    static void PreLogin(Tds w)
    {
        // options VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS (off)
        byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] ids = { 0, 1, 2, 4 };
        int offset = ids.Length * 5 + 1;
        for (int i = 0; i < ids.Length; i++)
        {
            w.Write(ids[i]);
            w.Write((byte)(offset >> 8)); w.Write((byte)offset);
            w.Write((byte)0); w.Write((byte)data[i].Length);
            offset += data[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (byte[] d in data) w.Write(d);
    }

    bool Login(byte[] m, Tds w)
    {
        Func<int, string> field = at => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
        string user = field(40), database = field(68);
        byte[] pw = new byte[BitConverter.ToUInt16(m, 46) * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            int b = m[BitConverter.ToUInt16(m, 44) + i] ^ 0xA5;
            pw[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF);
        }
        int size = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(m, 8)));
        try
        {
            NpgsqlConnectionStringBuilder cs = new NpgsqlConnectionStringBuilder
            {
                Host = Program.PgHost, Port = Program.PgPort, Username = user, Password = Encoding.Unicode.GetString(pw),
                Options = "-c DateStyle=ISO,MDY"
            };
            if (database.Length > 0) cs.Database = database;
            pg = new NpgsqlConnection(cs.ConnectionString);
            pg.Open();
        }
        catch (Exception e)
        {
            // SQL Server's message stops after the user name, but here PostgreSQL's reason for the
            // failure is appended.
            w.Error(18456, 14, "Login failed for user '" + user + "'. " + Message(e));
            w.Done(0x02, 0, 0);
            return false;
        }
        w.Env(1, t => t.BStr(pg.Database), t => t.BStr("master"));
        w.Env(7, t => { t.Write((byte)5); t.Write(Collation); }, t => t.Write((byte)0));
        w.Token(0xAD, t =>
        {
            t.Write((byte)1);
            t.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            t.BStr("Microsoft SQL Server");
            t.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        });
        w.Env(4, t => t.BStr(size.ToString(CultureInfo.InvariantCulture)), t => t.BStr(packetSize.ToString(CultureInfo.InvariantCulture)));
        w.Done(0, 0, 0);
        nextPacketSize = size;
        return true;
    }

    void TransactionRequest(byte[] m, int at, Tds w)
    {
        ushort request = BitConverter.ToUInt16(m, at);
        try
        {
            if (request == 5) // begin
            {
                if (tx == null) tx = pg.BeginTransaction();
                txId = Interlocked.Increment(ref lastTxId);
                w.Env(8, t => { t.Write((byte)8); t.Write(txId); }, t => t.Write((byte)0));
            }
            else if ((request == 7 || request == 8) && tx != null) // commit, rollback
            {
                long id = txId;
                EndTransaction(request == 7);
                w.Env((byte)(request == 7 ? 9 : 10), t => t.Write((byte)0), t => { t.Write((byte)8); t.Write(id); });
            }
            w.Done(0, 0, 0);
        }
        catch (Exception e)
        {
            long id = txId;
            EndTransaction(false);
            w.Error(50000, 16, Message(e));
            w.Env(10, t => t.Write((byte)0), t => { t.Write((byte)8); t.Write(id); });
            w.Done(0x02, 0, 0);
        }
    }

    void EndTransaction(bool commit)
    {
        NpgsqlTransaction t = tx;
        tx = null;
        txId = 0;
        try { if (commit) t.Commit(); else t.Rollback(); }
        finally { t.Dispose(); }
    }

    // Runs one batch: in the open transaction (behind a savepoint, so a failed statement leaves it
    // usable) or in a transaction of its own that commits at the end.
    void Batch(string sql, Tds w)
    {
        NpgsqlTransaction t = tx;
        bool own = t == null;
        long affected = -1;
        List<Result> results;
        try
        {
            // A batch run without an open transaction commits or rolls back as a whole, so one
            // failing statement undoes the earlier ones. In SQL Server's autocommit mode, each
            // statement commits on its own.
            if (own) t = pg.BeginTransaction(); else t.Save("tds_batch");
            Match exec = ExecRx.Match(sql);
            // Only Exec batches are translated. Any other text reaches PostgreSQL unchanged, so
            // T-SQL that PostgreSQL does not understand fails.
            results = exec.Success ? CallFunction(exec, t, out affected) : Query(new NpgsqlCommand(sql, pg, t), t, out affected);
            if (own) t.Commit(); else t.Release("tds_batch");
        }
        catch (Exception e)
        {
            try { if (own) t?.Rollback(); else t.Rollback("tds_batch"); } catch (Exception) { }
            // Every failure is reported as error 50000, class 16, with PostgreSQL's message, not
            // with SQL Server's own error number.
            w.Error(50000, 16, Message(e));
            w.Done(0x02, 0, 0);
            return;
        }
        finally
        {
            if (own && t != null) t.Dispose();
        }
        for (int i = 0; i < results.Count; i++) WriteResult(w, results[i], i < results.Count - 1);
        if (results.Count == 0) w.Done((ushort)(affected >= 0 ? 0x10 : 0), 0, Math.Max(affected, 0));
    }

    static string Message(Exception e)
    {
        PostgresException pe = e as PostgresException;
        return pe != null ? pe.MessageText : e.Message;
    }

    List<Result> CallFunction(Match exec, NpgsqlTransaction t, out long affected)
    {
        // Only the last part of a dotted name counts, and the function is searched for on
        // PostgreSQL's search path, so a schema given in the Exec is ignored.
        string name = exec.Groups[1].Value.Split('.').Last().Trim('[', ']', '"');
        List<Arg> args = ParseArgs(exec.Groups[2].Value);
        NpgsqlCommand cmd = new NpgsqlCommand(
            "select n.nspname, p.proname, coalesce(p.proargnames, '{}'), coalesce(p.proargmodes::text[], '{}')," +
            " array(select format_type(a, null) from unnest(p.proargtypes::oid[]) with ordinality u(a, i) order by i)" +
            " from pg_proc p join pg_namespace n on n.oid = p.pronamespace" +
            " where lower(p.proname) = lower($1) and pg_function_is_visible(p.oid) order by p.pronargs", pg, t);
        cmd.Parameters.Add(new NpgsqlParameter { Value = name });
        string schema = null, proname = null;
        List<string> names = null;
        string[] types = null;
        using (NpgsqlDataReader r = cmd.ExecuteReader())
        {
            while (r.Read())
            {
                string[] allNames = (string[])r.GetValue(2), modes = (string[])r.GetValue(3), argTypes = (string[])r.GetValue(4);
                List<string> inNames = new List<string>();
                for (int i = 0; i < allNames.Length; i++)
                    if (modes.Length == 0 || modes[i] == "i" || modes[i] == "b" || modes[i] == "v") inNames.Add(allNames[i].ToLowerInvariant());
                bool fits = args.Count(a => a.Name == null) <= argTypes.Length
                    && args.Where(a => a.Name != null).All(a => ParamIndex(inNames, a.Name) >= 0);
                // Candidates come in order of parameter count, and the first that takes the
                // arguments is chosen. If none does, the one with the fewest parameters is called
                // anyway, whereas SQL Server rejects an unknown parameter name itself.
                if (schema == null || fits)
                {
                    schema = r.GetString(0); proname = r.GetString(1); names = inNames; types = argTypes;
                    if (fits) break;
                }
            }
        }
        if (schema == null) throw new Exception("Could not find stored procedure '" + name + "'.");
        cmd = new NpgsqlCommand { Connection = pg, Transaction = t };
        List<string> sqlArgs = new List<string>();
        int position = 0;
        foreach (Arg a in args)
        {
            int index = a.Name == null ? position++ : ParamIndex(names, a.Name);
            string type = index >= 0 && index < types.Length ? types[index] : null;
            string value = a.Value;
            string expr;
            if (value == null) expr = "NULL";
            else
            {
                bool isInt = type != null && IntTypes.Contains(type);
                if (isInt && !a.Number && value.Trim().Length == 0) value = "0";
                cmd.Parameters.Add(new NpgsqlParameter { Value = value, NpgsqlDbType = NpgsqlDbType.Unknown });
                expr = "$" + cmd.Parameters.Count + (isInt && a.Number && Regex.IsMatch(value, "[.eE]") ? "::numeric" : "");
            }
            if (type != null) expr += "::" + type;
            sqlArgs.Add(a.Name == null ? expr : Quote(index >= 0 ? names[index] : a.Name.TrimStart('@')) + " => " + expr);
        }
        cmd.CommandText = "select * from " + Quote(schema) + "." + Quote(proname) + "(" + string.Join(", ", sqlArgs) + ")";
        List<Result> results = Query(cmd, t, out affected);
        affected = 0;
        return results;
    }

    // The function parameter for a T-SQL @name: same name, or with p_ before it.
    static int ParamIndex(List<string> names, string tsqlName)
    {
        string n = tsqlName.TrimStart('@').ToLowerInvariant();
        int i = names.IndexOf(n);
        return i >= 0 ? i : names.IndexOf("p_" + n);
    }

    static string Quote(string identifier)
    {
        return "\"" + identifier.Replace("\"", "\"\"") + "\"";
    }

    // Exec arguments: [@name =] value, ... ; value: number, 'string' / N'string', NULL or a bare word.
    static List<Arg> ParseArgs(string s)
    {
        List<Arg> args = new List<Arg>();
        int p = 0;
        Action skip = () => { while (p < s.Length && char.IsWhiteSpace(s[p])) p++; };
        skip();
        while (p < s.Length && s[p] != ';')
        {
            Arg a = new Arg();
            Match named = Regex.Match(s.Substring(p), @"^(@\w+)\s*=\s*");
            if (named.Success) { a.Name = named.Groups[1].Value; p += named.Length; }
            if (p < s.Length - 1 && (s[p] == 'N' || s[p] == 'n') && s[p + 1] == '\'') p++;
            Match number;
            if (p < s.Length && s[p] == '\'')
            {
                StringBuilder sb = new StringBuilder();
                for (p++; ; p++)
                {
                    if (p >= s.Length) throw new Exception("Unclosed quotation mark after the character string '" + sb + "'.");
                    if (s[p] == '\'')
                    {
                        if (p + 1 < s.Length && s[p + 1] == '\'') p++;
                        else { p++; break; }
                    }
                    sb.Append(s[p]);
                }
                a.Value = sb.ToString();
            }
            else if ((number = NumberRx.Match(s, p)).Success)
            {
                a.Value = number.Value;
                a.Number = true;
                p += number.Length;
            }
            else
            {
                int start = p;
                while (p < s.Length && !char.IsWhiteSpace(s[p]) && s[p] != ',' && s[p] != ';') p++;
                if (p == start) throw new Exception("Incorrect syntax near '" + s.Substring(p) + "'.");
                a.Value = s.Substring(start, p - start);
                if (a.Value.Equals("NULL", StringComparison.OrdinalIgnoreCase)) a.Value = null;
            }
            args.Add(a);
            skip();
            if (p < s.Length && s[p] == ',') { p++; skip(); }
            else if (p < s.Length && s[p] != ';') throw new Exception("Incorrect syntax near '" + s.Substring(p) + "'.");
        }
        return args;
    }

    // Reads every result set; a result of refcursors gives the rows of each cursor, in order.
    List<Result> Query(NpgsqlCommand cmd, NpgsqlTransaction t, out long affected)
    {
        List<Result> results = new List<Result>();
        List<string> cursors = new List<string>();
        using (cmd)
        using (NpgsqlDataReader r = cmd.ExecuteReader())
        {
            do
            {
                if (r.FieldCount == 0) continue;
                string firstType = r.GetDataTypeName(0);
                bool refcursor = r.FieldCount == 1 && firstType == "refcursor";
                if (r.FieldCount == 1 && firstType == "void") { while (r.Read()) { } continue; }
                Result res = new Result();
                for (int i = 0; i < r.FieldCount; i++) res.Cols.Add(new Column { Name = r.GetName(i), Kind = KindOf(r.GetFieldType(i)) });
                while (r.Read())
                {
                    if (refcursor) { if (!r.IsDBNull(0)) cursors.Add(r.GetString(0)); continue; }
                    object[] row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                    res.Rows.Add(row);
                }
                if (!refcursor) results.Add(res);
            } while (r.NextResult());
            affected = r.RecordsAffected;
        }
        long ignored;
        foreach (string cursor in cursors)
            results.AddRange(Query(new NpgsqlCommand("fetch all from " + Quote(cursor), pg, t), t, out ignored));
        return results;
    }

    static Kind KindOf(Type type)
    {
        if (type == typeof(short)) return Kind.Int2;
        if (type == typeof(int)) return Kind.Int4;
        if (type == typeof(long)) return Kind.Int8;
        if (type == typeof(float)) return Kind.Flt4;
        if (type == typeof(double)) return Kind.Flt8;
        if (type == typeof(decimal)) return Kind.Dec;
        if (type == typeof(bool)) return Kind.Bit;
        if (type == typeof(DateOnly)) return Kind.Date;
        if (type == typeof(DateTime)) return Kind.DateTime2;
        // Types without a Kind of their own, such as Guid or byte arrays, reach the client as
        // ToString text in nvarchar, not as uniqueidentifier or varbinary.
        return Kind.NVarChar;
    }

    static void WriteResult(Tds w, Result res, bool more)
    {
        for (int ci = 0; ci < res.Cols.Count; ci++) // decimal scale and string width from the values
        {
            Column c = res.Cols[ci];
            foreach (object[] row in res.Rows)
            {
                if (row[ci] == null) continue;
                // The scale is taken from this result's values and capped at 18, with precision
                // always 38, where SQL Server sends the column's declared type. Values with more
                // decimal places are cut, not rounded, in WriteValue.
                if (c.Kind == Kind.Dec) c.Scale = (byte)Math.Min(18, Math.Max(c.Scale, (decimal.GetBits((decimal)row[ci])[3] >> 16) & 0xFF));
                if (c.Kind != Kind.NVarChar) continue;
                string text = Convert.ToString(row[ci], CultureInfo.InvariantCulture);
                row[ci] = text;
                if (text.Length > 4000) c.Max = true;
            }
        }
        w.Write((byte)0x81);
        w.Write((ushort)res.Cols.Count);
        foreach (Column c in res.Cols)
        {
            w.Write(0);             // user type
            w.Write((ushort)0x09);  // nullable, updateable unknown
            switch (c.Kind)
            {
                case Kind.Int2: w.Write((byte)0x26); w.Write((byte)2); break;
                case Kind.Int4: w.Write((byte)0x26); w.Write((byte)4); break;
                case Kind.Int8: w.Write((byte)0x26); w.Write((byte)8); break;
                case Kind.Flt4: w.Write((byte)0x6D); w.Write((byte)4); break;
                case Kind.Flt8: w.Write((byte)0x6D); w.Write((byte)8); break;
                case Kind.Dec: w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write(c.Scale); break;
                case Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case Kind.DateTime2: w.Write((byte)0x2A); w.Write((byte)7); break;
                case Kind.Date: w.Write((byte)0x28); break;
                default: w.Write((byte)0xE7); w.Write((ushort)(c.Max ? 0xFFFF : 8000)); w.Write(Collation); break;
            }
            w.BStr(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
        }
        foreach (object[] row in res.Rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++) WriteValue(w, res.Cols[i], row[i]);
        }
        w.Done((ushort)(0x10 | (more ? 0x01 : 0)), 0xC1, res.Rows.Count);
    }

    static void WriteValue(Tds w, Column c, object v)
    {
        if (c.Kind == Kind.NVarChar)
        {
            byte[] b = v == null ? null : Encoding.Unicode.GetBytes((string)v);
            if (!c.Max) { w.Write((ushort)(b == null ? 0xFFFF : b.Length)); if (b != null) w.Write(b); return; }
            if (b == null) { w.Write(ulong.MaxValue); return; }
            w.Write((ulong)b.Length);       // PLP: total length, one chunk, terminator
            if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
            w.Write(0);
            return;
        }
        if (v == null) { w.Write((byte)0); return; }
        switch (c.Kind)
        {
            case Kind.Int2: w.Write((byte)2); w.Write((short)v); break;
            case Kind.Int4: w.Write((byte)4); w.Write((int)v); break;
            case Kind.Int8: w.Write((byte)8); w.Write((long)v); break;
            case Kind.Flt4: w.Write((byte)4); w.Write((float)v); break;
            case Kind.Flt8: w.Write((byte)8); w.Write((double)v); break;
            case Kind.Bit: w.Write((byte)1); w.Write((byte)((bool)v ? 1 : 0)); break;
            case Kind.Dec:
                {
                    decimal d = (decimal)v;
                    int[] bits = decimal.GetBits(d);
                    int scale = (bits[3] >> 16) & 0xFF;
                    BigInteger m = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                    m = scale > c.Scale ? BigInteger.Divide(m, BigInteger.Pow(10, scale - c.Scale)) : m * BigInteger.Pow(10, c.Scale - scale);
                    byte[] mb = m.ToByteArray();
                    w.Write((byte)17);
                    w.Write((byte)(d < 0 ? 0 : 1));
                    for (int i = 0; i < 16; i++) w.Write(i < mb.Length ? mb[i] : (byte)0);
                    break;
                }
            case Kind.DateTime2:
            case Kind.Date:
                {
                    DateTime dt = v is DateOnly ? ((DateOnly)v).ToDateTime(TimeOnly.MinValue) : (DateTime)v;
                    // UTC values are shifted to this machine's local time and sent without an
                    // offset, unlike a SQL Server datetimeoffset.
                    if (dt.Kind == DateTimeKind.Utc) dt = dt.ToLocalTime();
                    if (c.Kind == Kind.DateTime2)
                    {
                        w.Write((byte)8);
                        long ticks = dt.TimeOfDay.Ticks;
                        for (int i = 0; i < 5; i++) w.Write((byte)(ticks >> (8 * i)));
                    }
                    else w.Write((byte)3);
                    int days = (int)(dt.Date.Ticks / TimeSpan.TicksPerDay);
                    w.Write((byte)days); w.Write((byte)(days >> 8)); w.Write((byte)(days >> 16));
                    break;
                }
        }
    }
}
