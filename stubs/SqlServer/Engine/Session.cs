// Stand-in for Microsoft SQL Server (see README): one client connection. Interprets T-SQL batches and stored
// procedures (control flow, variables, transactions, EXEC) and sends each data statement, translated, to PostgreSQL.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Npgsql;

namespace SqlServerStandIn.Engine
{
    sealed class Session : ISession
    {
        enum Flow { Normal, Break, Continue, Return }

        sealed class Frame
        {
            public readonly Dictionary<string, Variable> Vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
            public int ReturnValue;
            public string Proc = "";
        }

        static long _txCounter;
        readonly PgEngine _engine;
        readonly NpgsqlConnection _c;
        NpgsqlTransaction _tx;
        int _tranCount; long _txId;
        object _identity = DBNull.Value;
        int _rowCount;
        bool _noCount;
        List<ExecResult> _out;
        bool _schemaOnly;

        public Session(PgEngine engine)
        {
            _engine = engine;
            _c = new NpgsqlConnection(engine.Pg);
            _c.Open();
        }

        public void Dispose() { try { _tx?.Rollback(); } catch { } _c.Dispose(); }

        // ---------------- ISession ----------------

        public IEnumerable<ExecResult> ExecuteBatch(string sql, IReadOnlyList<SqlParam> parameters, ExecOptions options)
        {
            Begin(options);
            var f = new Frame();
            foreach (var p in parameters ?? Array.Empty<SqlParam>())
                f.Vars[p.Name] = new Variable(p.Name, p.TypeName, Types.Coerce(p.Value, p.TypeName));
            Guard(() => RunText(sql, f));
            foreach (var p in parameters ?? Array.Empty<SqlParam>())
                if (p.IsOutput) _out.Add(new OutputValue { Param = new SqlParam { Name = p.Name, TypeName = p.TypeName, IsOutput = true, Value = f.Vars[p.Name].Value ?? DBNull.Value } });
            return _out;
        }

        public IEnumerable<ExecResult> ExecuteProcedure(string name, IReadOnlyList<SqlParam> parameters, ExecOptions options)
        {
            Begin(options);
            var args = (parameters ?? Array.Empty<SqlParam>()).ToList();
            Guard(() =>
            {
                int rv = CallProc(name, args, out var outputs);
                foreach (var p in args)
                    if (p.IsOutput)
                    {
                        var v = outputs.FirstOrDefault(o => string.Equals(o.Name, p.Name, StringComparison.OrdinalIgnoreCase)) ?? (string.IsNullOrEmpty(p.Name) ? outputs.FirstOrDefault() : null);
                        _out.Add(new OutputValue { Param = new SqlParam { Name = p.Name, TypeName = p.TypeName ?? v?.TypeName, IsOutput = true, Value = v == null ? p.Value : Types.Coerce(v.Value, p.TypeName ?? v.TypeName) } });
                    }
                _out.Add(new ReturnStatus { Value = rv });
            });
            return _out;
        }

        public void BeginTransaction(string name)
        {
            if (_tx == null) { _tx = _c.BeginTransaction(); _txId = Interlocked.Increment(ref _txCounter); }
            _tranCount++;
        }

        public void Commit()
        {
            if (_tranCount == 0) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--_tranCount == 0) { _tx.Commit(); _tx = null; }
        }

        public void Rollback()
        {
            if (_tx == null) throw new TsqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            _tx.Rollback(); _tx = null; _tranCount = 0;
        }

        public bool InTransaction => _tx != null;
        public long TransactionId => _tx != null ? _txId : 0;

        void Begin(ExecOptions o)
        {
            _out = new List<ExecResult>();
            _schemaOnly = o?.SchemaOnly ?? false;
        }

        void Guard(Action a)
        {
            try { a(); }
            catch (TsqlException e) { _out.Add(new SqlError { Number = e.Number, Severity = e.Severity, Message = e.Message }); }
            catch (PostgresException e) { var t = Map(e); _out.Add(new SqlError { Number = t.Number, Message = t.Message }); }
            catch (Exception e) when (e is InvalidCastException or FormatException or OverflowException or ArgumentException or InvalidOperationException)
            { _out.Add(new SqlError { Number = 8180, Message = e.Message }); }
        }

        // ---------------- parsing ----------------

        void RunText(string sql, Frame f)
        {
            if (sql.Trim().Length == 0) return;
            var script = Parse(sql);
            foreach (var batch in script.Batches)
                Run(batch.Statements, f, sql);
        }

        static TSqlScript Parse(string sql)
        {
            var parser = new TSql160Parser(true);
            var frag = parser.Parse(new StringReader(sql), out var errors);
            if (errors.Count > 0)
                throw new TsqlException(102, $"Incorrect syntax near line {errors[0].Line}: {errors[0].Message}");
            return (TSqlScript)frag;
        }

        Flow Run(IList<TSqlStatement> list, Frame f, string text)
        {
            foreach (var s in list)
            {
                var r = Exec(s, f, text);
                if (r != Flow.Normal) return r;
            }
            return Flow.Normal;
        }

        // ---------------- statements ----------------

        // errors SQL Server ends the statement with, not the batch
        static readonly HashSet<int> StatementErrors = new HashSet<int> { 2627, 2601, 547, 515, 8152, 8134, 8115 };

        Flow Exec(TSqlStatement s, Frame f, string text)
        {
            if (s is InsertStatement or UpdateStatement or DeleteStatement)
                try { return Exec1(s, f, text); }
                catch (TsqlException e) when (StatementErrors.Contains(e.Number))
                {
                    _rowCount = 0;
                    _out.Add(new SqlError { Number = e.Number, Severity = e.Severity, Message = e.Message, Procedure = f.Proc });
                    return Flow.Normal;
                }
            return Exec1(s, f, text);
        }

