// Stand-in for Microsoft SQL Server (see README): the T-SQL engine on PostgreSQL. Opens the database,
// creates the helper functions and the catalog of declared T-SQL types, and loads db/ into an empty database.
using Npgsql;

namespace SqlServerStandIn.Engine
{
    public sealed class PgEngine : IEngine
    {
        readonly string _user, _password;
        internal readonly string Pg;
        internal readonly Catalog Catalog;

        public PgEngine(string pgConnectionString, string dbFolder, string user, string password)
        {
            Pg = new NpgsqlConnectionStringBuilder(pgConnectionString) { IncludeErrorDetail = true }.ConnectionString;
            _user = user; _password = password;
            CreateDatabaseIfMissing();
            using (var c = new NpgsqlConnection(Pg))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(Setup, c)) cmd.ExecuteNonQuery();
                Catalog = new Catalog();
                Catalog.Reload(c);
                bool empty;
                using (var cmd = new NpgsqlCommand("SELECT NOT EXISTS (SELECT 1 FROM pg_tables WHERE schemaname = 'public' AND tablename NOT LIKE '\\_tsql\\_%')", c))
                    empty = (bool)cmd.ExecuteScalar();
                if (empty && dbFolder != null && Directory.Exists(dbFolder)) Load(dbFolder);
            }
        }

        void CreateDatabaseIfMissing()
        {
            var b = new NpgsqlConnectionStringBuilder(Pg);
            string db = b.Database;
            b.Database = "postgres"; b.Pooling = false;
            using var c = new NpgsqlConnection(b.ConnectionString);
            c.Open();
            using var q = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = $1", c) { Parameters = { new NpgsqlParameter { Value = db } } };
            if (q.ExecuteScalar() == null)
                using (var cmd = new NpgsqlCommand("CREATE DATABASE \"" + db.Replace("\"", "\"\"") + "\" ENCODING 'UTF8' TEMPLATE template0", c)) cmd.ExecuteNonQuery();
        }

        /// <summary>db/tables, db/procedures, db/seed: files in ordinal name order, one batch per file ('GO' lines split).</summary>
        void Load(string folder)
        {
            using var s = (Session)OpenSession("CRMS", _user);
            foreach (var sub in new[] { "tables", "procedures", "seed" })
            {
                string dir = Path.Combine(folder, sub);
                if (!Directory.Exists(dir)) continue;
                foreach (var file in Directory.GetFiles(dir, "*.sql").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
                    foreach (var batch in System.Text.RegularExpressions.Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$",
                                 System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {
                        if (batch.Trim().Length == 0) continue;
                        foreach (var r in s.ExecuteBatch(batch, Array.Empty<SqlParam>(), new ExecOptions()))
                            if (r is SqlError e) Console.Error.WriteLine($"db/{sub}/{Path.GetFileName(file)}: error {e.Number}: {e.Message}");
                    }
            }
        }

        /// <summary>BACKUP DATABASE: the whole database written to the file by pg_dump (custom format).</summary>
        public void Backup(string file)
        {
            // The file is a PostgreSQL custom-format archive, not SQL Server's backup format, so
            // only Restore below can read it.
            var (code, err) = PgTool("pg_dump", null, [.. Connection(), "-Fc", "-f", file]);
            if (code != 0) throw new TsqlException(3201, $"Cannot open backup device '{file}'. {err}");
        }

        /// <summary>RESTORE DATABASE: the database emptied and put back from the file in one transaction
        /// (pg_restore's script run by psql), then the catalog read again.</summary>
        public void Restore(string file)
        {
            var (code, script) = PgTool("pg_restore", null, ["-f", "-", file]);
            if (code != 0) throw new TsqlException(3013, $"RESTORE DATABASE is terminating abnormally. {script}");
            (code, var err) = PgTool("psql", script, [.. Connection(), "-q", "-X", "-1", "-v", "ON_ERROR_STOP=1", "-c", "DROP SCHEMA public CASCADE", "-c", "CREATE SCHEMA public", "-f", "-"]);
            if (code != 0) throw new TsqlException(3013, $"RESTORE DATABASE is terminating abnormally. {err}");
            using var c = new NpgsqlConnection(Pg);
            c.Open();
            Catalog.Reload(c);
        }

        string[] Connection()
        {
            var b = new NpgsqlConnectionStringBuilder(Pg);
            return ["-h", b.Host, "-p", b.Port.ToString(), "-U", b.Username, "-d", b.Database];
        }

        /// <summary>Runs a PostgreSQL client program (the newest under /usr/lib/postgresql, else on the PATH);
        /// returns its exit code and its output (pg_restore -f -) or its errors.</summary>
        (int, string) PgTool(string tool, string input, string[] args)
        {
            var b = new NpgsqlConnectionStringBuilder(Pg);
            string bin = Directory.Exists("/usr/lib/postgresql")
                ? Directory.GetDirectories("/usr/lib/postgresql").Select(d => Path.Combine(d, "bin", tool)).Where(File.Exists)
                      .OrderBy(p => int.TryParse(Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(p))), out var v) ? v : 0).LastOrDefault()
                : null;
            var psi = new System.Diagnostics.ProcessStartInfo(bin ?? tool)
            { RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = input != null, UseShellExecute = false };
            foreach (var a in args) psi.ArgumentList.Add(a);
            if (!string.IsNullOrEmpty(b.Password)) psi.Environment["PGPASSWORD"] = b.Password;
            using var p = System.Diagnostics.Process.Start(psi);
            var stdout = p.StandardOutput.ReadToEndAsync();
            var stderr = p.StandardError.ReadToEndAsync();
            if (input != null) { p.StandardInput.Write(input); p.StandardInput.Close(); }
            p.WaitForExit();
            return (p.ExitCode, tool == "pg_restore" && p.ExitCode == 0 ? stdout.Result : stderr.Result);
        }

        /// <summary>
        /// Only the single login given to the constructor is accepted; SQL Server checks against
        /// its own set of logins.
        /// </summary>
        public bool CheckLogin(string user, string password) =>
            string.Equals(user, _user, StringComparison.OrdinalIgnoreCase) && password == _password;

        /// <summary>
        /// The database and user arguments are ignored: every session runs against the one
        /// PostgreSQL database with the same rights. SQL Server instead sets the session's database
        /// context and permissions from them.
        /// </summary>
        public ISession OpenSession(string database, string user) => new Session(this);

        /// <summary>
        /// These helpers differ from SQL Server in places. tsql_str ignores the style for numbers,
        /// while CONVERT honours float styles. Style 126 always writes milliseconds, while SQL
        /// Server drops them when they are zero. tsql_isnumeric rejects currency signs and
        /// thousands separators, which ISNUMERIC accepts.
        /// </summary>
        const string Setup = @"
