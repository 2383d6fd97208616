using System;
using System.Data;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// The LoadData forms that hand the DataTable back through an out argument, as the newer data
    /// access classes call them. SqlHelper has the same forms with ref, and a class cannot hold both,
    /// so these are extension methods that run the ref forms.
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
            dataTable = null;
            helper.LoadData(selectString, ref dataTable);
        }

        /// <summary>
        /// 根据sql语句返回一个DataTable，带参数
        /// </summary>
        public static void LoadData(this SqlHelper helper, CommandType cmdType, string commandText, out DataTable dataTable, params object[] parameterValues)
        {
            dataTable = null;
            helper.LoadData(cmdType, commandText, ref dataTable, parameterValues);
        }
    }
}