        Flow Exec1(TSqlStatement s, Frame f, string text)
        {
            switch (s)
            {
                case SelectStatement sel: Select(sel, f); break;
                case InsertStatement ins: Dml(f, t => Insert(t, ins.InsertSpecification, out var idTable) is var sql ? (sql, idTable) : default); break;
                case UpdateStatement up: Dml(f, t => (Update(t, up.UpdateSpecification), null)); break;
                case DeleteStatement del: Dml(f, t => (Delete(t, del.DeleteSpecification), null)); break;
                case DeclareVariableStatement d:
                    foreach (var e in d.Declarations)
                    {
                        string type = Types.Parse(e.DataType).ToString();
                        f.Vars[e.VariableName.Value] = new Variable(e.VariableName.Value, type, e.Value == null ? DBNull.Value : Types.Coerce(Eval(e.Value, f), type));
                    }
                    break;
                case SetVariableStatement sv:
                    {
                        var v = Var(f, sv.Variable.Name);
                        ScalarExpression e = sv.Expression;
                        // Compound assignments other than +=, -= and *= all turn into division
                        // here. In SQL Server, %=, &=, |= and ^= on a variable compute the modulo
                        // or the bitwise AND, OR and XOR.
                        if (sv.AssignmentKind != AssignmentKind.Equals)
                            e = new BinaryExpression { FirstExpression = sv.Variable, SecondExpression = sv.Expression, BinaryExpressionType = sv.AssignmentKind switch
                            { AssignmentKind.AddEquals => BinaryExpressionType.Add, AssignmentKind.SubtractEquals => BinaryExpressionType.Subtract, AssignmentKind.MultiplyEquals => BinaryExpressionType.Multiply, _ => BinaryExpressionType.Divide } };
                        v.Value = Types.Coerce(Eval(e, f), v.TypeName);
                        _rowCount = 1;
                        break;
                    }
                case IfStatement i:
                    if (_schemaOnly)
                    {
                        var thenResult = Exec(i.ThenStatement, f, text);
                        return i.ElseStatement != null ? Exec(i.ElseStatement, f, text) : thenResult;
                    }
                    if (Test(i.Predicate, f)) return Exec(i.ThenStatement, f, text);
                    if (i.ElseStatement != null) return Exec(i.ElseStatement, f, text);
                    break;
                case WhileStatement w:
                    while (_schemaOnly || Test(w.Predicate, f))
                    {
                        var r = Exec(w.Statement, f, text);
                        if (r == Flow.Break || _schemaOnly) break;
                        if (r == Flow.Return) return r;
                    }
                    break;
                case BeginEndBlockStatement b: return Run(b.StatementList.Statements, f, text);
                case ReturnStatement ret:
                    if (ret.Expression != null) f.ReturnValue = Convert.ToInt32(Types.Coerce(Eval(ret.Expression, f), "int") is int rv ? rv : 0);
                    return Flow.Return;
                case BreakStatement: return Flow.Break;
                case ContinueStatement: return Flow.Continue;
                case ExecuteStatement ex: Execute(ex, f); break;
                // This stub accepts CREATE PROCEDURE anywhere in a batch and stores only that
                // statement's text. SQL Server requires CREATE PROCEDURE to be the first statement
                // in its batch and raises an error otherwise.
                case CreateProcedureStatement cp: SaveProc(cp.ProcedureReference.Name, text.Substring(cp.StartOffset, cp.FragmentLength)); break;
                case CreateTableStatement ct: CreateTable(ct, f); break;
                case CreateViewStatement cv:
                    var vt = NewTranslator(f);
                    Pg("CREATE VIEW " + Translator.Id(Translator.TableName(cv.SchemaObjectName)) + " AS " + vt.Query(cv.SelectStatement.QueryExpression), vt.Args);
                    break;
                case FunctionStatementBody fn: CreateFunction(fn); break;
                case PredicateSetStatement ps:
                    // Only SET NOCOUNT has an effect here. XACT_ABORT, ANSI_NULLS and the other
                    // predicate SET options are accepted and ignored. In SQL Server, XACT_ABORT ON
                    // rolls back the whole transaction on a run-time error, but here an error
                    // still undoes only the failing statement.
                    if ((ps.Options & SetOptions.NoCount) != 0) _noCount = ps.IsOn;
                    break;
                case TruncateTableStatement tt: // as SQL Server: every row gone, the identity back to its seed
                    Pg("TRUNCATE TABLE " + Translator.Id(Translator.TableName(tt.TableName)) + " RESTART IDENTITY", new List<Variable>());
                    break;
                case SetIdentityInsertStatement si:
                    if (!si.IsOn) ResyncIdentity(Translator.TableName(si.Table));
                    break;
                // BACKUP DATABASE … TO DISK = '<file>' and RESTORE DATABASE … FROM DISK = '<file>': the one database, dumped to
                // and put back from that file (PostgreSQL's pg_dump / pg_restore). ALTER DATABASE … SET SINGLE_USER / MULTI_USER,
                // which the code sends round a restore, changes nothing here.
                case BackupDatabaseStatement bk: _engine.Backup(DiskFile(bk.Devices, f)); break;
                case RestoreStatement rs when rs.Kind == RestoreStatementKind.Database:
                    _engine.Restore(DiskFile(rs.Devices, f));
                    lock (ProcCache) ProcCache.Clear();
                    break;
                case AlterDatabaseSetStatement:
                // These statements are accepted and do nothing in this stub. In SQL Server, SET
                // ROWCOUNT caps the rows a statement returns or changes, SET TRANSACTION ISOLATION
                // LEVEL changes locking for the session, SET TEXTSIZE limits returned text, and
                // USE switches the current database.
                case SetRowCountStatement: case SetTransactionIsolationLevelStatement: case UseStatement: case SetCommandStatement:
                case SetErrorLevelStatement: case SetTextSizeStatement:
                    break;
                // Statements not listed above end up here, including TRY…CATCH, RAISERROR, THROW,
                // PRINT and cursor statements, and this stub throws on them. SQL Server runs all
                // of these.
                default: throw Translator.Unsupported(s);
            }
            return Flow.Normal;
        }

        /// <summary>The file of DISK = '<file>', its backslashes (a Windows path, as SQL Server takes it) made this system's separator.</summary>
        string DiskFile(IList<DeviceInfo> devices, Frame f) =>
            Convert.ToString(Eval(devices[0].PhysicalDevice, f)).Replace('\\', Path.DirectorySeparatorChar);

        Variable Var(Frame f, string name) =>
            f.Vars.TryGetValue(name, out var v) ? v : throw new TsqlException(137, $"Must declare the scalar variable \"{name}\".");

        Variable Lookup(Frame f, string name)
        {
            if (f.Vars.TryGetValue(name, out var v)) return v;
            // This stub knows only @@IDENTITY and @@ROWCOUNT. Any other global variable, such as
            // @@TRANCOUNT or @@ERROR, yields NULL through Eval. SQL Server returns the session's
            // actual value for each of these.
            switch (name.ToLowerInvariant())
            {
                case "@@identity": return new Variable(name, "numeric(38,0)", _identity);
                case "@@rowcount": return new Variable(name, "int", _rowCount);
            }
            return null;
        }

