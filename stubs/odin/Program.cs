// Stand-in for FT's ODIN manager (OMS) and its RMS queue, which can't be had here: a TCP server that
// answers the line protocol of PGRMS.OdinManagerClient (web/FT/PGRMS.cs), one request line, one reply line.
//   STATUS managerId -> "0": the manager runs while this process runs
//   TRANSFER dealerId groupId clientRmsNo gwRmsNo amount utilizedAmount periodicity managerId managerVersion
//       -> "Y": the amount (paise, negative = out) is added to the client's limit of that periodicity in the
//          manager's database (netnet_om); "N": refused, the available limit would go below zero.
//          Either way the periodicity request leg of that reference and periodicity (periodicity_requests)
//          gets its status, 1 accepted / 2 refused, in both databases (stp_PGGetPeriodicityTxnId reads netnet's).
//   RMSQ / RMSQM messageType dealerId groupId ... -> the funds view of the client: "Y" it has limits, "N" none, "E" error
// Usage: dotnet OdinStandIn.dll [--port 7400] [--om "Npgsql connection of netnet_om"] [--pg "... of netnet"]
//        or the environment: ODIN_PORT, ODIN_OM_CONN, ODIN_PG_CONN.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Npgsql;

static class Program
{
    static string OmConn = Setting("ODIN_OM_CONN", "Host=127.0.0.1;Port=5432;Database=netnet_om;Username=netnet;Password=netnet");
    static string PgConn = Setting("ODIN_PG_CONN", "Host=127.0.0.1;Port=5432;Database=netnet;Username=netnet;Password=netnet");

    static string Setting(string name, string value)
    {
        return Environment.GetEnvironmentVariable(name) ?? value;
    }

    static void Main(string[] args)
    {
        int port = int.Parse(Setting("ODIN_PORT", "7400"));
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            else if (args[i] == "--om") OmConn = args[i + 1];
            else if (args[i] == "--pg") PgConn = args[i + 1];
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("ODIN manager stand-in on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream ns = client.GetStream();
                string line = new StreamReader(ns, Encoding.UTF8).ReadLine() ?? "";
                string reply = Answer(line.Trim().Split(' '));
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + line + " -> " + reply);
                byte[] bytes = Encoding.UTF8.GetBytes(reply + "\n");
                ns.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }

    static string Answer(string[] f)
    {
        try
        {
            switch (f[0])
            {
                case "STATUS":
                    return "0";
                case "TRANSFER":
                    return Transfer(f[1], f[2], f[3], Amount(f[5]), Amount(f[6]), long.Parse(f[7])) ? "Y" : "N";
                case "RMSQ":
                case "RMSQM":
                    return Scalar(OmConn, "select count(*) from client_limits where sclientid = @c and sgroupid = @g",
                        f[2], f[3], 0, 0, 0) > 0 ? "Y" : "N";
                default:
                    return "E";
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            return f[0] == "TRANSFER" ? "N" : "E";
        }
    }

    static decimal Amount(string s)
    {
        return decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    static bool Transfer(string clientId, string groupId, string refNo, decimal amount, decimal utilized, long periodicity)
    {
        Scalar(OmConn, "insert into client_limits (sclientid, sgroupid, nperiodicity) select @c, @g, @p where @a >= 0 "
            + "on conflict do nothing", clientId, groupId, periodicity, amount, utilized);
        bool accepted = Scalar(OmConn, "update client_limits set nlimit = nlimit + @a, nutilized = nutilized + @u "
            + "where sclientid = @c and sgroupid = @g and nperiodicity = @p and nlimit + @a - nutilized - @u >= 0",
            clientId, groupId, periodicity, amount, utilized) == 1;
        foreach (string conn in new[] { OmConn, PgConn })
        {
            using (NpgsqlConnection c = new NpgsqlConnection(conn))
            using (NpgsqlCommand cmd = new NpgsqlCommand("update periodicity_requests set nstatus = @s "
                + "where sreferenceno = @r and nperiodicity = @p and nstatus = 0", c))
            {
                c.Open();
                cmd.Parameters.AddWithValue("s", accepted ? 1 : 2);
                cmd.Parameters.AddWithValue("r", refNo);
                cmd.Parameters.AddWithValue("p", periodicity);
                cmd.ExecuteNonQuery();
            }
        }
        return accepted;
    }

    // Runs sql with @c client, @g group, @p periodicity, @a amount, @u utilized: a count's value, else the rows changed.
    static long Scalar(string conn, string sql, string clientId, string groupId, long periodicity, decimal amount, decimal utilized)
    {
        using (NpgsqlConnection c = new NpgsqlConnection(conn))
        using (NpgsqlCommand cmd = new NpgsqlCommand(sql, c))
        {
            c.Open();
            cmd.Parameters.AddWithValue("c", clientId);
            cmd.Parameters.AddWithValue("g", groupId);
            cmd.Parameters.AddWithValue("p", periodicity);
            cmd.Parameters.AddWithValue("a", amount);
            cmd.Parameters.AddWithValue("u", utilized);
            return sql.StartsWith("select") ? Convert.ToInt64(cmd.ExecuteScalar()) : cmd.ExecuteNonQuery();
        }
    }
}