DO $$ BEGIN CREATE COLLATION tsql_ci (provider = icu, locale = 'und-u-ks-level2', deterministic = false); EXCEPTION WHEN duplicate_object THEN NULL; END $$;
DO $$ DECLARE ops text[] := ARRAY['=', '<>', '<', '>', '<=', '>=']; i int; t text; BEGIN
  -- SQL Server compares a string with a number (or a date) by converting the string to the number (date)
  FOR i IN 1..6 LOOP FOREACH t IN ARRAY ARRAY['smallint', 'integer', 'bigint', 'numeric', 'timestamp'] LOOP
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = ops[i] AND oprleft = 'text'::regtype AND oprright = t::regtype) THEN
      EXECUTE format('CREATE FUNCTION tsql_cmp%s_t_%s(a text, b %s) RETURNS boolean LANGUAGE sql IMMUTABLE AS $f$ SELECT CAST(a AS %s) %s b $f$', i, t, t, t, ops[i]);
      EXECUTE format('CREATE OPERATOR %s (LEFTARG = text, RIGHTARG = %s, FUNCTION = tsql_cmp%s_t_%s)', ops[i], t, i, t);
      EXECUTE format('CREATE FUNCTION tsql_cmp%s_%s_t(a %s, b text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $f$ SELECT a %s CAST(b AS %s) $f$', i, t, t, ops[i], t);
      EXECUTE format('CREATE OPERATOR %s (LEFTARG = %s, RIGHTARG = text, FUNCTION = tsql_cmp%s_%s_t)', ops[i], t, i, t);
    END IF; END LOOP; END LOOP; END $$;
