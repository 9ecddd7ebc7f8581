// Stand-in for the broker's back office gateway (TECHEXCEL and the fund transfer receiver), which can't be had
// here: the HTTP requests of FT.BackOfficeGateway (web/FT/BackOfficeGateway.cs) on a plain HttpListener.
//   GET  /balance?ClientId=C        -> {"status":true,"result":{"data":[{"ClientId":"C","NetWMrg":"1234.50"}]}}
//                                      (rupees; "-" for a client it has no balance for)
//   POST /withdrawal ClientId, Amount      withdrawal intimation: Amount (paise, negative) added to the balance
//   POST /fundtransfer/FW  fields of the fund transfer: Amount (rupees) taken off the client's balance
//   GET  /records                   -> what it received, as a JSON array of {path, fields}
// Balances are read at start from balances.txt beside it ("client rupees" a line), or from the file named by
// --balances / env BACKOFFICE_BALANCES; the address is --url / env BACKOFFICE_URL (default http://127.0.0.1:7500/).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

static class Program
{
    static readonly Dictionary<string, decimal> Balances = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
    static readonly List<object> Records = new List<object>();

    static void Main(string[] args)
    {
        string url = Environment.GetEnvironmentVariable("BACKOFFICE_URL") ?? "http://127.0.0.1:7500/";
        string file = Environment.GetEnvironmentVariable("BACKOFFICE_BALANCES") ?? Path.Combine(AppContext.BaseDirectory, "balances.txt");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--url") url = args[i + 1];
            else if (args[i] == "--balances") file = args[i + 1];
        }
        foreach (string line in File.ReadAllLines(file))
        {
            string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length == 2 && !f[0].StartsWith("#"))
                Balances[f[0]] = decimal.Parse(f[1], CultureInfo.InvariantCulture);
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Console.WriteLine("back office stand-in on " + url);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try
            {
                Serve(ctx);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                ctx.Response.StatusCode = 500;
                ctx.Response.Close();
            }
        }
    }

    static void Serve(HttpListenerContext ctx)
    {
        HttpListenerRequest req = ctx.Request;
        string path = req.Url.AbsolutePath.Trim('/').ToLowerInvariant();
        string reply;
        int status = 200;
        lock (Balances)
        {
            if (req.HttpMethod == "GET" && path == "balance")
            {
                string client = req.QueryString["ClientId"] ?? "";
                string bal = Balances.TryGetValue(client, out decimal b) ? b.ToString("0.00", CultureInfo.InvariantCulture) : "-";
                reply = JsonSerializer.Serialize(new { status = true, result = new { data = new[] { new { ClientId = client, NetWMrg = bal } } } });
            }
            else if (req.HttpMethod == "GET" && path == "records")
                reply = JsonSerializer.Serialize(Records);
            else if (req.HttpMethod == "POST" && (path == "withdrawal" || path.StartsWith("fundtransfer/")))
            {
                string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                Dictionary<string, string> fields = form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]);
                Records.Add(new { path = req.Url.AbsolutePath, fields });
                string client = form["ClientId"] ?? "";
                if (decimal.TryParse(form["Amount"], NumberStyles.Float, CultureInfo.InvariantCulture, out decimal amount)
                    && Balances.ContainsKey(client))
                    Balances[client] += path == "withdrawal" ? amount / 100 : -amount;
                reply = path == "withdrawal" ? "{\"status\":true}" : "SUCCESS";
            }
            else
            {
                status = 404;
                reply = "not found";
            }
        }
        Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + req.HttpMethod + " " + req.Url.PathAndQuery + " -> " + status);
        byte[] bytes = Encoding.UTF8.GetBytes(reply);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = reply.StartsWith("{") || reply.StartsWith("[") ? "application/json" : "text/plain";
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }
}
