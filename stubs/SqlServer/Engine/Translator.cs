// Stand-in for Microsoft SQL Server (see README): turns parsed T-SQL (ScriptDom) into PostgreSQL text.
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Engine
{
    /// <summary>Translates one statement or expression; variables become $n parameters.</summary>
    sealed class Translator
    {
        readonly Catalog _cat;
        readonly Func<string, Variable> _var;          // variable lookup (@name, @@name) -> value/type
        public readonly List<Variable> Args = new List<Variable>();
        readonly Dictionary<string, int> _argIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public Translator(Catalog cat, Func<string, Variable> var) { _cat = cat; _var = var; }

        CatTable _qualTable; string _qualRef;
        /// <summary>UPDATE/DELETE ... FROM: unqualified columns of the target table get the name it has in FROM.</summary>
        public void Qualify(string table, string refName) { _qualTable = _cat.Table(table); _qualRef = refName; }

        public static string Id(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        public static string Id(Identifier id) => Id(id.Value);

        public static string TableName(SchemaObjectName n) => n.BaseIdentifier.Value.ToLowerInvariant();
        public string Table(SchemaObjectName n) => Id(n.BaseIdentifier.Value);

        /// <summary>Inside a PL/pgSQL function body (T-SQL scalar function) variables are PL/pgSQL variables.</summary>
        public bool PlPgSql;
        public static string PlVar(string name) => "tv_" + name.TrimStart('@').ToLowerInvariant();

        string Param(string name)
        {
            if (PlPgSql) return PlVar(name);
            if (!_argIndex.TryGetValue(name, out int i))
            {
                var v = _var(name) ?? throw new TsqlException(137, $"Must declare the scalar variable \"{name}\".");
                Args.Add(v); i = Args.Count; _argIndex[name] = i;
            }
            var a = Args[i - 1];
            // untyped strings let PostgreSQL infer the type from the context (as SQL Server converts implicitly)
            return a.Value is string || a.Value == null || a.Value is DBNull ? "$" + i : "$" + i + "::" + Types.PgType(a.TypeName, a.Value);
        }

        // ---------------- statements ----------------

        public string Select(SelectStatement s) => Query(s.QueryExpression);

        public string Query(QueryExpression q)
        {
            switch (q)
            {
                case QuerySpecification qs: return QuerySpec(qs, null);
                case QueryParenthesisExpression p:
                    return "(" + Query(p.QueryExpression) + ")" + OrderBy(p.OrderByClause);
                // Only UNION is translated. A query joined by EXCEPT or INTERSECT reaches
                // Unsupported and fails with error 102 in this stub, whereas SQL Server runs both.
                case BinaryQueryExpression b when b.BinaryQueryExpressionType == BinaryQueryExpressionType.Union:
                    return Operand(b.FirstQueryExpression) + " UNION" + (b.All ? " ALL " : " ") + Operand(b.SecondQueryExpression) + OrderBy(b.OrderByClause);
            }
            throw Unsupported(q);
        }

        // a UNION member with its own TOP (LIMIT) or ORDER BY needs parentheses in PostgreSQL
        string Operand(QueryExpression q) =>
            q is QuerySpecification qs && (qs.TopRowFilter != null || qs.OrderByClause != null) ? "(" + Query(q) + ")" : Query(q);

        /// <summary>SELECT list; with assign != null, variable assignments are collected there (SELECT @v = ...).</summary>
        public string QuerySpec(QuerySpecification q, List<string> assign)
        {
            var sb = new StringBuilder("SELECT ");
            if (q.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
            bool first = true;
            foreach (var e in q.SelectElements)
            {
                if (!first) sb.Append(", "); first = false;
                switch (e)
                {
                    case SelectStarExpression st:
                        sb.Append(st.Qualifier == null ? "*" : string.Join(".", st.Qualifier.Identifiers.Select(Id)) + ".*");
                        break;
                    case SelectScalarExpression sc:
                        sb.Append(sc.Expression is VariableReference vr ? TypedParam(vr.Name) : Expr(sc.Expression));
                        if (sc.ColumnName != null) sb.Append(" AS ").Append(Id(sc.ColumnName.Value));
                        break;
                    case SelectSetVariable sv:
                        if (assign == null) throw new TsqlException(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                        assign.Add(sv.Variable.Name);
                        sb.Append(Expr(sv.Expression));
                        break;
                    default: throw Unsupported(e);
                }
            }
            if (q.FromClause != null) sb.Append(" FROM ").Append(From(q.FromClause.TableReferences));
            if (q.WhereClause != null) sb.Append(" WHERE ").Append(Bool(q.WhereClause.SearchCondition));
            if (q.GroupByClause != null)
                sb.Append(" GROUP BY ").Append(string.Join(", ", q.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) : throw Unsupported(g))));
            if (q.HavingClause != null) sb.Append(" HAVING ").Append(Bool(q.HavingClause.SearchCondition));
            sb.Append(OrderBy(q.OrderByClause));
            // TOP becomes LIMIT with only its expression, so TOP n PERCENT and WITH TIES are
            // ignored in this stub. SQL Server instead returns that percentage of rows, or adds
            // the rows that tie with the last one.
            if (q.TopRowFilter != null) sb.Append(" LIMIT ").Append(Expr(q.TopRowFilter.Expression));
            if (q.OffsetClause != null) sb.Append(" OFFSET (").Append(Expr(q.OffsetClause.OffsetExpression)).Append(") ROWS FETCH NEXT (").Append(Expr(q.OffsetClause.FetchExpression)).Append(") ROWS ONLY");
            return sb.ToString();
        }

        string TypedParam(string name)
        {
            if (PlPgSql) return PlVar(name);
            string p = Param(name);
            if (p.Contains("::")) return p;
            var v = Args[_argIndex[name] - 1];
            return "CAST(" + p + " AS " + Types.PgType(v.TypeName ?? "nvarchar", v.Value) + ")";
        }

        // SQL Server sorts NULL below every value: first when ascending, last when descending
        string OrderBy(OrderByClause o)
        {
            if (o == null) return "";
            return " ORDER BY " + string.Join(", ", o.OrderByElements.Select(e =>
                Expr(e.Expression) + (e.SortOrder == SortOrder.Descending ? " DESC NULLS LAST" : " NULLS FIRST")));
        }

        public string From(IList<TableReference> refs) => string.Join(", ", refs.Select(TableRef));

        string TableRef(TableReference t)
        {
            switch (t)
            {
                case NamedTableReference n:
                    return Table(n.SchemaObject) + (n.Alias != null ? " " + Id(n.Alias) : "");
                case QualifiedJoin j:
                    string jt = j.QualifiedJoinType switch
                    {
                        QualifiedJoinType.Inner => "INNER JOIN", QualifiedJoinType.LeftOuter => "LEFT JOIN",
                        QualifiedJoinType.RightOuter => "RIGHT JOIN", _ => "FULL JOIN"
                    };
                    return TableRef(j.FirstTableReference) + " " + jt + " " + TableRef(j.SecondTableReference) + " ON " + Bool(j.SearchCondition);
                // Only CROSS JOIN is translated. CROSS APPLY and OUTER APPLY throw error 102 here,
                // unlike SQL Server, which accepts them.
                case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                    return TableRef(u.FirstTableReference) + " CROSS JOIN " + TableRef(u.SecondTableReference);
                case QueryDerivedTable d:
                    return "(" + Query(d.QueryExpression) + ") " + Id(d.Alias) + (d.Columns.Count > 0 ? "(" + string.Join(", ", d.Columns.Select(Id)) + ")" : "");
                case JoinParenthesisTableReference p:
                    return "(" + TableRef(p.Join) + ")";
            }
            throw Unsupported(t);
        }

        // ---------------- boolean expressions ----------------

        public string Bool(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanBinaryExpression bb:
                    return Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression);
                case BooleanParenthesisExpression p: return "(" + Bool(p.Expression) + ")";
                case BooleanNotExpression n: return "NOT (" + Bool(n.Expression) + ")";
                case BooleanComparisonExpression c:
                    string op = c.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">", BooleanComparisonType.LessThan => "<",
                        BooleanComparisonType.GreaterThanOrEqualTo => ">=", BooleanComparisonType.LessThanOrEqualTo => "<=",
                        BooleanComparisonType.NotEqualToBrackets => "<>", BooleanComparisonType.NotEqualToExclamation => "<>",
                        BooleanComparisonType.NotLessThan => ">=", BooleanComparisonType.NotGreaterThan => "<=",
                        _ => throw Unsupported(c)
                    };
                    return Value(c.FirstExpression, IsNumberColumn(c.SecondExpression)) + " " + op + " " + Value(c.SecondExpression, IsNumberColumn(c.FirstExpression));
                case BooleanIsNullExpression isn:
                    return (isn.Expression is VariableReference iv ? TypedParam(iv.Name) : Expr(isn.Expression)) + (isn.IsNot ? " IS NOT NULL" : " IS NULL");
                case BooleanTernaryExpression t:
                    return Expr(t.FirstExpression) + (t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ")
                        + Expr(t.SecondExpression) + " AND " + Expr(t.ThirdExpression);
                case InPredicate i:
                    return Expr(i.Expression) + (i.NotDefined ? " NOT IN (" : " IN (")
                        + (i.Subquery != null ? Query(i.Subquery.QueryExpression) : string.Join(", ", i.Values.Select(v => Value(v, IsNumberColumn(i.Expression))))) + ")";
                // ILIKE reads square brackets literally. A pattern such as '[a-c]%' matches a
                // character range in SQL Server but only the literal bracket text in this stub.
                case LikePredicate l:
                    // string columns compare case-insensitively (collation tsql_ci, as SQL Server's default); LIKE needs ILIKE under "C"
                    return "CAST(" + Expr(l.FirstExpression) + " AS text) COLLATE \"C\"" + (l.NotDefined ? " NOT ILIKE " : " ILIKE ") + Expr(l.SecondExpression)
                        + " ESCAPE " + (l.EscapeExpression != null ? Expr(l.EscapeExpression) : "''");
                case ExistsPredicate e: return "EXISTS (" + Query(e.Subquery.QueryExpression) + ")";
            }
            throw Unsupported(b);
        }

        // ---------------- scalar expressions ----------------

        bool IsNumberColumn(ScalarExpression e) =>
            e is ColumnReferenceExpression c && c.ColumnType == ColumnType.Regular && _cat.IsNumberColumn(c.MultiPartIdentifier.Identifiers.Last().Value);

        /// <summary>A value meant for a number or a date: SQL Server turns '' into 0 or 1900-01-01 where PostgreSQL refuses it.</summary>
        public string Value(ScalarExpression e, bool number, bool date = false) =>
            (number || date) && (e is StringLiteral s && s.Value.Trim().Length == 0 || e is VariableReference v && _var(v.Name)?.Value is string sv && sv.Trim().Length == 0) ? (number ? "0" : "'1900-01-01'") : Expr(e);

        public string Expr(ScalarExpression e)
        {
            switch (e)
            {
                case null: return "NULL";
                case IntegerLiteral i: return i.Value;
                case NumericLiteral n: return n.Value;
                case RealLiteral r: return r.Value;
                case MoneyLiteral m: return m.Value.TrimStart('$');
                case StringLiteral s: return "'" + s.Value.Replace("'", "''") + "'";
                case NullLiteral: return "NULL";
                case BinaryLiteral bl: return "'\\x" + bl.Value.Substring(2) + "'::bytea";
                case DefaultLiteral: return "DEFAULT";
                case VariableReference v: return Param(v.Name);
                case GlobalVariableExpression g: return Param(g.Name);
                case ColumnReferenceExpression c:
                    if (c.ColumnType == ColumnType.Wildcard) return "*";
                    if (_qualTable != null && c.MultiPartIdentifier.Identifiers.Count == 1 && _qualTable.Columns.Any(x => x.Name.Equals(c.MultiPartIdentifier.Identifiers[0].Value, StringComparison.OrdinalIgnoreCase)))
                        return Id(_qualRef) + "." + Id(c.MultiPartIdentifier.Identifiers[0]);
                    return string.Join(".", c.MultiPartIdentifier.Identifiers.Skip(Math.Max(0, c.MultiPartIdentifier.Identifiers.Count - 2)).Select(Id));
                case ParenthesisExpression p: return "(" + Expr(p.Expression) + ")";
                case UnaryExpression u:
                    return (u.UnaryExpressionType == UnaryExpressionType.Negative ? "-" : u.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "~" : "+") + Expr(u.Expression);
                case BinaryExpression b:
                    if (b.BinaryExpressionType == BinaryExpressionType.Add && (IsString(b.FirstExpression) || IsString(b.SecondExpression)))
                        return Expr(b.FirstExpression) + " || " + Expr(b.SecondExpression);
                    string op = b.BinaryExpressionType switch
                    {
                        BinaryExpressionType.Add => "+", BinaryExpressionType.Subtract => "-", BinaryExpressionType.Multiply => "*",
                        BinaryExpressionType.Divide => "/", BinaryExpressionType.Modulo => "%", BinaryExpressionType.BitwiseAnd => "&",
                        BinaryExpressionType.BitwiseOr => "|", _ => "#"
                    };
                    return Expr(b.FirstExpression) + " " + op + " " + Expr(b.SecondExpression);
                case ScalarSubquery sq: return "(" + Query(sq.QueryExpression) + ")";
                case SearchedCaseExpression sc:
                    return "CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
                case SimpleCaseExpression sc:
                    return "CASE " + Expr(sc.InputExpression) + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Expr(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
                case CoalesceExpression co: return "COALESCE(" + string.Join(", ", co.Expressions.Select(Expr)) + ")";
                case NullIfExpression ni: return "NULLIF(" + Expr(ni.FirstExpression) + ", " + Expr(ni.SecondExpression) + ")";
                case CastCall cc: return Cast(cc.Parameter, cc.DataType, null);
                case ConvertCall cv: return Cast(cv.Parameter, cv.DataType, cv.Style);
                case LeftFunctionCall lf: return "left(CAST(" + Expr(lf.Parameters[0]) + " AS text), " + Expr(lf.Parameters[1]) + ")";
                case RightFunctionCall rf: return "right(CAST(" + Expr(rf.Parameters[0]) + " AS text), " + Expr(rf.Parameters[1]) + ")";
                case ParameterlessCall pc:
                    // Every parameterless call other than CURRENT_TIMESTAMP yields the fixed text
                    // 'dbo' in this stub. SQL Server returns the actual login name for
                    // SYSTEM_USER.
                    return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "LOCALTIMESTAMP(3)" : "'dbo'";
                case FunctionCall f: return Function(f);
            }
            throw Unsupported(e);
        }

        string Cast(ScalarExpression arg, DataTypeReference type, ScalarExpression style)
        {
            var t = Types.Parse(type);
            if (Types.IsString(t.Name))
            {
                string s = "tsql_str(" + Expr(arg) + ", " + (style != null ? Expr(style) : "0") + ")";
                return t.Length > 0 ? "CAST(left(" + s + ", " + t.Length + ") AS varchar)" : s;
            }
            return "CAST(" + Expr(arg) + " AS " + Types.PgType(t) + ")";
        }

        /// <summary>
        /// Only these dateparts are recognised. Microsecond, nanosecond and iso_week, which SQL
        /// Server accepts, raise error 155 here.
        /// </summary>
        static readonly Dictionary<string, string> DateParts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["year"] = "year", ["yy"] = "year", ["yyyy"] = "year", ["quarter"] = "quarter", ["qq"] = "quarter", ["q"] = "quarter",
            ["month"] = "month", ["mm"] = "month", ["m"] = "month", ["dayofyear"] = "doy", ["dy"] = "doy", ["y"] = "doy",
            ["day"] = "day", ["dd"] = "day", ["d"] = "day", ["week"] = "week", ["wk"] = "week", ["ww"] = "week",
            ["weekday"] = "dow", ["dw"] = "dow", ["hour"] = "hour", ["hh"] = "hour", ["minute"] = "minute", ["mi"] = "minute", ["n"] = "minute",
            ["second"] = "second", ["ss"] = "second", ["s"] = "second", ["millisecond"] = "millisecond", ["ms"] = "millisecond",
        };

        static string DatePart(ScalarExpression e)
        {
            string n = e is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers.Last().Value : e is Literal s ? s.Value : null;
            if (n == null || !DateParts.TryGetValue(n, out var p)) throw new TsqlException(155, $"'{n}' is not a recognized datepart option.");
            return p;
        }

        string Function(FunctionCall f)
        {
            string name = f.FunctionName.Value.ToLowerInvariant();
            var a = f.Parameters;
            string A(int i) => Expr(a[i]);
            string T(int i) => "CAST(" + Expr(a[i]) + " AS text)";
            string C(int i) => "CAST(" + Expr(a[i]) + " AS text) COLLATE \"C\"";   // substring searches need a deterministic collation
            if (f.CallTarget != null && !(f.CallTarget is MultiPartIdentifierCallTarget))
                throw Unsupported(f);
            bool userFn = f.CallTarget is MultiPartIdentifierCallTarget;   // dbo.Fn(...)
            if (!userFn)
            switch (name)
            {
                case "getdate": return "LOCALTIMESTAMP(3)";
                // COALESCE keeps the whole replacement value here. SQL Server's ISNULL converts
                // the replacement to the first argument's type, so ISNULL on a varchar(2) NULL
                // with 'abcd' gives 'ab' there but 'abcd' in this stub.
                case "isnull": return "COALESCE(" + A(0) + ", " + (IsString(a[0]) && !IsString(a[1]) ? T(1) : A(1)) + ")";   // the first argument's type
                case "len": return "length(rtrim(" + T(0) + "))";
                case "charindex": return a.Count > 2 ? "tsql_charindex(" + C(0) + ", " + C(1) + ", " + A(2) + ")" : "strpos(" + C(1) + ", " + C(0) + ")";
                case "substring": return "substr(" + T(0) + ", " + A(1) + ", " + A(2) + ")";
                case "ltrim": case "rtrim": return name + "(" + T(0) + ")";
                case "char": return "chr(" + A(0) + ")";
                case "year": case "month": case "day":
                    return "CAST(EXTRACT(" + name + " FROM CAST(" + A(0) + " AS timestamp)) AS int)";
                case "datepart": return "tsql_datepart('" + DatePart(a[0]) + "', " + A(1) + ")";
                case "dateadd": return "tsql_dateadd('" + DatePart(a[0]) + "', " + A(1) + ", " + A(2) + ")";
                case "datediff": return "tsql_datediff('" + DatePart(a[0]) + "', " + A(1) + ", " + A(2) + ")";
                case "newid": return "gen_random_uuid()";
                // This reads the same variable as @@IDENTITY, so the stub does not tell the two
                // apart. In SQL Server, SCOPE_IDENTITY ignores identity values generated in other
                // scopes, such as triggers.
                case "scope_identity": return Param("@@identity");
                case "isnumeric": return "tsql_isnumeric(" + C(0) + ")";
                // PostgreSQL's avg over integers returns a fractional numeric, while SQL Server's
                // AVG of an int column returns int. For values 1 and 2 this stub gives 1.5, where
                // SQL Server gives 1.
                case "max": case "min": case "sum": case "avg":
                    return name + "(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + string.Join(", ", a.Select(Expr)) + ")";
                case "count":
                    string arg = a.Count == 0 || (a[0] is ColumnReferenceExpression cr && cr.ColumnType == ColumnType.Wildcard) ? "*" : (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + A(0);
                    return "CAST(count(" + arg + ") AS int)";
            }
            // user-defined scalar function: arguments converted to the declared types, as SQL Server does
            var types = _cat.FunctionArgs(name);
            return Id(f.FunctionName) + "(" + string.Join(", ", a.Select((x, i) => types != null && i < types.Length ? "CAST(" + Expr(x) + " AS " + types[i] + ")" : Expr(x))) + ")";
        }

        // ---------------- static typing (for '+') ----------------

        public bool IsString(ScalarExpression e)
        {
            switch (e)
            {
                case StringLiteral: return true;
                case ParenthesisExpression p: return IsString(p.Expression);
                case VariableReference v: { var x = _var(v.Name); return x != null && (x.TypeName != null ? Types.IsString(Types.Parse(x.TypeName).Name) : x.Value is string); }
                case ColumnReferenceExpression c when c.ColumnType == ColumnType.Regular:
                    return _cat.IsStringColumn(c.MultiPartIdentifier.Identifiers.Last().Value);
                case BinaryExpression b: return b.BinaryExpressionType == BinaryExpressionType.Add && (IsString(b.FirstExpression) || IsString(b.SecondExpression));
                case CastCall cc: return Types.IsString(Types.Parse(cc.DataType).Name);
                case ConvertCall cv: return Types.IsString(Types.Parse(cv.DataType).Name);
                case LeftFunctionCall: case RightFunctionCall: return true;
                case FunctionCall f:
                    switch (f.FunctionName.Value.ToLowerInvariant())
                    {
                        case "substring": case "ltrim": case "rtrim": case "char": return true;
                        case "isnull": return IsString(f.Parameters[0]) || IsString(f.Parameters[1]);
                        case "max": case "min": return f.Parameters.Count == 1 && IsString(f.Parameters[0]);
                    }
                    return false;
                case SearchedCaseExpression sc: return sc.WhenClauses.Any(w => IsString(w.ThenExpression)) || IsString(sc.ElseExpression);
                case SimpleCaseExpression sc: return sc.WhenClauses.Any(w => IsString(w.ThenExpression)) || IsString(sc.ElseExpression);
                case CoalesceExpression co: return co.Expressions.Any(IsString);
                case ScalarSubquery sq when sq.QueryExpression is QuerySpecification qs && qs.SelectElements.Count == 1 && qs.SelectElements[0] is SelectScalarExpression se:
                    return IsString(se.Expression);
            }
            return false;
        }

        public static Exception Unsupported(TSqlFragment f) =>
            new TsqlException(102, $"Incorrect syntax near '{(f.FirstTokenIndex >= 0 && f.ScriptTokenStream != null ? f.ScriptTokenStream[f.FirstTokenIndex].Text : f.GetType().Name)}' (not supported by the stand-in: {f.GetType().Name}).");
    }

    sealed class TsqlException : Exception
    {
        public readonly int Number; public readonly byte Severity;
        public TsqlException(int number, string message, byte severity = 16) : base(message) { Number = number; Severity = severity; }
    }

    /// <summary>A T-SQL variable or parameter.</summary>
    sealed class Variable
    {
        public string Name, TypeName; public object Value;
        public Variable(string name, string type, object value) { Name = name; TypeName = type; Value = value; }
    }
}