DO $$ BEGIN
  -- '+' of two strings whose types the translator could not see (temp tables): concatenation
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
  END IF; END $$;
DO $$ BEGIN
  -- a datetime plus a number: that many days later
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'timestamp'::regtype AND oprright = 'integer'::regtype) THEN
    CREATE FUNCTION tsql_ts_plus_days(a timestamp, b integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $f$ SELECT a + b * interval '1 day' $f$;
    CREATE OPERATOR + (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = tsql_ts_plus_days);
  END IF; END $$;
CREATE TABLE IF NOT EXISTS _tsql_columns (tbl text, col text, ord int, typ text, nullable boolean, is_identity boolean, is_key boolean, PRIMARY KEY (tbl, col));
CREATE TABLE IF NOT EXISTS _tsql_procs (name text PRIMARY KEY, body text);
CREATE OR REPLACE FUNCTION tsql_str(v text, style int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v $$;
CREATE OR REPLACE FUNCTION tsql_str(v integer, style int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v::text $$;
CREATE OR REPLACE FUNCTION tsql_str(v bigint, style int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v::text $$;
CREATE OR REPLACE FUNCTION tsql_str(v numeric, style int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v::text $$;
CREATE OR REPLACE FUNCTION tsql_str(v double precision, style int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT v::text $$;
CREATE OR REPLACE FUNCTION tsql_str(v uuid, style int) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT upper(v::text) $$;
CREATE OR REPLACE FUNCTION tsql_str(v timestamp, style int) RETURNS text LANGUAGE sql IMMUTABLE AS $$
SELECT CASE coalesce(style, 0)
  WHEN 1 THEN to_char(v, 'MM/DD/YY') WHEN 101 THEN to_char(v, 'MM/DD/YYYY')
  WHEN 2 THEN to_char(v, 'YY.MM.DD') WHEN 102 THEN to_char(v, 'YYYY.MM.DD')
  WHEN 3 THEN to_char(v, 'DD/MM/YY') WHEN 103 THEN to_char(v, 'DD/MM/YYYY')
  WHEN 4 THEN to_char(v, 'DD.MM.YY') WHEN 104 THEN to_char(v, 'DD.MM.YYYY')
  WHEN 5 THEN to_char(v, 'DD-MM-YY') WHEN 105 THEN to_char(v, 'DD-MM-YYYY')
  WHEN 8 THEN to_char(v, 'HH24:MI:SS') WHEN 108 THEN to_char(v, 'HH24:MI:SS')
  WHEN 10 THEN to_char(v, 'MM-DD-YY') WHEN 110 THEN to_char(v, 'MM-DD-YYYY')
  WHEN 11 THEN to_char(v, 'YY/MM/DD') WHEN 111 THEN to_char(v, 'YYYY/MM/DD')
  WHEN 12 THEN to_char(v, 'YYMMDD') WHEN 112 THEN to_char(v, 'YYYYMMDD')
  WHEN 14 THEN to_char(v, 'HH24:MI:SS:MS') WHEN 114 THEN to_char(v, 'HH24:MI:SS:MS')
  WHEN 20 THEN to_char(v, 'YYYY-MM-DD HH24:MI:SS') WHEN 120 THEN to_char(v, 'YYYY-MM-DD HH24:MI:SS')
  WHEN 21 THEN to_char(v, 'YYYY-MM-DD HH24:MI:SS.MS') WHEN 121 THEN to_char(v, 'YYYY-MM-DD HH24:MI:SS.MS')
  WHEN 23 THEN to_char(v, 'YYYY-MM-DD') WHEN 126 THEN to_char(v, 'YYYY-MM-DD""T""HH24:MI:SS.MS')
  ELSE to_char(v, 'Mon ') || lpad(to_char(v, 'FMDD'), 2) || to_char(v, ' YYYY ') || lpad(to_char(v, 'FMHH12'), 2) || to_char(v, ':MIAM') END $$;
CREATE OR REPLACE FUNCTION tsql_datediff(p text, a timestamp, b timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
SELECT CAST(CASE p
  WHEN 'year' THEN extract(year FROM b) - extract(year FROM a)
  WHEN 'quarter' THEN (extract(year FROM b) - extract(year FROM a)) * 4 + extract(quarter FROM b) - extract(quarter FROM a)
  WHEN 'month' THEN (extract(year FROM b) - extract(year FROM a)) * 12 + extract(month FROM b) - extract(month FROM a)
  WHEN 'week' THEN ((b::date - extract(dow FROM b)::int) - (a::date - extract(dow FROM a)::int)) / 7
  WHEN 'hour' THEN extract(epoch FROM date_trunc('hour', b) - date_trunc('hour', a)) / 3600
  WHEN 'minute' THEN extract(epoch FROM date_trunc('minute', b) - date_trunc('minute', a)) / 60
  WHEN 'second' THEN extract(epoch FROM date_trunc('second', b) - date_trunc('second', a))
  WHEN 'millisecond' THEN extract(epoch FROM b - a) * 1000
  ELSE b::date - a::date END AS int) $$;
-- dates given as strings (CONVERT(char(10), ..., 21)): SQL Server converts them to datetime
CREATE OR REPLACE FUNCTION tsql_datediff(p text, a text, b text) RETURNS int LANGUAGE sql IMMUTABLE AS $$
SELECT tsql_datediff(p, a::timestamp, b::timestamp) $$;
CREATE OR REPLACE FUNCTION tsql_dateadd(p text, n numeric, d timestamp) RETURNS timestamp(3) LANGUAGE sql IMMUTABLE AS $$
SELECT CASE p
  WHEN 'year' THEN d + make_interval(years => trunc(n)::int) WHEN 'quarter' THEN d + make_interval(months => 3 * trunc(n)::int)
  WHEN 'month' THEN d + make_interval(months => trunc(n)::int) WHEN 'week' THEN d + make_interval(days => 7 * trunc(n)::int)
  WHEN 'hour' THEN d + make_interval(hours => trunc(n)::int) WHEN 'minute' THEN d + make_interval(mins => trunc(n)::int)
  WHEN 'second' THEN d + make_interval(secs => trunc(n)) WHEN 'millisecond' THEN d + make_interval(secs => trunc(n) / 1000)
  ELSE d + make_interval(days => trunc(n)::int) END $$;
CREATE OR REPLACE FUNCTION tsql_datepart(p text, d timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
SELECT CAST(CASE p WHEN 'dow' THEN date_part('dow', d) + 1
  WHEN 'week' THEN (date_part('doy', d)::int + date_part('dow', date_trunc('year', d))::int - 1) / 7 + 1
  WHEN 'millisecond' THEN mod(date_part('milliseconds', d)::int, 1000)
  ELSE date_part(p, d) END AS int) $$;
CREATE OR REPLACE FUNCTION tsql_charindex(sub text, s text, start int) RETURNS int LANGUAGE sql IMMUTABLE AS $$
SELECT CASE WHEN strpos(substr(s, greatest(start, 1)), sub) = 0 THEN 0 ELSE strpos(substr(s, greatest(start, 1)), sub) + greatest(start, 1) - 1 END $$;
CREATE OR REPLACE FUNCTION tsql_isnumeric(v text) RETURNS int LANGUAGE sql IMMUTABLE AS $$
SELECT CASE WHEN v ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END $$;
";
    }

    sealed class CatColumn
    {
        public string Table, Name; public TsqlType Type; public bool Nullable, Identity, Key;
    }

    sealed class CatTable { public string Name; public List<CatColumn> Columns = new List<CatColumn>(); public CatColumn Identity => Columns.FirstOrDefault(c => c.Identity); }

    /// <summary>The declared T-SQL columns of every table, and PostgreSQL's (table oid, attnum) of each.</summary>
    sealed class Catalog
    {
        readonly object _lock = new object();
        Dictionary<string, CatTable> _tables = new Dictionary<string, CatTable>();
        Dictionary<(uint, short), CatColumn> _byAttr = new Dictionary<(uint, short), CatColumn>();
        Dictionary<string, bool> _stringCols = new Dictionary<string, bool>(), _numberCols = new Dictionary<string, bool>();
        Dictionary<string, string[]> _funcs = new Dictionary<string, string[]>();

        public void Reload(NpgsqlConnection c)
        {
            var tables = new Dictionary<string, CatTable>();
            using (var cmd = new NpgsqlCommand("SELECT tbl, col, ord, typ, nullable, is_identity, is_key FROM _tsql_columns ORDER BY tbl, ord", c))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                {
                    string t = r.GetString(0);
                    if (!tables.TryGetValue(t, out var tab)) tables[t] = tab = new CatTable { Name = t };
                    tab.Columns.Add(new CatColumn { Table = t, Name = r.GetString(1), Type = Types.Parse(r.GetString(3)), Nullable = r.GetBoolean(4), Identity = r.GetBoolean(5), Key = r.GetBoolean(6) });
                }
            var byAttr = new Dictionary<(uint, short), CatColumn>();
            using (var cmd = new NpgsqlCommand("SELECT c.oid, c.relname, a.attnum, a.attname FROM pg_class c JOIN pg_attribute a ON a.attrelid = c.oid WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v') AND a.attnum > 0", c))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                    if (tables.TryGetValue(r.GetString(1), out var tab))
                    {
                        var col = tab.Columns.FirstOrDefault(x => x.Name.Equals(r.GetString(3), StringComparison.OrdinalIgnoreCase));
                        if (col != null) byAttr[((uint)r.GetValue(0), r.GetInt16(2))] = col;
                    }
            var strings = new Dictionary<string, bool>();
            var numbers = new Dictionary<string, bool>();
            foreach (var col in tables.Values.SelectMany(t => t.Columns))
            {
                string k = col.Name.ToLowerInvariant();
                bool s = Types.IsString(col.Type.Name);
                strings[k] = strings.TryGetValue(k, out var prev) ? prev && s : s;
                bool n = Types.IsNumber(col.Type.Name);
                numbers[k] = numbers.TryGetValue(k, out var prevN) ? prevN && n : n;
            }
            var funcs = new Dictionary<string, string[]>();
            using (var cmd = new NpgsqlCommand("SELECT proname, proargtypes::regtype[]::text[] FROM pg_proc WHERE pronamespace = 'public'::regnamespace AND proname NOT LIKE 'tsql\\_%'", c))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) funcs[r.GetString(0)] = (string[])r.GetValue(1);
            lock (_lock) { _tables = tables; _byAttr = byAttr; _stringCols = strings; _numberCols = numbers; _funcs = funcs; }
        }

        public CatTable Table(string lowerName) { lock (_lock) return _tables.TryGetValue(lowerName, out var t) ? t : null; }
        public CatColumn Column(uint tableOid, short attnum) { lock (_lock) return _byAttr.TryGetValue((tableOid, attnum), out var c) ? c : null; }
        public string[] FunctionArgs(string lowerName) { lock (_lock) return _funcs.TryGetValue(lowerName, out var a) ? a : null; }
        public bool IsNumberColumn(string name) { lock (_lock) return _numberCols.TryGetValue(name.ToLowerInvariant(), out var n) && n; }
        public bool IsStringColumn(string name) { lock (_lock) return _stringCols.TryGetValue(name.ToLowerInvariant(), out var s) && s; }
    }
}
