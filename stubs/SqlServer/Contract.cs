// Stand-in for Microsoft SQL Server (see README): the contract between the TDS front end
// (Tds/*.cs) and the T-SQL engine that runs on PostgreSQL (Engine/*.cs).
using System.Collections.Generic;

namespace SqlServerStandIn
{
    /// <summary>A parameter as the client sent it (RPC / sp_executesql) or a procedure declares it.</summary>
    public sealed class SqlParam
    {
        public string Name;          // with the leading '@'; may be empty for positional RPC parameters
        public string TypeName;      // T-SQL type as declared, e.g. "int", "nvarchar(50)", "decimal(18,2)"
        public object Value;         // CLR value (DBNull.Value for NULL): int, long, short, byte, bool, decimal,
                                     // double, float, DateTime, string, Guid, byte[]
        public bool IsOutput;
    }

    /// <summary>One column of a result set, with what SqlCommandBuilder / KeyInfo need.</summary>
    public sealed class ColumnInfo
    {
        public string Name;
        public string SqlType;       // base T-SQL type name in lower case: int, bigint, smallint, tinyint, bit,
                                     // decimal, numeric, money, float, real, datetime, smalldatetime,
                                     // char, varchar, nchar, nvarchar, text, ntext, uniqueidentifier, varbinary, image
        public int MaxLength = -1;   // characters for (n)char/(n)varchar, bytes for varbinary; -1 = max
        public byte Precision;
        public byte Scale;
        public bool Nullable = true;
        public bool IsIdentity;
        public bool IsKey;           // part of the base table's primary key (KeyInfo)
        public string BaseTable;     // base table name when the column comes straight from a table, else null
        public string BaseColumn;
        public bool IsExpression;    // computed in the select list
    }

    public abstract class ExecResult { }

    public sealed class ResultSet : ExecResult
    {
        public List<ColumnInfo> Columns = new List<ColumnInfo>();
        public List<object[]> Rows = new List<object[]>();   // values as in SqlParam.Value
    }

    /// <summary>"(n rows affected)" of an INSERT/UPDATE/DELETE (DONE token with count).</summary>
    public sealed class RowCount : ExecResult { public long Count; }

    /// <summary>An error as SQL Server reports it; the batch stops after it unless the engine says otherwise.</summary>
    public sealed class SqlError : ExecResult
    {
        public int Number = 50000; public byte State = 1; public byte Severity = 16;
        public string Message; public string Procedure = ""; public int LineNumber = 1;
    }

    /// <summary>Stored procedure return status (RETURNSTATUS token).</summary>
    public sealed class ReturnStatus : ExecResult { public int Value; }

    /// <summary>Output parameter value after a procedure / sp_executesql (RETURNVALUE token).</summary>
    public sealed class OutputValue : ExecResult { public SqlParam Param; }

    public sealed class ExecOptions
    {
        public bool SchemaOnly;      // SET FMTONLY ON: result sets with columns and no rows, no side effects
    }

    /// <summary>The engine: one per process, opened on the PostgreSQL database behind it.</summary>
    public interface IEngine
    {
        ISession OpenSession(string database, string user);
        /// <summary>Checks a login against the settings.</summary>
        bool CheckLogin(string user, string password);
    }

    /// <summary>One client connection. Results are produced in order; an SqlError stops the batch.</summary>
    public interface ISession : System.IDisposable
    {
        /// <summary>SQL batch, or sp_executesql with its parameters (parameters may be empty).</summary>
        IEnumerable<ExecResult> ExecuteBatch(string sql, IReadOnlyList<SqlParam> parameters, ExecOptions options);
        /// <summary>RPC to a stored procedure by name (also system procedures such as
        /// sp_procedure_params_100_managed used by SqlCommandBuilder.DeriveParameters).
        /// Yields result sets, then OutputValue for each output parameter and a ReturnStatus.</summary>
        IEnumerable<ExecResult> ExecuteProcedure(string name, IReadOnlyList<SqlParam> parameters, ExecOptions options);
        void BeginTransaction(string name);
        void Commit();
        void Rollback();
        bool InTransaction { get; }
        /// <summary>@@TRANCOUNT-style descriptor the TDS layer echoes in ENVCHANGE; any stable non-zero id while open.</summary>
        long TransactionId { get; }
    }
}
