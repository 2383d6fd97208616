using System;
using System.Data;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// The LoadData forms that hand the DataTable back through an out argument, as the newer data
    /// access classes call them. SqlHelper has the same forms with ref, and a class cannot hold both,
    /// so these are extension methods that run the ref forms. As with ref, a load that fails leaves
    /// the caller's table as it was (the data classes that swallow the error return it).
    /// </summary>
    public static class SqlHelperExtensions
    {
        /// <summary>
        /// 参数：null 值作为 DBNull 传入
        /// </summary>
        public static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// 根据sql语句返回一个DataTable
        /// </summary>
        public static void LoadData(this SqlHelper helper, string selectString, out DataTable dataTable)
        {
            DataTable table = null;
            helper.LoadData(selectString, ref table);
            dataTable = table;
        }

        /// <summary>
        /// 根据sql语句返回一个DataTable，带参数
        /// </summary>
        public static void LoadData(this SqlHelper helper, CommandType cmdType, string commandText, out DataTable dataTable, params object[] parameterValues)
        {
            DataTable table = null;
            helper.LoadData(cmdType, commandText, ref table, parameterValues);
            dataTable = table;
        }
    }
}
