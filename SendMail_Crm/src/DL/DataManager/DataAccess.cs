/*
 * Static ADO.NET helpers for SQL Server. Every public method builds its SqlCommand through
 * PrepareCommand, runs it, then clears the command's parameters before returning. The connection
 * overloads open the connection only when it is not already open, so a caller holding an open
 * connection keeps it open. The transaction overloads use the transaction's own connection and
 * leave opening and closing to the caller. ExecuteReader hands the connection over to the returned
 * reader instead of closing it.
 */
using System.Data;
using System.Data.SqlClient;

namespace DL.DataManager
{
    /// <summary>
    /// Runs commands on SQL Server for SendMail. A connection handed in closed is opened for the
    /// call and closed again afterwards (for ExecuteReader: when the reader is closed).
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// Null entries in the array are skipped. An input or input-output parameter whose Value is
        /// null gets DBNull.Value, because SqlClient does not send a parameter with a null Value,
        /// and the procedure would then report it missing or use its default. This changes the
        /// caller's SqlParameter objects in place.
        /// </summary>
        private static SqlCommand PrepareCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand command = new SqlCommand(commandText, connection);
            command.CommandType = commandType;
            if (transaction != null)
                command.Transaction = transaction;
            if (commandParameters != null)
            {
                foreach (SqlParameter p in commandParameters)
                {
                    if (p == null) continue;
                    if ((p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput) && p.Value == null)
                        p.Value = System.DBNull.Value;
                    command.Parameters.Add(p);
                }
            }
            return command;
        }

        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // Example: a closed connection gives mustClose true, so it is opened here and closed
            // in finally even if the command throws; an already open connection gives false and
            // stays open.
            bool mustClose = connection.State != ConnectionState.Open;
            if (mustClose) connection.Open();
            try
            {
                SqlCommand command = PrepareCommand(connection, null, commandType, commandText, commandParameters);
                int result = command.ExecuteNonQuery();
                // A SqlParameter can belong to only one parameter collection at a time, so
                // clearing them here lets the caller pass the same parameter objects to another
                // call. Output values stay readable on those objects.
                command.Parameters.Clear();
                return result;
            }
            finally
            {
                if (mustClose) connection.Close();
            }
        }

        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // The transaction's connection must already be open. Once the transaction is committed
            // or rolled back, its Connection is null and the command cannot run.
            SqlCommand command = PrepareCommand(transaction.Connection, transaction, commandType, commandText, commandParameters);
            int result = command.ExecuteNonQuery();
            command.Parameters.Clear();
            return result;
        }

        public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            bool mustClose = connection.State != ConnectionState.Open;
            if (mustClose) connection.Open();
            try
            {
                SqlCommand command = PrepareCommand(connection, null, commandType, commandText, commandParameters);
                // Yields the first column of the first row: null when no row comes back, and
                // DBNull.Value when that column is NULL.
                object result = command.ExecuteScalar();
                command.Parameters.Clear();
                return result;
            }
            finally
            {
                if (mustClose) connection.Close();
            }
        }

        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // The new connection starts closed, so the overload below opens it and closes it again
            // in its finally block.
            return ExecuteDataset(new SqlConnection(connectionString), commandType, commandText, commandParameters);
        }

        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            bool mustClose = connection.State != ConnectionState.Open;
            if (mustClose) connection.Open();
            try
            {
                SqlCommand command = PrepareCommand(connection, null, commandType, commandText, commandParameters);
                DataSet ds = new DataSet();
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    adapter.Fill(ds);
                }
                command.Parameters.Clear();
                return ds;
            }
            finally
            {
                if (mustClose) connection.Close();
            }
        }

        public static SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            bool mustClose = connection.State != ConnectionState.Open;
            if (mustClose) connection.Open();
            try
            {
                SqlCommand command = PrepareCommand(connection, null, commandType, commandText, commandParameters);
                // CloseConnection is requested only when this call opened the connection, so a
                // caller's open connection stays open after the reader closes. In both cases the
                // reader must be closed before the connection can run another command.
                SqlDataReader reader = mustClose ? command.ExecuteReader(CommandBehavior.CloseConnection) : command.ExecuteReader();
                command.Parameters.Clear();
                return reader;
            }
            catch
            {
                if (mustClose) connection.Close();
                throw;
            }
        }
    }
}
