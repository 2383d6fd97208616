// Stand-in for Microsoft Enterprise Library's Data Access Application Block
// (Microsoft.Practices.EnterpriseLibrary.Data), which NuGet does not serve: only the members that
// Lorrolio.CRMS.Common.SqlHelper calls, working over System.Data.SqlClient with the connection
// strings of the application's configuration.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>The configuration section "dataConfiguration": names the default database.</summary>
    public class DatabaseSettings : ConfigurationSection
    {
        [ConfigurationProperty("defaultDatabase")]
        public string DefaultDatabase
        {
            get { return (string)this["defaultDatabase"]; }
            set { this["defaultDatabase"] = value; }
        }
    }

    public static class DatabaseFactory
    {
        public static Database CreateDatabase()
        {
            DatabaseSettings settings = ConfigurationManager.GetSection("dataConfiguration") as DatabaseSettings;
            if (settings == null || string.IsNullOrEmpty(settings.DefaultDatabase))
                throw new ConfigurationErrorsException("The dataConfiguration section names no defaultDatabase.");
            return CreateDatabase(settings.DefaultDatabase);
        }

        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[name];
            if (cs == null)
                throw new ConfigurationErrorsException("No connection string named '" + name + "'.");
            // Every connection string becomes this SQL Server Database, whatever its providerName.
            // Enterprise Library instead picks the Database subclass from the provider, and its
            // Database class itself is abstract.
            return new Database(cs.ConnectionString);
        }
    }

    /// <summary>A SQL Server database reached through System.Data.SqlClient.</summary>
    public class Database
    {
        private readonly string connectionString;
        /// <summary>
        /// Discovered parameters are cached per Database object, so each CreateDatabase call starts
        /// with an empty cache and derives the parameters again. Enterprise Library shares its
        /// parameter cache across Database instances.
        /// </summary>
        private readonly Dictionary<string, SqlParameter[]> discovered = new Dictionary<string, SqlParameter[]>(StringComparer.OrdinalIgnoreCase);

        public Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public string ConnectionString { get { return connectionString; } }

        public DbConnection CreateConnection()
        {
            return new SqlConnection(connectionString);
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return new SqlCommand(query) { CommandType = CommandType.Text };
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return new SqlCommand(storedProcedureName) { CommandType = CommandType.StoredProcedure };
        }

        /// <summary>The procedure's parameters are discovered (as SqlCommandBuilder.DeriveParameters does)
        /// and the values assigned to them in order, the return value left out.</summary>
        public DbCommand GetStoredProcCommand(string storedProcedureName, params object[] parameterValues)
        {
            SqlCommand command = (SqlCommand)GetStoredProcCommand(storedProcedureName);
            if (parameterValues == null || parameterValues.Length == 0)
                return command;
            SqlParameter[] template;
            lock (discovered)
            {
                if (!discovered.TryGetValue(storedProcedureName, out template))
                {
                    using (SqlConnection connection = new SqlConnection(connectionString))
                    using (SqlCommand derive = new SqlCommand(storedProcedureName, connection) { CommandType = CommandType.StoredProcedure })
                    {
                        connection.Open();
                        SqlCommandBuilder.DeriveParameters(derive);
                        List<SqlParameter> list = new List<SqlParameter>();
                        foreach (SqlParameter p in derive.Parameters)
                            if (p.Direction != ParameterDirection.ReturnValue)
                                list.Add(p);
                        derive.Parameters.Clear();
                        template = list.ToArray();
                    }
                    discovered[storedProcedureName] = template;
                }
            }
            if (template.Length != parameterValues.Length)
                throw new InvalidOperationException("The number of parameter values does not match the procedure " + storedProcedureName + ".");
            for (int i = 0; i < template.Length; i++)
            {
                SqlParameter p = (SqlParameter)((ICloneable)template[i]).Clone();
                p.Value = parameterValues[i] ?? DBNull.Value;
                command.Parameters.Add(p);
            }
            return command;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter p = command.CreateParameter();
            p.ParameterName = name;
            p.DbType = dbType;
            p.Direction = ParameterDirection.Input;
            p.Value = value ?? DBNull.Value;
            command.Parameters.Add(p);
        }

        public void LoadDataSet(DbCommand command, DataSet dataSet, string tableName)
        {
            LoadDataSet(command, dataSet, new string[] { tableName });
        }

        public void LoadDataSet(DbCommand command, DataSet dataSet, string[] tableNames)
        {
            using (DbConnection connection = CreateConnection())
            {
                command.Connection = connection;
                Fill(command, dataSet, tableNames);
            }
        }

        private static void Fill(DbCommand command, DataSet dataSet, string[] tableNames)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter((SqlCommand)command))
            {
                string systemName = "Table";
                for (int i = 0; i < tableNames.Length; i++)
                {
                    adapter.TableMappings.Add(i == 0 ? systemName : systemName + i, tableNames[i]);
                }
                adapter.Fill(dataSet);
            }
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                return command.ExecuteNonQuery();
            }
        }

        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            return command.ExecuteNonQuery();
        }

        public object ExecuteScalar(DbCommand command)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                return command.ExecuteScalar();
            }
        }

        public object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            return command.ExecuteScalar();
        }

        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            using (DbCommand command = new SqlCommand(commandText) { CommandType = commandType })
                return ExecuteScalar(command);
        }

        /// <summary>The connection closes when the reader is closed.</summary>
        public IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = CreateConnection();
            connection.Open();
            try
            {
                command.Connection = connection;
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        public IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            return command.ExecuteReader();
        }
    }
}
