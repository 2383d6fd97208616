/*
 * Wraps an Enterprise Library Database object so callers can run SQL text or stored procedures and
 * get back filled DataSets or DataTables, data readers, affected-row counts or single values.
 * Instances come from two static caches: one for the configured default database and one slot for
 * the most recently requested named database. Public overloads build a DbCommand, attach
 * parameters, and pass it to a few private methods that hand it to the Database object; passing a
 * transaction runs the command on that transaction's connection. Parameters arrive in two forms:
 * plain values that the library pairs with a stored procedure's parameters, or ready-made
 * parameter objects added straight to the command.
 */
#region using System

using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

#endregion

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// Helper class that makes it easier to work with the provided Data Access Block.
    /// </summary>
    public class SqlHelper
    {
        #region "Class Data Members"

        /// <summary>
        /// The Data Access Block database that every command on this instance is built from and run
        /// against; it is set once, in a constructor.
        /// </summary>
        private Database database;
        /// <summary>
        /// Cached helper for the default configured database, created on the first GetInstance()
        /// call and reused afterwards.
        /// </summary>
        private static SqlHelper sqlHelper = null;
        /// <summary>
        /// A single cache slot for a named database; it holds only the helper for the most recently
        /// requested name.
        /// </summary>
        private static SqlHelper sqlHelperWithPara = null;
        /// <summary>
        /// The name used to build the database. It stays null for the default instance, and
        /// GetInstance(string) compares it to decide whether the cached helper can be reused.
        /// </summary>
        private string databaseName;

        /// <summary>
        /// 数据库的连接字串
        /// </summary>
        public string ConnectionString
        {
            // Reads straight from the wrapped database, so it reflects whichever configuration
            // this instance was built from.
            get { return this.database.ConnectionString; }
        }

        /// <summary>
        /// 返回连接对象
        /// </summary>
        public DbConnection Conn
        {
            get
            {
                // Creates a new connection on every read, so two reads give two different objects;
                // the caller owns each one and is responsible for opening and disposing it.
                return this.database.CreateConnection();
            }
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlHelper"/> class.
        /// </summary>
        private SqlHelper()
        {
            // Uses the default database named in the application's Data Access Block
            // configuration.
            this.database = DatabaseFactory.CreateDatabase();
        }

        public static SqlHelper GetInstance()
        {
            // Lazily creates the default helper once; later calls return the same object.
            if (sqlHelper == null)
            {
                sqlHelper = new SqlHelper();
            }
            return sqlHelper;
        }

        /// <summary>
        /// The named instance is cached, and a new one is created when a different provider name
        /// is passed.
        /// </summary>
        public static SqlHelper GetInstance(string databaseProvider)
        {
            // Reads the static slot once into a local, so the name check and the returned value
            // refer to the same helper.
            SqlHelper helper = sqlHelperWithPara;
            // A different name replaces the cached helper rather than adding a second one. For
            // example, asking for A, then B, then A again builds three separate helpers.
            if (helper == null || helper.databaseName != databaseProvider)
            {
                helper = new SqlHelper(databaseProvider);
                sqlHelperWithPara = helper;
            }
            return helper;
        }


        private SqlHelper(string databaseProvider)
        {
            // If the factory throws here, GetInstance(string) never reaches its assignment, so the
            // previously cached helper stays in place.
            this.database = DatabaseFactory.CreateDatabase(databaseProvider);
            this.databaseName = databaseProvider;
        }

        #endregion

        #region LoadData

        /// <summary>
        /// Runs a CommandText and loads the resultset as returned by the CommandText
        /// with the default table name (Table) in the specified dataset.
        /// </summary>
        /// <param name="selectString">The CommandText to run to load the dataset.</param>
        /// <param name="dataset">The dataset in which to load the returned tables.</param>
        /// <param name="tableName">Table name</param>
        public void LoadData(string selectString, DataSet dataset, string tableName)
        {
            // Wraps the single name in an array and goes through the text-command path, so the
            // first result set is loaded under this name.
            this.LoadData(selectString, dataset, new string[] { tableName });
        }

        /// <summary>
        /// Runs a CommandText and loads the resultset as returned by the CommandText
        /// with the default table name (Table) in the specified dataset.
        /// </summary>
        /// <param name="selectString">The CommandText to run to load the dataset.</param>
        /// <param name="dataset">The dataset in which to load the returned tables.</param>
        /// <param name="tableNames">The table names assigned to the returned tables.</param>
        public void LoadData(string selectString, DataSet dataset, string[] tableNames)
        {
            // Builds a plain SQL text command; the string runs as given, with no parameters.
            DbCommand command = this.database.GetSqlStringCommand(selectString);
            this.LoadData(command, dataset, tableNames);
        }

        /// <summary>
        /// 根据sql语句返回一个DataTable
        /// </summary>
        public void LoadData(string selectString, ref DataTable dataTable)
        {
            DataSet dataset = new DataSet();
            string tblName = "table";
            // This binds to the three-argument text overload rather than the stored-procedure
            // overload with trailing values, because C# prefers the exact match without params.
            this.LoadData(selectString, dataset, tblName);
            // Reads the filled table back out of the temporary DataSet; the DataSet itself is then
            // dropped.
            dataTable = dataset.Tables[tblName];
        }

        /// <summary>
        /// 根据sql语句返回一个DataTable，带参数
        /// </summary>
        /// <param name="dataTable">DataTable</param>
        /// <param name="parameterValues">Parameters</param>
        public void LoadData(CommandType cmdType, string commandText, ref DataTable dataTable, params object[] parameterValues)
        {
            DataSet dataset = new DataSet();
            // Passes parameterValues through as an array to the CommandType overload, so its
            // elements must be parameter objects, not raw values.
            LoadData(cmdType, commandText, dataset, "table", parameterValues);

            dataTable = dataset.Tables["table"];
        }

        /// <summary>
        /// 查询 DataSet，指定一个 tableName
        /// </summary>
        /// <param name="ds">输出结果</param>
        /// <param name="tableName">tableName</param>
        /// <param name="parameterValues">参数</param>
        public void LoadData(CommandType cmdType, string commandText, DataSet ds, string tableName, params object[] parameterValues)
        {
            DbCommand command = null;
            // Only Text and StoredProcedure produce a command here.
            switch (cmdType)
            {
                case CommandType.Text:
                    command = this.database.GetSqlStringCommand(commandText);
                    break;
                case CommandType.StoredProcedure:
                    command = this.database.GetStoredProcCommand(commandText);
                    break;
                default:
                    break;
            }
            command.Parameters.Clear();
            // Clear followed by AddRange leaves the command with exactly the caller's parameter
            // objects. AddRange expects DbParameter instances of the provider, unlike the
            // overloads that hand raw values to GetStoredProcCommand.
            command.Parameters.AddRange(parameterValues);
            this.LoadData(command, ds, new string[] { tableName });

        }

        /// <summary>
        /// Runs a storedProcedure and loads the resultset as returned by the storedProcedure
        /// with the default table name (Table) in the specified dataset.
        /// </summary>
        /// <param name="storedProcedureName">The CommandText to run to load the dataset.</param>
        /// <param name="dataTable">The dataTable to load the returned result.</param>
        /// <param name="parameterValues">An array of objects to contain the parameters to use in the query.</param>
        public void LoadData(string storedProcedureName, ref DataTable dataTable, params object[] parameterValues)
        {
            DataSet dataset = new DataSet();
            string tableName = "table";
            // Because trailing values are passed, this call binds to the stored-procedure overload
            // instead of the text one.
            this.LoadData(storedProcedureName, dataset, tableName, parameterValues);
            dataTable = dataset.Tables[tableName];
        }

        public void LoadData(string storedProcedureName, DataSet dataset, string tableName, params object[] parameterValues)
        {
            LoadData(storedProcedureName, dataset, new string[] { tableName }, parameterValues);
        }

        /// <summary>
        /// Runs a storedProcedure and loads the resultset as returned by the storedProcedure
        /// with the default table name (Table) in the specified dataset.
        /// </summary>
        /// <param name="storedProcedureName">The CommandText to run to load the dataset.</param>
        /// <param name="dataset">The dataset in which to load the returned tables.</param>
        /// <param name="tableNames">The table names assigned to the returned tables.</param>
        /// <param name="parameterValues">An array of objects to contain the parameters to use in the query.</param>
        public void LoadData(string storedProcedureName, DataSet dataset, string[] tableNames, params object[] parameterValues)
        {
            // The library pairs parameterValues with the procedure's parameters by position, so
            // their count and order must match the parameters the procedure declares.
            DbCommand command = this.database.GetStoredProcCommand(storedProcedureName, parameterValues);
            this.LoadData(command, dataset, tableNames);
        }

        private void LoadData(DbCommand command, DataSet dataset, string[] tableNames)
        {
            // Result sets are mapped to tableNames in order: the first goes into tableNames[0],
            // the second into tableNames[1], and so on.
            this.database.LoadDataSet(command, dataset, tableNames);
        }


        /// <summary>
        /// parameterValues 参数带指定的数据类型
        /// </summary>
        public void LoadDataWithParam(string commandText, DataSet dataSet, string tableName, params object[] parameterValues)
        {
            // Uses the same pattern as the CommandType overload, but always builds a text command
            // and passes the single table name directly to LoadDataSet.
            DbCommand command = this.database.GetSqlStringCommand(commandText);
            command.Parameters.Clear();
            command.Parameters.AddRange(parameterValues);
            this.database.LoadDataSet(command, dataSet, tableName);
        }

        #endregion

        #region ExecuteReader

        public SqlDataReader ExecuteReader(string selectString)
        {
            DbCommand command = this.database.GetSqlStringCommand(selectString);
            return this.ExecuteReader(command);
        }

        public SqlDataReader ExecuteReader(string storedProcedureName, params object[] parameterValues)
        {
            DbCommand command = this.database.GetStoredProcCommand(storedProcedureName, parameterValues);
            return this.ExecuteReader(command);
        }

        private SqlDataReader ExecuteReader(DbCommand cmd)
        {
            // The 'as' cast yields null instead of throwing if the configured provider returns
            // some other reader type. The caller owns the returned reader and must close it.
            return this.database.ExecuteReader(cmd) as SqlDataReader;
        }

        private SqlDataReader ExecuteReader(DbCommand cmd, DbTransaction transaction)
        {
            // Uses the same cast, but runs the command on the given transaction's connection.
            return this.database.ExecuteReader(cmd, transaction) as SqlDataReader;
        }

        #endregion

        #region ExecuteNonquery

        public int ExecuteNonquery(string commandText)
        {
            // Returns the affected-row count reported by the provider.
            DbCommand command = this.database.GetSqlStringCommand(commandText);
            return this.ExecuteNonquery(command);
        }

        public int ExecuteNonqueryWithParam(string commandText, params object[] parameterValues)
        {
            DbCommand command = this.database.GetSqlStringCommand(commandText);
            command.Parameters.Clear();
            command.Parameters.AddRange(parameterValues);
            return this.ExecuteNonquery(command);
        }

        public int ExecuteNonqueryWithParam(CommandType cmdType, string commandText, params object[] parameterValues)
        {
            DbCommand command = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    command = this.database.GetSqlStringCommand(commandText);
                    break;
                case CommandType.StoredProcedure:
                    command = this.database.GetStoredProcCommand(commandText);
                    break;
                // Any CommandType other than StoredProcedure, such as TableDirect, is treated as a
                // text command.
                default:
                    command = this.database.GetSqlStringCommand(commandText);
                    break;
            }
            command.Parameters.Clear();
            command.Parameters.AddRange(parameterValues);
            return this.ExecuteNonquery(command);
        }

        public int ExecuteNonqueryWithParam(CommandType cmdType, string commandText, DbTransaction trans, params object[] parameterValues)
        {
            DbCommand command = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    command = this.database.GetSqlStringCommand(commandText);
                    break;
                case CommandType.StoredProcedure:
                    command = this.database.GetStoredProcCommand(commandText);
                    break;
                default:
                    command = this.database.GetSqlStringCommand(commandText);
                    break;
            }

            command.Parameters.Clear();
            command.Parameters.AddRange(parameterValues);

            // Runs inside the caller's transaction; committing or rolling back stays with the
            // caller.
            return this.ExecuteNonquery(command, trans);
        }

        public int ExecuteNonquery(CommandType cmdType, string commandText, DbTransaction transaction)
        {
            DbCommand command = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    command = this.database.GetSqlStringCommand(commandText);
                    break;
                case CommandType.StoredProcedure:
                    command = this.database.GetStoredProcCommand(commandText);
                    break;
                default:
                    command = this.database.GetSqlStringCommand(commandText);
                    break;
            }
            // No parameters are attached, so a stored procedure reached through this path must not
            // require any.
            return this.ExecuteNonquery(command, transaction);
        }

        /// <summary>
        /// parameters 参数带有指定数据类型
        /// </summary>
        public int ExecuteNonquery(CommandType cmdType, string commandText, DbTransaction transaction, params object[] parameters)
        {
            DbCommand dbCommand = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    dbCommand = this.database.GetSqlStringCommand(commandText);
                    break;
                case CommandType.StoredProcedure:
                    dbCommand = this.database.GetStoredProcCommand(commandText);
                    break;
                default:
                    dbCommand = this.database.GetSqlStringCommand(commandText);
                    break;
            }
            dbCommand.Parameters.Clear();
            dbCommand.Parameters.AddRange(parameters);
            // Builds the command the same way as the transactional ExecuteNonqueryWithParam;
            // parameters must be parameter objects.
            return this.ExecuteNonquery(dbCommand, transaction);
        }

        public int ExecuteNonquery(string storedProcedureName, params object[] parameterValues)
        {
            // ExecuteNonquery("name", values...) lands here, so the string is treated as a
            // procedure name; a lone SQL string binds to the single-argument text overload
            // instead.
            DbCommand command = this.database.GetStoredProcCommand(storedProcedureName, parameterValues);
            return this.ExecuteNonquery(command);
        }

        public int ExecuteNonquery(string storedProcedureName, DbTransaction transaction, params object[] parameterValues)
        {
            DbCommand command = this.database.GetStoredProcCommand(storedProcedureName, parameterValues);
            // Chosen over the plain values overload when the second argument is a DbTransaction,
            // so the procedure runs on that transaction's connection.
            return this.ExecuteNonquery(command, transaction);
        }

        private int ExecuteNonquery(DbCommand cmd)
        {
            return this.database.ExecuteNonQuery(cmd);
        }

        private int ExecuteNonquery(DbCommand cmd, DbTransaction transaction)
        {
            return this.database.ExecuteNonQuery(cmd, transaction);
        }

        #endregion

        #region ExecuteScalar
        public object ExecuteScalar(string selectString)
        {
            DbCommand command = this.database.GetSqlStringCommand(selectString);
            return this.ExecuteScalar(command);
        }

        public object ExecuteScalar(string storedProcedureName, params object[] parameterValues)
        {
            DbCommand command = this.database.GetStoredProcCommand(storedProcedureName, parameterValues);
            // As with ExecuteNonquery, a name followed by values runs as a stored procedure, while
            // a lone string runs as SQL text.
            return this.ExecuteScalar(command);
        }

        public object ExecuteScalar(CommandType cmdType, string commandText, DbTransaction trans, params object[] parameterValues)
        {
            DbCommand command = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    command = this.database.GetSqlStringCommand(commandText);
                    break;
                case CommandType.StoredProcedure:
                    command = this.database.GetStoredProcCommand(commandText);
                    break;
                default:
                    command = this.database.GetSqlStringCommand(commandText);
                    break;
            }
            command.Parameters.Clear();
            command.Parameters.AddRange(parameterValues);
            // Parameter objects are attached as in the other CommandType overloads, then the
            // command runs inside the caller's transaction.
            return this.ExecuteScalar(command, trans);
        }

        private object ExecuteScalar(DbCommand cmd)
        {
            // Returns the first column of the first row, or null when the query returns no rows.
            return this.database.ExecuteScalar(cmd);
        }

        private object ExecuteScalar(DbCommand cmd, DbTransaction trans)
        {
            return this.database.ExecuteScalar(cmd, trans);
        }

        #endregion


        /// <summary>
        /// 返回指定列的最大ID
        /// </summary>
        public int GetMaxID(string FieldName, string TableName)
        {
            // Adds 1 in SQL, so the result is already the next ID: with a current maximum of 41,
            // the query returns 42. FieldName and TableName are joined into the text unchanged.
            string strSql = "select max(" + FieldName + ")+1 from " + TableName;
            object obj = this.database.ExecuteScalar(CommandType.Text, strSql);
            // On an empty table, MAX returns NULL and NULL+1 stays NULL, which arrives as DBNull;
            // in that case numbering starts at 1.
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return 1;
            }
            else
            {
                // Goes through ToString and int.Parse, so a value beyond the int range throws an
                // OverflowException.
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// 返回符合条件列的最大ID
        /// </summary>
        public int GetMaxID(string FieldName, string TableName, string condColumName, string condValue)
        {
            // Only the condition value is sent as a parameter; the column and table names are
            // joined into the text.
            string strSql = "select max(" + FieldName + ")+1 from " + TableName + " where " + condColumName + "=@condValue";
            DbCommand command = this.database.GetSqlStringCommand(strSql);
            // A null condValue is sent as an empty string, so it matches rows whose column equals
            // '' and never rows where it is NULL.
            this.database.AddInParameter(command, "@condValue", DbType.String, condValue ?? string.Empty);
            object obj = this.database.ExecuteScalar(command);
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return 1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string strSql, params object[] parameterValues)
        {
            DbCommand command = this.database.GetSqlStringCommand(strSql);
            // No Clear is needed because the command is new; parameterValues must be DbParameter
            // objects of the provider.
            command.Parameters.AddRange(parameterValues);
            object obj = this.ExecuteScalar(command);
            int cmdresult;
            // NULL, DBNull and 0 all mean no record. For example, a count query returning 3 gives
            // true, and one returning 0 gives false.
            if ((object.Equals(obj, null)) || (object.Equals(obj, DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                // A scalar that is not an integer string makes int.Parse throw instead of
                // returning a result.
                cmdresult = int.Parse(obj.ToString());
            }
            if (cmdresult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
