// Stand-in for Microsoft SQL Server (see README): the program's start. It listens on 127.0.0.1 and
// answers TDS (Tds/*.cs) with the T-SQL engine on PostgreSQL (Engine/*.cs), which loads db/ when the
// database is empty. Settings: SqlServerStandIn.json beside the program, then the command line:
//   --port 14330 --pg "<Npgsql connection string>" --db <db folder> --user crms --password crms --database CRMS
using System.Text.Json;
using SqlServerStandIn.Tds;

namespace SqlServerStandIn
{
    static class Program
    {
        sealed class Settings
        {
            public int Port { get; set; } = 14330;
            public string Pg { get; set; }          // default: the project's PostgreSQL on 127.0.0.1:54329, database crms
            public string Db { get; set; }          // default: <repo>/db
            public string User { get; set; } = "crms";
            public string Password { get; set; } = "crms";
            public string Database { get; set; } = "CRMS";
        }

        static int Main(string[] args)
        {
            var s = new Settings();
            string file = Path.Combine(AppContext.BaseDirectory, "SqlServerStandIn.json");
            if (File.Exists(file))
                s = JsonSerializer.Deserialize<Settings>(File.ReadAllText(file),
                        new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
            for (int i = 0; i < args.Length; i += 2)
            {
                string v = i + 1 < args.Length ? args[i + 1] : null;
                switch (v == null ? "" : args[i])
                {
                    case "--port": s.Port = int.Parse(v); break;
                    case "--pg": s.Pg = v; break;
                    case "--db": s.Db = v; break;
                    case "--user": s.User = v; break;
                    case "--password": s.Password = v; break;
                    case "--database": s.Database = v; break;
                    default:
                        Console.Error.WriteLine("usage: SqlServerStandIn [--port N] [--pg \"<Npgsql connection string>\"] [--db <db folder>] " +
                                                "[--user U] [--password P] [--database D]");
                        return 2;
                }
            }
            string root = RepoRoot();
            s.Db ??= Path.Combine(root, "db");
            s.Pg ??= "Host=127.0.0.1;Port=54329;Username=postgres;Database=crms";

            var engine = new Engine.PgEngine(s.Pg, s.Db, s.User, s.Password);
            new TdsServer(engine, s.Port, s.Database).Run();
            return 0;
        }

        /// <summary>The repository root: the nearest folder above the current one, or above the program, holding CRMS.sln.</summary>
        static string RepoRoot()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "CRMS.sln"))) return d.FullName;
            return Directory.GetCurrentDirectory();
        }
    }
}