        Translator NewTranslator(Frame f) => new Translator(_engine.Catalog, n => Lookup(f, n));

        // ---------------- expressions ----------------

        object Eval(ScalarExpression e, Frame f)
        {
            switch (e)
            {
                case IntegerLiteral i: return long.TryParse(i.Value, out var l) && l is >= int.MinValue and <= int.MaxValue ? (object)(int)l : decimal.Parse(i.Value, CultureInfo.InvariantCulture);
                case StringLiteral s: return s.Value;
                case NullLiteral: return DBNull.Value;
                case VariableReference v: return Var(f, v.Name).Value ?? DBNull.Value;
                case GlobalVariableExpression g: return Lookup(f, g.Name)?.Value ?? DBNull.Value;
                case UnaryExpression u when u.UnaryExpressionType == UnaryExpressionType.Negative && u.Expression is IntegerLiteral il: return -int.Parse(il.Value);
            }
            var t = NewTranslator(f);
            string sql = "SELECT " + t.Expr(e);
            object result = DBNull.Value;
            Query(sql, t.Args, r => { if (r.Read()) result = Value(r, 0); });
            return result;
        }

        bool Test(BooleanExpression b, Frame f)
        {
            var t = NewTranslator(f);
            string sql = "SELECT CASE WHEN " + t.Bool(b) + " THEN 1 ELSE 0 END";
            int v = 0;
            Query(sql, t.Args, r => { r.Read(); v = r.GetInt32(0); });
            return v == 1;
        }

        static object Value(NpgsqlDataReader r, int i)
        {
            var v = r.GetValue(i);
            return v is DateOnly d ? d.ToDateTime(TimeOnly.MinValue) : v;
        }

        // ---------------- SELECT ----------------

        void Select(SelectStatement sel, Frame f)
        {
            var t = NewTranslator(f);
            if (sel.QueryExpression is QuerySpecification qs && qs.SelectElements.Any(e => e is SelectSetVariable))
            {
                var targets = new List<string>();
                string sql = t.QuerySpec(qs, targets);
                if (_schemaOnly) return;
                int n = 0;
                Query(sql, t.Args, r =>
                {
                    while (r.Read())
                    {
                        n++;
                        for (int i = 0; i < targets.Count; i++) { var v = Var(f, targets[i]); v.Value = Types.Coerce(Value(r, i), v.TypeName); }
                    }
                });
                _rowCount = n;
                return;
            }
            if (sel.Into != null)
            {
                string name = Translator.TableName(sel.Into);
                string sql = "CREATE " + (name.StartsWith("#") ? "TEMP " : "") + "TABLE " + Translator.Id(name) + " AS " + t.Select(sel);
                if (_schemaOnly) return;
                Pg(sql, t.Args);
                _rowCount = Convert.ToInt32(Eval(new ScalarSubquery { QueryExpression = new QuerySpecification {
                    SelectElements = { new SelectScalarExpression { Expression = new FunctionCall { FunctionName = new Identifier { Value = "count" } } } },
                    FromClause = new FromClause { TableReferences = { new NamedTableReference { SchemaObject = sel.Into } } } } }, f));
                if (!_noCount) _out.Add(new RowCount { Count = _rowCount });
                return;
            }
            string q = t.Select(sel);
            var names = OutputNames(sel.QueryExpression);
            Query(q, t.Args, r =>
            {
                var rs = ReadResult(r, names);
                _rowCount = rs.Rows.Count;
                _out.Add(rs);
            }, _schemaOnly);
        }

        static List<string> OutputNames(QueryExpression q)
        {
            while (q is BinaryQueryExpression b) q = b.FirstQueryExpression;
            while (q is QueryParenthesisExpression p) q = p.QueryExpression;
            if (!(q is QuerySpecification qs) || qs.SelectElements.Any(e => e is SelectStarExpression)) return null;
            return qs.SelectElements.Select(e => e is SelectScalarExpression s
                ? s.ColumnName != null ? s.ColumnName.Value : s.Expression is ColumnReferenceExpression c && c.ColumnType == ColumnType.Regular ? c.MultiPartIdentifier.Identifiers.Last().Value : ""
                : "").ToList();
        }

        static readonly Func<NpgsqlDataReader, int, (uint, short, int)> FieldInfo = MakeFieldInfo();

        static Func<NpgsqlDataReader, int, (uint, short, int)> MakeFieldInfo()
        {
            // Npgsql keeps the RowDescription (table oid, attribute number, type modifier) internal.
            const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
            var rd = typeof(NpgsqlDataReader).GetField("RowDescription", all);
            var item = rd?.FieldType.GetProperties(all).FirstOrDefault(p => p.Name == "Item" && p.GetIndexParameters().Length == 1 && p.GetIndexParameters()[0].ParameterType == typeof(int));
            var fdType = item?.PropertyType;
            var oid = fdType?.GetProperty("TableOID", all); var att = fdType?.GetProperty("ColumnAttributeNumber", all); var mod = fdType?.GetProperty("TypeModifier", all);
            if (oid == null || att == null || mod == null) return (r, i) => (0u, (short)0, -1);
            return (r, i) =>
            {
                var fd = item.GetValue(rd.GetValue(r), new object[] { i });
                return ((uint)oid.GetValue(fd), (short)att.GetValue(fd), (int)mod.GetValue(fd));
            };
        }

