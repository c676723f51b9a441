// Stands in for SQL Server (a TDS listener handing statements to PostgreSQL): the command line.
//   dotnet SqlServerStandIn.dll --port 1433 --pg "Host=127.0.0.1;Port=5433;Username=postgres" --load db
// --load DIR runs DIR/*.sql (batches split on GO lines) before listening; then it prints "ready".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        int port = 1433;
        string pg = "Host=127.0.0.1;Port=5432;Username=postgres", load = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            else if (args[i] == "--pg") pg = args[i + 1];
            else if (args[i] == "--load") load = args[i + 1];
        }
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Session.PgConn = pg;
        if (load != null && !Load(load)) return 1;

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start(100);
        Console.WriteLine("SQL Server stand-in ready on 127.0.0.1:" + port);
        Console.Out.Flush();
        while (true)
        {
            var c = listener.AcceptTcpClient();
            c.NoDelay = true;
            new Thread(() => new TdsConn(c).Run()) { IsBackground = true }.Start();
        }
    }

    // Runs every DIR/*.sql in name order as SQL Server's sqlcmd would: batches end at GO lines.
    static bool Load(string dir)
    {
        if (!Directory.Exists(dir)) { Console.Error.WriteLine("no such folder: " + dir); return false; }
        var s = new Session();
        var dbs = new HashSet<string>();
        s.OnUse = db => dbs.Add(db);
        string where = "";
        int errors = 0;
        s.Out.OnError = (n, msg) => { errors++; Console.Error.WriteLine(where + ": error " + n + ": " + msg); };
        foreach (var file in Directory.GetFiles(dir, "*.sql").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
        {
            var text = File.ReadAllText(file, Encoding.UTF8);
            // Only a bare GO ends a batch here; "GO 5" is not split, unlike sqlcmd, which repeats
            // the batch that many times.
            var batches = Regex.Split(text, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            int line = 1;
            foreach (var b in batches)
            {
                where = Path.GetFileName(file) + " (batch at line " + line + ")";
                line += b.Count(ch => ch == '\n');
                if (b.Trim().Length == 0) continue;
                s.Batch(b, null);
                s.Out.Take();
            }
        }
        foreach (var db in dbs)
        {
            try { s.Use(db); s.FixIdentity(null); } catch (Exception e) { Console.Error.WriteLine(db + ": " + e.Message); }
        }
        s.Pg?.Dispose();
        Console.WriteLine("loaded " + dir + (errors > 0 ? " with " + errors + " errors" : ""));
        return true;
    }
}
