// Stand-in for Microsoft SQL Server (see README): one client connection speaking TDS 7.4 as
// System.Data.SqlClient does: PRELOGIN (no encryption), LOGIN7, SQL batches, RPC (sp_executesql,
// stored procedures), transaction manager requests and attention; results go out as TDS tokens.
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn.Tds
{
    sealed class TdsConnection
    {
        // packet types
        const byte PktBatch = 1, PktRpc = 3, PktAttention = 6, PktTransaction = 14, PktLogin7 = 16, PktPrelogin = 18;
        // tokens
        const byte TokColMetadata = 0x81, TokTabName = 0xA4, TokColInfo = 0xA5, TokError = 0xAA, TokInfo = 0xAB,
            TokReturnValue = 0xAC, TokLoginAck = 0xAD, TokRow = 0xD1, TokEnvChange = 0xE3, TokReturnStatus = 0x79,
            TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
        // DONE status and current command
        const int DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttn = 0x20;
        const int CmdSelect = 0xC1, CmdChange = 0xC3;
        // ENVCHANGE types
        const byte EnvDatabase = 1, EnvLanguage = 2, EnvPacketSize = 4, EnvCollation = 7,
            EnvBeginTran = 8, EnvCommitTran = 9, EnvRollbackTran = 10;

        static readonly string ServerName = Environment.MachineName;

        readonly TcpClient _client;
        readonly NetworkStream _net;
        readonly IEngine _engine;
        readonly TdsWriter _w;
        readonly string _defaultDatabase;
        ISession _session;
        string _database, _user;

        bool _fmtOnly, _browse;      // SET FMTONLY / SET NO_BROWSETABLE of this connection
        long _toldTransaction;       // transaction descriptor the client was last told (0 = none)
        (int status, int cmd, long count)? _pendingDone;

        readonly object _sync = new object();
        bool _busy;
        volatile bool _cancel;       // attention received while a request runs

        public TdsConnection(TcpClient client, IEngine engine, ushort spid, string defaultDatabase)
        {
            _client = client;
            _net = client.GetStream();
            _engine = engine;
            _defaultDatabase = defaultDatabase;
            _w = new TdsWriter(_net) { Spid = spid };
        }

        public void Run()
        {
            Task current = Task.CompletedTask;
            try
            {
                if (!Login()) return;
                while (true)
                {
                    var m = TdsMessage.Read(_net);
                    if (m == null) break;
                    if (m.Type == PktAttention)
                    {
                        lock (_sync)
                        {
                            if (_busy) _cancel = true;
                            else AttentionAck();
                        }
                        continue;
                    }
                    current.Wait();
                    lock (_sync) { _busy = true; _cancel = false; }
                    current = Task.Run(() => Execute(m));
                }
            }
            catch (Exception ex) when (ex is IOException or SocketException or ObjectDisposedException) { }
            catch (Exception ex) { Console.Error.WriteLine($"tds {_w.Spid}: {ex}"); }
            finally
            {
                try { current.Wait(); } catch { }
                try { _session?.Dispose(); } catch { }
                _client.Close();
            }
        }

        void AttentionAck()
        {
            Done(TokDone, DoneAttn, 0, 0);
            _w.Flush();
        }

        void Execute(TdsMessage m)
        {
            try
            {
                // A reset whose keep-transaction bit (0x10) is also set is ignored entirely. SQL
                // Server resets the session in that case and keeps only the open transaction.
                if ((m.Status & 0x08) != 0 && (m.Status & 0x10) == 0) ResetConnection();
                switch (m.Type)
                {
                    case PktBatch: Batch(m.Data); break;
                    case PktRpc: Rpc(m.Data); break;
                    case PktTransaction: TransactionRequest(m.Data); break;
                    default: throw new NotSupportedException($"TDS packet type {m.Type} is not supported");
                }
            }
            catch (Exception ex) when (ex is IOException or SocketException or ObjectDisposedException)
            {
                _client.Close();   // the client is gone: the read loop ends too
            }
            catch (Exception ex)
            {
                if (!_cancel)
                {
                    _pendingDone = null;
                    Error(new SqlError { Message = ex.Message });
                    Done(TokDone, DoneError, 0, 0);
                    _w.Flush();
                }
            }
            finally
            {
                lock (_sync)
                {
                    _busy = false;
                    if (_cancel) { _cancel = false; _pendingDone = null; AttentionAck(); }
                }
            }
        }

        /// <summary>sp_reset_connection, which the client's pool asks for in a packet header.</summary>
        void ResetConnection()
        {
            try { if (_session.InTransaction) _session.Rollback(); } catch { }
            _session.Dispose();
            _session = _engine.OpenSession(_database, _user);
            _fmtOnly = _browse = false;
            _toldTransaction = 0;
        }

        // ---------------- PRELOGIN and LOGIN7 ----------------

        bool Login()
        {
            var m = TdsMessage.Read(_net);
            if (m == null) return false;
            if (m.Type == PktPrelogin)
            {
                // VERSION 11.0.2100, ENCRYPTION = NOT_SUP, INSTOPT = 0, THREADID (empty), MARS = 0
                byte[] options = { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF };
                // Encryption is answered as not supported, so the login packet and everything
                // after it travel unencrypted. SQL Server encrypts at least the login packet when
                // the client supports encryption.
                _w.PacketType = 4;
                _w.Bytes(options);
                _w.Bytes(new byte[] { 11, 0, 0x08, 0x34, 0, 0, 2, 0, 0 });
                _w.Flush();
                m = TdsMessage.Read(_net);
                if (m == null) return false;
            }
            if (m.Type != PktLogin7) return false;

            var d = m.Data;
            var r = new TdsReader(d, 8);
            int packetSize = r.Int();
            string Field(int at, bool password = false)
            {
                int ib = BitConverter.ToUInt16(d, at), cch = BitConverter.ToUInt16(d, at + 2);
                var b = d.AsSpan(ib, cch * 2).ToArray();
                if (password)   // TDS password scrambling: XOR 0xA5, then swap the nibbles
                    for (int i = 0; i < b.Length; i++) { int x = b[i] ^ 0xA5; b[i] = (byte)((x << 4 | x >> 4) & 0xFF); }
                return Encoding.Unicode.GetString(b);
            }
            _user = Field(40);
            string password = Field(44, true);
            _database = Field(68);
            if (_database.Length == 0) _database = _defaultDatabase;

            if (!_engine.CheckLogin(_user, password))
            {
                Error(new SqlError { Number = 18456, State = 1, Severity = 14, Message = $"Login failed for user '{_user}'." });
                Done(TokDone, DoneError, 0, 0);
                _w.Flush();
                return false;
            }
            try { _session = _engine.OpenSession(_database, _user); }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"tds {_w.Spid}: cannot open a session: {ex.Message}");
                Error(new SqlError { Number = 4060, State = 1, Severity = 11,
                    Message = $"Cannot open database \"{_database}\" requested by the login. The login failed." });
                Done(TokDone, DoneError, 0, 0);
                _w.Flush();
                return false;
            }

            packetSize = packetSize < 512 ? 4096 : Math.Min(packetSize, 32767);
            EnvChange(EnvDatabase, _database, "master");
            Info(5701, $"Changed database context to '{_database}'.");
            _w.Token(TokEnvChange, t => { t.Byte(EnvCollation); t.Byte(5); t.Bytes(TdsType.DefaultCollation); t.Byte(0); });
            EnvChange(EnvLanguage, "us_english", "");
            Info(5703, "Changed language setting to us_english.");
            _w.Token(TokLoginAck, t =>
            {
                t.Byte(1);                                   // SQL_TSQL
                t.Bytes(new byte[] { 0x74, 0, 0, 0x04 });    // TDS 7.4
                t.BVarChar("Microsoft SQL Server");
                t.Bytes(new byte[] { 11, 0, 0x08, 0x34 });   // 11.0.2100
            });
            EnvChange(EnvPacketSize, packetSize.ToString(), "4096");
            Done(TokDone, 0, 0, 0);
            _w.Flush();
            _w.PacketSize = packetSize;
            return true;
        }

        // ---------------- requests ----------------

        static readonly Regex LeadingSet = new Regex(@"^\s*SET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\s*;?", RegexOptions.IgnoreCase);
        static readonly Regex TrailingSet = new Regex(@"\s*SET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\s*;?\s*$", RegexOptions.IgnoreCase);

        /// <summary>Takes the SET FMTONLY / NO_BROWSETABLE statements that SqlCommand puts around the text
        /// for CommandBehavior.SchemaOnly / KeyInfo: leading ones apply now, trailing ones are returned.</summary>
        List<Match> StripOptions(ref string sql)
        {
            for (Match m; (m = LeadingSet.Match(sql)).Success; sql = sql.Substring(m.Length)) ApplyOption(m);
            var trailing = new List<Match>();
            for (Match m; (m = TrailingSet.Match(sql)).Success; sql = sql.Substring(0, m.Index)) trailing.Insert(0, m);
            return trailing;
        }

        void ApplyOption(Match m)
        {
            bool on = m.Groups[2].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
            if (m.Groups[1].Value.Equals("FMTONLY", StringComparison.OrdinalIgnoreCase)) _fmtOnly = on; else _browse = on;
        }

        ExecOptions Options => new ExecOptions { SchemaOnly = _fmtOnly };

        void Batch(byte[] data)
        {
            var r = new TdsReader(data);
            r.AllHeaders();
            string sql = r.Unicode((r.Length - r.Pos) / 2);
            var after = StripOptions(ref sql);
            bool ok = string.IsNullOrWhiteSpace(sql)
                || Results(() => _session.ExecuteBatch(sql, Array.Empty<SqlParam>(), Options), false, out _, out _, out _);
            foreach (var m in after) ApplyOption(m);
            if (!ok) return;
            SyncTransaction();
            var done = _pendingDone ?? (0, 0, 0L);
            _pendingDone = null;
            Done(TokDone, done.status, done.cmd, done.count);
            _w.Flush();
        }

        sealed class RpcCall
        {
            public string Name;
            public int ProcId;
            public List<(SqlParam p, TdsType type, bool isDefault)> Params = new();
        }

        void Rpc(byte[] data)
        {
            var r = new TdsReader(data);
            r.AllHeaders();
            var calls = new List<RpcCall>();
            while (!r.AtEnd)
            {
                var call = new RpcCall();
                int nameLen = r.UShort();
                if (nameLen == 0xFFFF) call.ProcId = r.UShort(); else call.Name = r.Unicode(nameLen);
                r.UShort();   // option flags
                while (!r.AtEnd && r.Peek() is not (0xFF or 0xFE or 0x80))
                {
                    string name = r.BVarChar();
                    byte status = r.Byte();
                    var type = TdsType.Read(r);
                    var p = new SqlParam { Name = name, TypeName = type.SqlName, IsOutput = (status & 1) != 0, Value = type.ReadValue(r) };
                    call.Params.Add((p, type, (status & 2) != 0));
                }
                calls.Add(call);
                if (!r.AtEnd) r.Byte();   // batch flag between RPCs
            }
            for (int i = 0; i < calls.Count; i++)
                if (!Call(calls[i], i == calls.Count - 1)) return;
            _w.Flush();
        }

        /// <summary>Runs one RPC; false when cancelled by attention.</summary>
        bool Call(RpcCall call, bool last)
        {
            var ps = call.Params;
            string name = call.Name?.Trim() ?? "";
            bool ok, error;
            int? status;
            List<SqlParam> outputs;
            // Among the well-known procedure ids, only 10 is served. Any other id, such as those
            // SQL Server has for sp_prepare or sp_execute, ends the request with an error.
            if (call.ProcId == 10 || name.Split('.').Last().Trim('[', ']').Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string sql = ps.Count > 0 ? ps[0].p.Value as string ?? "" : "";
                // The parameter-definition string in the second argument is skipped, and each
                // parameter keeps the type from its own TDS metadata. SQL Server instead declares
                // the parameters from that string.
                var args = ps.Skip(2).Select(x => x.p).ToList();
                // SET options inside sp_executesql last until it ends (SqlCommand puts them there
                // for SchemaOnly / KeyInfo with parameters)
                var saved = (_fmtOnly, _browse);
                StripOptions(ref sql);
                ok = Results(() => _session.ExecuteBatch(sql, args, Options), true, out error, out status, out outputs);
                (_fmtOnly, _browse) = saved;
            }
            else if (call.ProcId != 0) throw new NotSupportedException($"RPC procedure id {call.ProcId} is not supported");
            else
            {
                // a parameter sent as "default" (null Value) is left out: the procedure's default applies
                var args = ps.Where(x => !x.isDefault || x.p.IsOutput).Select(x => x.p).ToList();
                ok = Results(() => _session.ExecuteProcedure(name, args, Options), true, out error, out status, out outputs);
            }
            _pendingDone = null;
            if (!ok) return false;

            _w.Byte(TokReturnStatus);
            _w.Int(status ?? 0);
            foreach (var o in outputs)
            {
                string oname = o.Name ?? "";
                int ordinal = ps.FindIndex(x => string.Equals(x.p.Name.TrimStart('@'), oname.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                var type = ordinal >= 0 ? ps[ordinal].type : TdsType.ForValue(o.Value);
                var t = new TdsWriter(null);
                try
                {
                    t.Byte(TokReturnValue);
                    t.UShort(Math.Max(ordinal, 0));
                    t.BVarChar(ordinal >= 0 ? ps[ordinal].p.Name : oname.StartsWith("@") ? oname : "@" + oname);
                    t.Byte(1);          // output parameter
                    t.Int(0);           // user type
                    t.UShort(1);        // flags: nullable
                    type.Write(t);
                    type.WriteValue(t, o.Value);
                    t.CopyTo(_w);
                }
                catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException)
                {
                    Error(new SqlError { Number = 8114, Message = $"Error converting output parameter {oname} to {type.SqlName}: {ex.Message}" });
                    error = true;
                }
            }
            SyncTransaction();
            Done(TokDoneProc, (error ? DoneError : 0) | (last ? 0 : DoneMore), 0, 0);
            return true;
        }

        /// <summary>Writes the results of a batch (DONE tokens, the last one held back in _pendingDone)
        /// or of a procedure (DONEINPROC); false when cancelled by attention.</summary>
        bool Results(Func<IEnumerable<ExecResult>> run, bool inProc, out bool error, out int? status, out List<SqlParam> outputs)
        {
            error = false;
            status = null;
            outputs = new List<SqlParam>();
            IEnumerator<ExecResult> e = null;
            try
            {
                while (true)
                {
                    if (_cancel) return false;
                    ExecResult x;
                    try
                    {
                        e ??= run().GetEnumerator();
                        if (!e.MoveNext()) break;
                        x = e.Current;
                    }
                    catch (Exception ex) when (ex is not (IOException or SocketException))
                    {
                        x = new SqlError { Message = ex.Message };
                        e ??= Enumerable.Empty<ExecResult>().GetEnumerator();   // run() itself threw: nothing follows
                    }
                    switch (x)
                    {
                        case ResultSet rs:
                            if (rs.Columns.Count == 0) break;
                            FlushPendingDone();
                            if (!WriteResultSet(rs, out var bad)) return false;
                            if (bad != null) { ReportError(bad, inProc); error = true; return true; }
                            StatementDone(inProc, DoneCount, CmdSelect, rs.Rows.Count);
                            break;
                        case RowCount rc:
                            FlushPendingDone();
                            StatementDone(inProc, DoneCount, CmdChange, rc.Count);
                            break;
                        case ReturnStatus st: status = st.Value; break;
                        case OutputValue ov: outputs.Add(ov.Param); break;
                        case SqlError err:   // the engine ends the batch after it, or goes on where SQL Server would
                            ReportError(err, inProc);
                            error = true;
                            break;
                    }
                }
                return true;
            }
            finally { e?.Dispose(); }
        }

        void ReportError(SqlError err, bool inProc)
        {
            FlushPendingDone();
            Error(err);
            if (inProc) Done(TokDoneInProc, DoneError | DoneMore, 0, 0);
            else _pendingDone = (DoneError, 0, 0);
        }

        void StatementDone(bool inProc, int status, int cmd, long count)
        {
            if (inProc) Done(TokDoneInProc, status | DoneMore, cmd, count);
            else _pendingDone = (status, cmd, count);
        }

        void FlushPendingDone()
        {
            if (_pendingDone is { } d) Done(TokDone, d.status | DoneMore, d.cmd, d.count);
            _pendingDone = null;
        }

        /// <summary>Writes a result set; false when cancelled by attention. A value that does not fit its
        /// column's type ends the rows with an error (each row is built apart, so the stream stays whole).</summary>
        bool WriteResultSet(ResultSet rs, out SqlError bad)
        {
            bad = null;
            var cols = rs.Columns;
            var types = new TdsType[cols.Count];
            _w.Byte(TokColMetadata);
            _w.UShort(cols.Count);
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i];
                // a column is sent NOT NULL only when no row holds a NULL in it
                bool nullable = c.Nullable || rs.Rows.Any(row => row[i] == null || row[i] is DBNull);
                types[i] = TdsType.ForColumn(c, rs.Rows.Select(row => row[i]));
                if (!nullable) types[i] = types[i].NotNull();
                // updateability "unknown" (2) for a table column: SqlClient reports 0 as read-only
                bool updateable = c.BaseTable != null && !c.IsIdentity && !c.IsExpression;
                int flags = (nullable ? 0x1 : 0) | (updateable ? 0x8 : 0) | (c.IsIdentity ? 0x10 : 0)
                          | (c.IsExpression ? 0x20 : 0);
                _w.Int(0);
                _w.UShort(flags);
                types[i].Write(_w);
                _w.BVarChar(c.Name ?? "");
            }
            if (_browse)
            {
                var tables = cols.Where(c => c.BaseTable != null && !c.IsExpression).Select(c => c.BaseTable)
                                 .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                _w.Token(TokTabName, t =>
                {
                    foreach (var name in tables)
                    {
                        var parts = name.Split('.');
                        t.Byte((byte)parts.Length);
                        foreach (var p in parts) t.UsVarChar(p.Trim('[', ']'));
                    }
                });
                _w.Token(TokColInfo, t =>
                {
                    for (int i = 0; i < cols.Count; i++)
                    {
                        var c = cols[i];
                        bool expr = c.IsExpression || c.BaseTable == null;
                        bool renamed = !expr && c.BaseColumn != null && c.BaseColumn != c.Name;
                        t.Byte((byte)(i + 1));
                        t.Byte(expr ? (byte)0 : (byte)(tables.FindIndex(n => n.Equals(c.BaseTable, StringComparison.OrdinalIgnoreCase)) + 1));
                        t.Byte((byte)((expr ? 0x04 : 0) | (c.IsKey ? 0x08 : 0) | (renamed ? 0x20 : 0)));
                        if (renamed) t.BVarChar(c.BaseColumn);
                    }
                });
            }
            int n = 0;
            var t = new TdsWriter(null);
            foreach (var row in rs.Rows)
            {
                if ((++n & 63) == 0 && _cancel) return false;
                t.Clear();
                t.Byte(TokRow);
                int i = 0;
                try
                {
                    for (; i < types.Length; i++) types[i].WriteValue(t, row[i]);
                }
                catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException or ArgumentException)
                {
                    bad = new SqlError { Number = 245, Message = $"Conversion failed for column '{cols[i].Name}' ({types[i].SqlName}): {ex.Message}" };
                    return true;
                }
                t.CopyTo(_w);
            }
            return true;
        }

        // ---------------- transactions ----------------

        long CurrentTransaction => _session.InTransaction ? (_session.TransactionId != 0 ? _session.TransactionId : 1) : 0;

        /// <summary>Tells the client about a transaction a batch or procedure began or ended.</summary>
        void SyncTransaction()
        {
            long now = CurrentTransaction;
            if (now == _toldTransaction) return;
            // An ended transaction is always reported as a commit, even when the batch rolled it
            // back. SQL Server sends a rollback change in that case.
            if (_toldTransaction != 0) TransactionEnv(EnvCommitTran, 0, _toldTransaction);
            if (now != 0) TransactionEnv(EnvBeginTran, now, 0);
            _toldTransaction = now;
        }

        void TransactionEnv(byte type, long newValue, long oldValue) => _w.Token(TokEnvChange, t =>
        {
            t.Byte(type);
            if (newValue != 0) { t.Byte(8); t.Long(newValue); } else t.Byte(0);
            if (oldValue != 0) { t.Byte(8); t.Long(oldValue); } else t.Byte(0);
        });

        void TransactionRequest(byte[] data)
        {
            var r = new TdsReader(data);
            r.AllHeaders();
            int request = r.UShort();
            // Only begin, commit and rollback requests are served. Save points, promotion and
            // distributed-transaction requests, which SQL Server also accepts, end here with an
            // error.
            switch (request)
            {
                case 5:   // TM_BEGIN_XACT
                    // The isolation level is read and then dropped. SQL Server begins the
                    // transaction at the level the client asks for.
                    r.Byte();   // isolation level
                    Begin(XactName(r));
                    break;
                case 7:   // TM_COMMIT_XACT
                case 8:   // TM_ROLLBACK_XACT
                {
                    // The name is read but not used, so a rollback always ends the whole
                    // transaction. SQL Server would roll back only to a save point of that name.
                    string name = XactName(r);
                    bool beginAgain = !r.AtEnd && (r.Byte() & 1) != 0;
                    long old = _toldTransaction != 0 ? _toldTransaction : CurrentTransaction;
                    if (request == 7) _session.Commit(); else _session.Rollback();
                    TransactionEnv(request == 7 ? EnvCommitTran : EnvRollbackTran, 0, old);
                    _toldTransaction = 0;
                    if (beginAgain) { r.Byte(); Begin(XactName(r)); }
                    break;
                }
                default: throw new NotSupportedException($"transaction manager request {request} is not supported");
            }
            Done(TokDone, 0, 0, 0);
            _w.Flush();
        }

        /// <summary>A transaction name in a transaction manager request: its length is in bytes.</summary>
        static string XactName(TdsReader r) => r.AtEnd ? "" : r.Unicode(r.Byte() / 2);

        void Begin(string name)
        {
            _session.BeginTransaction(name);
            _toldTransaction = CurrentTransaction;
            TransactionEnv(EnvBeginTran, _toldTransaction, 0);
        }

        // ---------------- tokens ----------------

        void Done(byte token, int status, int cmd, long count)
        {
            _w.Byte(token);
            _w.UShort(status);
            _w.UShort(cmd);
            _w.Long(count);
        }

        void EnvChange(byte type, string newValue, string oldValue) =>
            _w.Token(TokEnvChange, t => { t.Byte(type); t.BVarChar(newValue); t.BVarChar(oldValue); });

        void Info(int number, string message) => Message(TokInfo, number, 1, 0, message, "", 1);

        void Error(SqlError e) => Message(TokError, e.Number, e.State, e.Severity, e.Message, e.Procedure, e.LineNumber);

        void Message(byte token, int number, byte state, byte severity, string text, string proc, int line) =>
            _w.Token(token, t =>
            {
                t.Int(number); t.Byte(state); t.Byte(severity);
                t.UsVarChar(text ?? ""); t.BVarChar(ServerName); t.BVarChar(proc ?? ""); t.Int(line);
            });
    }
}