        ResultSet ReadResult(NpgsqlDataReader r, List<string> names)
        {
            var rs = new ResultSet();
            int n = r.FieldCount;
            var cols = new CatColumn[n];
            var mods = new int[n];
            for (int i = 0; i < n; i++) { var (oid, att, mod) = FieldInfo(r, i); cols[i] = oid != 0 ? _engine.Catalog.Column(oid, att) : null; mods[i] = mod; }
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = cols[i] != null ? Types.Coerce(Value(r, i), cols[i].Type.ToString()) : Value(r, i);
                rs.Rows.Add(row);
            }
            for (int i = 0; i < n; i++)
            {
                string name = names != null && names.Count == n ? names[i] : cols[i] != null && cols[i].Name.Equals(r.GetName(i), StringComparison.OrdinalIgnoreCase) ? cols[i].Name : r.GetName(i) == "?column?" ? "" : r.GetName(i);
                ColumnInfo c;
                if (cols[i] != null)
                {
                    c = Types.Column(name, cols[i].Type);
                    c.Nullable = cols[i].Nullable; c.IsIdentity = cols[i].Identity; c.IsKey = cols[i].Key;
                    c.BaseTable = cols[i].Table; c.BaseColumn = cols[i].Name;
                }
                else c = Types.Column(name, r.GetDataTypeName(i), mods[i], rs.Rows, i);
                rs.Columns.Add(c);
            }
            return rs;
        }

        // ---------------- INSERT / UPDATE / DELETE ----------------

        void Dml(Frame f, Func<Translator, (string sql, CatTable idTable)> build)
        {
            var t = NewTranslator(f);
            var (sql, idTable) = build(t);
            if (_schemaOnly) return;
            int n = 0;
            if (idTable != null)
            {
                Query(sql, t.Args, r => { while (r.Read()) { n++; _identity = Convert.ToDecimal(r.GetValue(0)); } });
            }
            else n = Pg(sql, t.Args);
            _rowCount = n;
            if (!_noCount) _out.Add(new RowCount { Count = n });
        }

        string Insert(Translator t, InsertSpecification ins, out CatTable idTable)
        {
            if (!(ins.Target is NamedTableReference target)) throw Translator.Unsupported(ins.Target);
            string table = Translator.TableName(target.SchemaObject);
            var sb = new StringBuilder("INSERT INTO " + Translator.Id(table));
            var cat = _engine.Catalog.Table(table);
            var cols = ins.Columns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList();
            if (cols.Count > 0) sb.Append(" (" + string.Join(", ", cols.Select(Translator.Id)) + ")");
            bool explicitId = cat?.Identity != null && cols.Any(c => c.Equals(cat.Identity.Name, StringComparison.OrdinalIgnoreCase));
            // An explicit value for the identity column is always accepted here, because
            // OVERRIDING SYSTEM VALUE is added whenever that column is listed. SQL Server rejects
            // such an insert with error 544 unless SET IDENTITY_INSERT is ON for the table.
            if (explicitId) sb.Append(" OVERRIDING SYSTEM VALUE");
            switch (ins.InsertSource)
            {
                case ValuesInsertSource v when v.IsDefaultValues: sb.Append(" DEFAULT VALUES"); break;
                case ValuesInsertSource v:
                    var targets = cols.Count > 0 ? cols.Select(c => cat?.Columns.FirstOrDefault(x => x.Name.Equals(c, StringComparison.OrdinalIgnoreCase))).ToList() : cat?.Columns.Cast<CatColumn>().ToList();
                    sb.Append(" VALUES ").Append(string.Join(", ", v.RowValues.Select(rv => "(" + string.Join(", ", rv.ColumnValues.Select((x, i) =>
                        t.Value(x, targets != null && i < targets.Count && targets[i] != null && Types.IsNumber(targets[i].Type.Name),
                            targets != null && i < targets.Count && targets[i] != null && Types.IsDate(targets[i].Type.Name)))) + ")")));
                    break;
                case SelectInsertSource s: sb.Append(' ').Append(t.Query(s.Select)); break;
                default: throw Translator.Unsupported(ins.InsertSource);
            }
            idTable = null;
            if (cat?.Identity != null) { sb.Append(" RETURNING " + Translator.Id(cat.Identity.Name)); idTable = cat; }
            return sb.ToString();
        }

        void ResyncIdentity(string table)
        {
            var cat = _engine.Catalog.Table(table);
            if (cat?.Identity == null) return;
            string id = Translator.Id(cat.Identity.Name), tb = Translator.Id(table);
            Pg($"SELECT setval(pg_get_serial_sequence('{tb.Replace("'", "''")}', '{cat.Identity.Name.ToLowerInvariant().Replace("'", "''")}'), COALESCE((SELECT max({id}) FROM {tb}), 0) + 1, false)", null);
        }

        /// <summary>The table a T-SQL UPDATE/DELETE changes, and the name it goes by in the FROM clause.</summary>
        static (string table, string refName) Target(TableReference target, FromClause from)
        {
            if (!(target is NamedTableReference nt)) throw Translator.Unsupported(target);
            string name = nt.SchemaObject.BaseIdentifier.Value;
            if (from == null) return (name.ToLowerInvariant(), null);
            NamedTableReference hit = null;
            void Walk(TableReference r)
            {
                switch (r)
                {
                    case NamedTableReference n:
                        if (hit == null && (n.Alias != null ? n.Alias.Value.Equals(name, StringComparison.OrdinalIgnoreCase) : n.SchemaObject.BaseIdentifier.Value.Equals(name, StringComparison.OrdinalIgnoreCase))) hit = n;
                        break;
                    case JoinTableReference j: Walk(j.FirstTableReference); Walk(j.SecondTableReference); break;
                    case JoinParenthesisTableReference p: Walk(p.Join); break;
                }
            }
            foreach (var r in from.TableReferences) Walk(r);
            if (hit == null) return (name.ToLowerInvariant(), null);
            return (Translator.TableName(hit.SchemaObject), (hit.Alias ?? hit.SchemaObject.BaseIdentifier).Value);
        }

        string Update(Translator t, UpdateSpecification u)
        {
            var (table, refName) = Target(u.Target, u.FromClause);
            var sets = new List<string>();
            if (refName != null) t.Qualify(table, refName);
            foreach (var sc in u.SetClauses)
            {
                if (!(sc is AssignmentSetClause a) || a.Column == null) throw Translator.Unsupported(sc);
                string col = Translator.Id(a.Column.MultiPartIdentifier.Identifiers.Last());
                var target = _engine.Catalog.Table(table)?.Columns.FirstOrDefault(x => x.Name.Equals(a.Column.MultiPartIdentifier.Identifiers.Last().Value, StringComparison.OrdinalIgnoreCase));
                string val = t.Value(a.NewValue, target != null && Types.IsNumber(target.Type.Name), target != null && Types.IsDate(target.Type.Name));
                // Only += keeps the column's current value in an UPDATE. Any other compound
                // operator (-=, *=, /= and the rest) assigns the right-hand value as though it
                // were a plain =, whereas SQL Server applies the operator to the current value.
                if (a.AssignmentKind == AssignmentKind.AddEquals) val = t.Expr(a.Column) + " + " + val;
                sets.Add(col + " = " + val);
            }
            string where = u.WhereClause != null ? t.Bool(u.WhereClause.SearchCondition) : null;
            if (refName == null)
                return "UPDATE " + Translator.Id(table) + " SET " + string.Join(", ", sets) + (where != null ? " WHERE " + where : "");
            return "UPDATE " + Translator.Id(table) + " AS \"__u\" SET " + string.Join(", ", sets) + " FROM " + t.From(u.FromClause.TableReferences)
                + " WHERE \"__u\".ctid = " + Translator.Id(refName) + ".ctid" + (where != null ? " AND (" + where + ")" : "");
        }

        string Delete(Translator t, DeleteSpecification d)
        {
            var (table, refName) = Target(d.Target, d.FromClause);
            if (refName != null) t.Qualify(table, refName);
            string where = d.WhereClause != null ? t.Bool(d.WhereClause.SearchCondition) : null;
            if (refName == null)
                return "DELETE FROM " + Translator.Id(table) + (where != null ? " WHERE " + where : "");
            return "DELETE FROM " + Translator.Id(table) + " AS \"__u\" USING " + t.From(d.FromClause.TableReferences)
                + " WHERE \"__u\".ctid = " + Translator.Id(refName) + ".ctid" + (where != null ? " AND (" + where + ")" : "");
        }

        // ---------------- DDL ----------------

        void CreateTable(CreateTableStatement ct, Frame f)
        {
            string name = Translator.TableName(ct.SchemaObjectName);
            bool temp = name.StartsWith("#");
            var t = NewTranslator(f);
            var defs = new List<string>();
            var keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var c in ct.Definition.TableConstraints)
                if (c is UniqueConstraintDefinition u && u.IsPrimaryKey) foreach (var k in u.Columns) keys.Add(k.Column.MultiPartIdentifier.Identifiers.Last().Value);
            foreach (var cd in ct.Definition.ColumnDefinitions)
                if (cd.Constraints.Any(c => c is UniqueConstraintDefinition u && u.IsPrimaryKey)) keys.Add(cd.ColumnIdentifier.Value);
            var catRows = new List<(string, TsqlType, bool, bool, bool)>();
            foreach (var cd in ct.Definition.ColumnDefinitions)
            {
                // Computed columns are refused in this stub, while SQL Server creates them and
                // calculates their values from the given expression.
                if (cd.ComputedColumnExpression != null) throw Translator.Unsupported(cd);
                var type = Types.Parse(cd.DataType);
                var sb = new StringBuilder(Translator.Id(cd.ColumnIdentifier) + " " + Types.PgType(type) + (Types.IsString(type.Name) ? " COLLATE tsql_ci" : ""));
                bool identity = cd.IdentityOptions != null;
                bool nullable = !identity && !keys.Contains(cd.ColumnIdentifier.Value);
                if (identity)
                {
                    sb.Append(" GENERATED BY DEFAULT AS IDENTITY");
                    if (cd.IdentityOptions.IdentitySeed != null)
                        sb.Append(" (START WITH " + t.Expr(cd.IdentityOptions.IdentitySeed) + (cd.IdentityOptions.IdentityIncrement != null ? " INCREMENT BY " + t.Expr(cd.IdentityOptions.IdentityIncrement) : "") + ")");
                }
                if (cd.DefaultConstraint != null) sb.Append(" DEFAULT " + t.Expr(cd.DefaultConstraint.Expression));
                foreach (var c in cd.Constraints)
                    switch (c)
                    {
                        case NullableConstraintDefinition n: nullable = n.Nullable && !keys.Contains(cd.ColumnIdentifier.Value); if (!n.Nullable) sb.Append(" NOT NULL"); break;
                        case UniqueConstraintDefinition u: if (u.IsPrimaryKey && keys.Count == 1) sb.Append(" PRIMARY KEY"); break;
                        case DefaultConstraintDefinition d: sb.Append(" DEFAULT " + t.Expr(d.Expression)); break;
                        // CHECK constraints on a column are dropped silently, so rows that break
                        // them are still stored. SQL Server enforces CHECK constraints on INSERT
                        // and UPDATE.
                        case CheckConstraintDefinition: break;
                    }
                defs.Add(sb.ToString());
                catRows.Add((cd.ColumnIdentifier.Value, type, nullable, identity, keys.Contains(cd.ColumnIdentifier.Value)));
            }
            foreach (var c in ct.Definition.TableConstraints)
                switch (c)
                {
                    case UniqueConstraintDefinition u when u.IsPrimaryKey && keys.Count > 1:
                        defs.Add("PRIMARY KEY (" + string.Join(", ", u.Columns.Select(k => Translator.Id(k.Column.MultiPartIdentifier.Identifiers.Last()))) + ")");
                        break;
                }
            if (keys.Count == 1 && !ct.Definition.ColumnDefinitions.Any(cd => cd.Constraints.Any(c => c is UniqueConstraintDefinition u && u.IsPrimaryKey)))
                defs.Add("PRIMARY KEY (" + Translator.Id(keys.First()) + ")");
            Pg("CREATE " + (temp ? "TEMP " : "") + "TABLE " + Translator.Id(name) + " (" + string.Join(", ", defs) + ")", t.Args);
            if (!temp) SaveColumns(name, catRows);
        }

        /// <summary>Keeps the declared T-SQL columns of a table in the catalog.</summary>
        void SaveColumns(string table, List<(string name, TsqlType type, bool nullable, bool identity, bool key)> cols)
        {
            Pg("DELETE FROM _tsql_columns WHERE tbl = $1", new[] { new Variable("", null, table) });
            int ord = 0;
            foreach (var c in cols)
                Pg("INSERT INTO _tsql_columns (tbl, col, ord, typ, nullable, is_identity, is_key) VALUES ($1, $2, $3, $4, $5::boolean, $6::boolean, $7::boolean)",
                    new[] { new Variable("", null, table), new Variable("", null, c.name), new Variable("", "int", ++ord), new Variable("", null, c.type.ToString()),
                            new Variable("", null, c.nullable ? "t" : "f"), new Variable("", null, c.identity ? "t" : "f"), new Variable("", null, c.key ? "t" : "f") });
            _engine.Catalog.Reload(_c);
        }

        /// <summary>A T-SQL scalar function becomes a PL/pgSQL function (it runs inside queries, row by row).</summary>
        void CreateFunction(FunctionStatementBody fn)
        {
            if (!(fn.ReturnType is ScalarFunctionReturnType rt)) throw Translator.Unsupported(fn.ReturnType);
            var declared = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
            foreach (var p in fn.Parameters) vars[p.VariableName.Value] = new Variable(p.VariableName.Value, Types.Parse(p.DataType).ToString(), null);
            var t = new Translator(_engine.Catalog, n => vars.TryGetValue(n, out var v) ? v : null) { PlPgSql = true };
            var body = new StringBuilder();
            void Stmt(TSqlStatement s)
            {
                switch (s)
                {
                    case DeclareVariableStatement d:
                        foreach (var e in d.Declarations)
                        {
                            var type = Types.Parse(e.DataType);
                            vars[e.VariableName.Value] = new Variable(e.VariableName.Value, type.ToString(), null);
                            declared[Translator.PlVar(e.VariableName.Value)] = Types.PgType(type);
                            if (e.Value != null) body.Append(Translator.PlVar(e.VariableName.Value) + " := " + t.Expr(e.Value) + ";\n");
                        }
                        break;
                    case SetVariableStatement sv: body.Append(Translator.PlVar(sv.Variable.Name) + " := " + t.Expr(sv.Expression) + ";\n"); break;
                    case SelectStatement sel when sel.QueryExpression is QuerySpecification qs && qs.SelectElements.All(e => e is SelectSetVariable):
                        var targets = new List<string>();
                        body.Append(t.QuerySpec(qs, targets) + " INTO " + string.Join(", ", targets.Select(Translator.PlVar)) + ";\n");
                        break;
                    case IfStatement i:
                        body.Append("IF " + t.Bool(i.Predicate) + " THEN\n"); Stmt(i.ThenStatement);
                        if (i.ElseStatement != null) { body.Append("ELSE\n"); Stmt(i.ElseStatement); }
                        body.Append("END IF;\n");
                        break;
                    case WhileStatement w: body.Append("WHILE " + t.Bool(w.Predicate) + " LOOP\n"); Stmt(w.Statement); body.Append("END LOOP;\n"); break;
                    case BeginEndBlockStatement b: foreach (var x in b.StatementList.Statements) Stmt(x); break;
                    case ReturnStatement r: body.Append("RETURN " + t.Expr(r.Expression) + ";\n"); break;
                    default: throw Translator.Unsupported(s);
                }
            }
            foreach (var s in fn.StatementList.Statements) Stmt(s);
            string name = Translator.Id(fn.Name.BaseIdentifier);
            string args = string.Join(", ", fn.Parameters.Select(p => Translator.PlVar(p.VariableName.Value) + " " + PlType(Types.Parse(p.DataType))));
            // An existing function with the same name is dropped and replaced without any error.
            // In SQL Server, CREATE FUNCTION on a name that is already taken fails with error
            // 2714, and replacing it needs ALTER or DROP first.
            Pg($"DROP FUNCTION IF EXISTS {name}", null);
            Pg($"CREATE FUNCTION {name}({args}) RETURNS {PlType(Types.Parse(rt.DataType))} LANGUAGE plpgsql AS $tsql$\n"
               + (declared.Count > 0 ? "DECLARE\n" + string.Concat(declared.Select(d => d.Key + " " + d.Value + ";\n")) : "")
               + "BEGIN\n" + body + "RETURN NULL;\nEND $tsql$", null);
            _engine.Catalog.Reload(_c);
        }

        static string PlType(TsqlType t) => Types.IsString(t.Name) ? "text" : Types.PgType(t);

        void SaveProc(SchemaObjectName name, string body)
        {
            // ON CONFLICT replaces the stored body when a procedure of that name already exists.
            // SQL Server instead raises error 2714 on CREATE PROCEDURE for an existing name.
            Pg("INSERT INTO _tsql_procs (name, body) VALUES ($1, $2) ON CONFLICT (name) DO UPDATE SET body = EXCLUDED.body",
                new[] { new Variable("", null, Translator.TableName(name)), new Variable("", null, body) });
            lock (ProcCache) ProcCache.Remove(Translator.TableName(name));
        }

        // ---------------- EXEC, procedures ----------------

        static readonly Dictionary<string, ProcedureStatementBody> ProcCache = new Dictionary<string, ProcedureStatementBody>();

        void Execute(ExecuteStatement ex, Frame f)
        {
            var spec = ex.ExecuteSpecification;
            switch (spec.ExecutableEntity)
            {
                case ExecutableProcedureReference p:
                    {
                        string name = p.ProcedureReference?.ProcedureReference?.Name.BaseIdentifier.Value
                            ?? Convert.ToString(Eval(p.ProcedureReference.ProcedureVariable, f));
                        var args = new List<SqlParam>();
                        var outTargets = new List<(SqlParam, string)>();
                        foreach (var ep in p.Parameters)
                        {
                            var sp = new SqlParam { Name = ep.Variable?.Name ?? "", Value = ep.ParameterValue is DefaultLiteral dl ? dl : Eval(ep.ParameterValue, f), IsOutput = ep.IsOutput };
                            if (ep.ParameterValue is VariableReference vr) { sp.TypeName = Var(f, vr.Name).TypeName; if (ep.IsOutput) outTargets.Add((sp, vr.Name)); }
                            args.Add(sp);
                        }
                        int rv = CallProc(name, args, out var outputs);
                        foreach (var (sp, target) in outTargets)
                        {
                            var o = outputs.FirstOrDefault(x => x.Name.Equals(sp.Name, StringComparison.OrdinalIgnoreCase));
                            if (o != null) { var v = Var(f, target); v.Value = Types.Coerce(o.Value, v.TypeName); }
                        }
                        if (spec.Variable != null) Var(f, spec.Variable.Name).Value = rv;
                        break;
                    }
                case ExecutableStringList sl:
                    {
                        string sql = string.Concat(sl.Strings.Select(s => Convert.ToString(Eval(s, f), CultureInfo.InvariantCulture)));
                        RunText(sql, new Frame());
                        break;
                    }
                default: throw Translator.Unsupported(spec.ExecutableEntity);
            }
        }

        /// <summary>Runs a stored procedure (or a system procedure); output parameters come back in outputs
        /// (declared procedures: every declared parameter, in order).</summary>
        int CallProc(string name, List<SqlParam> args, out List<Variable> outputs)
        {
            string key = name.Trim();
            int dot = key.LastIndexOf('.');
            // The schema part of the name is discarded, so dbo.p and any other schema's p resolve
            // to the same stored procedure. SQL Server keeps procedures in different schemas
            // apart.
            if (dot >= 0) key = key.Substring(dot + 1);
            key = key.Trim('[', ']', '"').ToLowerInvariant();
            outputs = new List<Variable>();
            switch (key)
            {
                case "sp_procedure_params_100_managed": case "sp_procedure_params_managed": ProcedureParams(args); return 0;
                case "sp_executesql": return ExecuteSql(args, outputs);
            }
            var body = LoadProc(key) ?? throw new TsqlException(2812, $"Could not find stored procedure '{name}'.");
            var f = new Frame { Proc = key };
            int pos = 0;
            foreach (var p in body.Parameters)
            {
                string pname = p.VariableName.Value;
                string type = Types.Parse(p.DataType).ToString();
                // A named argument that matches no declared parameter is ignored here, and so are
                // positional arguments beyond the declared list. SQL Server fails such a call with
                // an error saying the name is not a parameter, or that too many arguments were
                // given.
                var arg = args.FirstOrDefault(a => string.Equals(a.Name, pname, StringComparison.OrdinalIgnoreCase))
                          ?? (pos < args.Count && string.IsNullOrEmpty(args[pos].Name) ? args[pos] : null);
                pos++;
                if (arg != null && string.IsNullOrEmpty(arg.Name)) arg.Name = pname;   // positional: the output comes back under the declared name
                object value;
                if (arg != null && !(arg.Value is DefaultLiteral)) value = Types.Coerce(arg.Value, type);
                else if (p.Value != null) value = Types.Coerce(Eval(p.Value, f), type);
                else throw new TsqlException(201, $"Procedure or function '{key}' expects parameter '{pname}', which was not supplied.");
                f.Vars[pname] = new Variable(pname, type, value);
            }
            bool noCount = _noCount;
            try { Run(body.StatementList?.Statements ?? new List<TSqlStatement>(), f, null); }
            finally { _noCount = noCount; }
            foreach (var p in body.Parameters)
                if (p.Modifier == ParameterModifier.Output) outputs.Add(f.Vars[p.VariableName.Value]);
            return f.ReturnValue;
        }

        /// <summary>EXEC sp_executesql @stmt, N'@p type [OUTPUT], ...', @p = value [OUTPUT], ... (Pagination's count): the
        /// statement runs in a frame of its own holding the declared parameters; they come back in outputs.</summary>
        int ExecuteSql(List<SqlParam> args, List<Variable> outputs)
        {
            var f = new Frame();
            var decls = Regex.Matches(args.Count > 1 ? Convert.ToString(args[1].Value) : "", @"(@\w+)\s+(\w+(?:\s*\([^)]*\))?)", RegexOptions.IgnoreCase);
            for (int i = 0; i < decls.Count; i++)
            {
                string pname = decls[i].Groups[1].Value, type = decls[i].Groups[2].Value;
                var arg = args.Skip(2).FirstOrDefault(a => string.Equals(a.Name, pname, StringComparison.OrdinalIgnoreCase))
                          ?? (i + 2 < args.Count && string.IsNullOrEmpty(args[i + 2].Name) ? args[i + 2] : null);
                if (arg != null && string.IsNullOrEmpty(arg.Name)) arg.Name = pname;
                f.Vars[pname] = new Variable(pname, type, arg == null ? DBNull.Value : Types.Coerce(arg.Value, type));
                outputs.Add(f.Vars[pname]);
            }
            RunText(args.Count > 0 ? Convert.ToString(args[0].Value) : "", f);
            return 0;
        }

        ProcedureStatementBody LoadProc(string key)
        {
            lock (ProcCache) if (ProcCache.TryGetValue(key, out var b)) return b;
            string text = null;
            Query("SELECT body FROM _tsql_procs WHERE name = $1", new[] { new Variable("", null, key) }, r => { if (r.Read()) text = r.GetString(0); });
            if (text == null) return null;
            var body = Parse(text).Batches[0].Statements.OfType<ProcedureStatementBody>().First();
            lock (ProcCache) ProcCache[key] = body;
            return body;
        }

        /// <summary>sp_procedure_params_100_managed: what SqlCommandBuilder.DeriveParameters reads.</summary>
        void ProcedureParams(List<SqlParam> args)
        {
            string name = Convert.ToString(args.FirstOrDefault(a => a.Name.Equals("@procedure_name", StringComparison.OrdinalIgnoreCase))?.Value ?? args.FirstOrDefault()?.Value);
            var rs = new ResultSet();
            void Col(string n, string type, int len = -1) => rs.Columns.Add(new ColumnInfo { Name = n, SqlType = type, MaxLength = len });
            Col("PARAMETER_NAME", "nvarchar", 128); Col("PARAMETER_TYPE", "smallint"); Col("DATA_TYPE", "smallint"); Col("MANAGED_DATA_TYPE", "smallint");
            Col("CHARACTER_MAXIMUM_LENGTH", "int"); Col("NUMERIC_PRECISION", "smallint"); Col("NUMERIC_SCALE", "smallint");
            Col("TYPE_CATALOG_NAME", "nvarchar", 128); Col("TYPE_SCHEMA_NAME", "nvarchar", 128); Col("TYPE_NAME", "nvarchar", 128);
            Col("XML_CATALOGNAME", "nvarchar", 128); Col("XML_SCHEMANAME", "nvarchar", 128); Col("XML_SCHEMACOLLECTIONNAME", "nvarchar", 128); Col("SS_DATETIME_PRECISION", "smallint");
            var body = name == null ? null : LoadProc(name.Trim('[', ']').ToLowerInvariant());
            if (body != null)
            {
                void Row(string pname, short dir, TsqlType t)
                {
                    // OLE DB type, SqlDbType (what SqlCommand.DeriveParameters reads), length
                    (short ole, short managed, object len) = t.Name switch
                    {
                        "int" => ((short)3, (short)8, (object)DBNull.Value), "bigint" => ((short)20, (short)0, DBNull.Value), "smallint" => ((short)2, (short)16, DBNull.Value),
                        "tinyint" => ((short)17, (short)20, DBNull.Value), "bit" => ((short)11, (short)2, DBNull.Value), "decimal" or "numeric" => ((short)131, (short)5, DBNull.Value),
                        "money" => ((short)6, (short)9, DBNull.Value), "smallmoney" => ((short)6, (short)17, DBNull.Value),
                        "float" => ((short)5, (short)6, DBNull.Value), "real" => ((short)4, (short)13, DBNull.Value), "datetime" => ((short)135, (short)4, DBNull.Value),
                        "smalldatetime" => ((short)135, (short)15, DBNull.Value), "date" => ((short)133, (short)31, DBNull.Value), "uniqueidentifier" => ((short)72, (short)14, DBNull.Value),
                        "char" => ((short)129, (short)3, t.Length), "varchar" => ((short)129, (short)22, Math.Max(t.Length, 0)),
                        "nchar" => ((short)130, (short)10, t.Length), "nvarchar" or "sysname" => ((short)130, (short)12, Math.Max(t.Length, 0)),
                        "text" => ((short)201, (short)18, 2147483647), "ntext" => ((short)203, (short)11, 1073741823), "image" => ((short)205, (short)7, 2147483647),
                        "binary" => ((short)128, (short)1, t.Length), "varbinary" => ((short)128, (short)21, Math.Max(t.Length, 0)), _ => ((short)12, (short)23, DBNull.Value)
                    };
                    bool dec = t.Name is "decimal" or "numeric";
                    rs.Rows.Add(new object[] { pname, dir, ole, managed, len, (short)(dec ? t.Precision : t.Name == "int" ? 10 : 0), (short)(dec ? t.Scale : 0),
                        DBNull.Value, DBNull.Value, t.Name, DBNull.Value, DBNull.Value, DBNull.Value, t.Name is "datetime" ? (object)(short)3 : DBNull.Value });
                }
                Row("@RETURN_VALUE", 4, Types.Parse("int"));
                foreach (var p in body.Parameters)
                    Row(p.VariableName.Value, p.Modifier == ParameterModifier.Output ? (short)2 : (short)1, Types.Parse(p.DataType));
            }
            _out.Add(rs);
        }

        // ---------------- PostgreSQL ----------------

        NpgsqlCommand Command(string sql, IList<Variable> args)
        {
            var cmd = new NpgsqlCommand(sql, _c, _tx);
            if (args != null)
                foreach (var a in args)
                {
                    var p = new NpgsqlParameter { Value = Types.ToPg(a.Value) };
                    if (a.Value is string || a.Value == null || a.Value is DBNull) p.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
                    cmd.Parameters.Add(p);
                }
            return cmd;
        }

        /// <summary>A statement without result rows; returns the rows affected.</summary>
        int Pg(string sql, IList<Variable> args)
        {
            int n = 0;
            Guarded(() => { using var cmd = Command(sql, args); n = cmd.ExecuteNonQuery(); });
            return n;
        }

        void Query(string sql, IList<Variable> args, Action<NpgsqlDataReader> read, bool schemaOnly = false)
        {
            Guarded(() =>
            {
                using var cmd = Command(sql, args);
                using var r = cmd.ExecuteReader(schemaOnly ? System.Data.CommandBehavior.SchemaOnly : System.Data.CommandBehavior.Default);
                read(r);
            });
        }

        /// <summary>Inside a transaction each statement runs under a savepoint: an error undoes the statement, not the transaction.</summary>
        void Guarded(Action a)
        {
            if (_tx == null) { try { a(); } catch (PostgresException e) { throw Map(e); } return; }
            using (var sp = new NpgsqlCommand("SAVEPOINT tsql_stmt", _c, _tx)) sp.ExecuteNonQuery();
            try { a(); }
            catch (PostgresException e)
            {
                using (var rb = new NpgsqlCommand("ROLLBACK TO SAVEPOINT tsql_stmt", _c, _tx)) rb.ExecuteNonQuery();
                throw Map(e);
            }
            using (var rel = new NpgsqlCommand("RELEASE SAVEPOINT tsql_stmt", _c, _tx)) rel.ExecuteNonQuery();
        }

        static TsqlException Map(PostgresException e)
        {
            string table = e.TableName ?? "", cons = e.ConstraintName ?? "";
            switch (e.SqlState)
            {
                case "23505":
                    return cons.EndsWith("_pkey") || cons.EndsWith("_key")
                        ? new TsqlException(2627, $"Violation of {(cons.EndsWith("_pkey") ? "PRIMARY" : "UNIQUE")} KEY constraint '{cons}'. Cannot insert duplicate key in object 'dbo.{table}'. {e.Detail}", 14)
                        : new TsqlException(2601, $"Cannot insert duplicate key row in object 'dbo.{table}' with unique index '{cons}'. {e.Detail}", 14);
                case "23503":
                    return new TsqlException(547, $"The statement conflicted with the FOREIGN KEY constraint \"{cons}\". The conflict occurred in database \"CRMS\", table \"dbo.{table}\". {e.Detail}");
                case "23502": return new TsqlException(515, $"Cannot insert the value NULL into column '{e.ColumnName}', table 'CRMS.dbo.{table}'; column does not allow nulls.");
                case "42P01":
                    var m = Regex.Match(e.MessageText, "\"([^\"]+)\"");
                    return new TsqlException(208, $"Invalid object name '{(m.Success ? m.Groups[1].Value : e.MessageText)}'.");
                case "42703":
                    var c = Regex.Match(e.MessageText, "column \"?([^\" ]+)\"?");
                    return new TsqlException(207, $"Invalid column name '{(c.Success ? c.Groups[1].Value.Split('.').Last() : e.MessageText)}'.");
                case "42702": return new TsqlException(209, "Ambiguous column name: " + e.MessageText);
                case "22001": return new TsqlException(8152, "String or binary data would be truncated.");
                case "22012": return new TsqlException(8134, "Divide by zero error encountered.");
                case "22P02": case "22007": case "22008": return new TsqlException(245, "Conversion failed: " + e.MessageText);
                case "22003": return new TsqlException(8115, "Arithmetic overflow error: " + e.MessageText);
                case "40001": case "40P01": return new TsqlException(1205, "Transaction was deadlocked: " + e.MessageText, 13);
                case "42P07": return new TsqlException(2714, $"There is already an object named in the database: {e.MessageText}");
                case "42601": return new TsqlException(102, "Incorrect syntax: " + e.MessageText, 15);
                case "42883": case "42804": return new TsqlException(206, "Operand type clash: " + e.MessageText);
            }
            return new TsqlException(8180, e.MessageText);
        }
    }
}
