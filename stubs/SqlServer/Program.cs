// Stand-in for Microsoft SQL Server: SQL Server can't be had on this machine, so this small TDS server
// listens where the programs' DSN points (127.0.0.1, port 1433 by default), lets Mono's
// System.Data.SqlClient log on unchanged, and hands every statement to PostgreSQL through Npgsql.
// Settings (command line --name=value or environment variable SQLSTANDIN_NAME):
//   port (1433), pghost (127.0.0.1), pgport (5432), database (storeman: used when the login names none),
//   databasedir (the repository's Database/ folder: the spelling of result column names is taken from it),
//   trace (1: print each statement as sent to PostgreSQL).
using System.Net;
using System.Net.Sockets;

namespace StoreMan.Stubs.SqlServer;

sealed class Settings
{
    public int Port = 1433, PgPort = 5432;
    public string PgHost = "127.0.0.1", DefaultDatabase = "storeman", DatabaseDir;
    public bool Trace;

    public static Settings From(string[] args)
    {
        string Get(string name)
        {
            foreach (var a in args)
                if (a.StartsWith("--" + name + "=", StringComparison.OrdinalIgnoreCase)) return a.Substring(name.Length + 3);
            return Environment.GetEnvironmentVariable("SQLSTANDIN_" + name.ToUpperInvariant());
        }
        var s = new Settings();
        if (Get("port") is { } port) s.Port = int.Parse(port);
        if (Get("pgport") is { } pgport) s.PgPort = int.Parse(pgport);
        s.PgHost = Get("pghost") ?? s.PgHost;
        s.DefaultDatabase = Get("database") ?? s.DefaultDatabase;
        s.DatabaseDir = Get("databasedir") ?? FindDatabaseDir();
        s.Trace = Get("trace") == "1";
        return s;
    }

    static string FindDatabaseDir()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "Database")) && Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                return Path.Combine(dir.FullName, "Database");
        return Path.Combine(Directory.GetCurrentDirectory(), "Database");
    }
}

static class Program
{
    static void Main(string[] args)
    {
        var settings = Settings.From(args);
        var listener = new TcpListener(IPAddress.Loopback, settings.Port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{settings.Port}, PostgreSQL at {settings.PgHost}:{settings.PgPort}, names from {settings.DatabaseDir}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => { using (client) new Session(client, settings).Run(); }) { IsBackground = true }.Start();
        }
    }
}
