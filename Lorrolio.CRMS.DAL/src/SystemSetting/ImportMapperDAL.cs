/*
 * Manages the field-mapping schemes saved per import module in Import_Mapper and their detail
 * rows, lists the columns a module can import from Import_Column, and counts CUST rows that match
 * a condition built by the caller. Every query goes through the shared SqlHelper with named
 * parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 Import_Mapper (导入时保存的字段对应方案)
    /// </summary>
    public class ImportMapperDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 删除对应方案及其明细
        /// </summary>
        /// <returns>方案存在并已删除</returns>
        public bool Delete(int mapId)
        {
            // Details are deleted first in the same batch so that no Import_Mapper_Detail row is
            // left behind for a removed scheme. n is the affected count for the whole batch, so it
            // is above 0 even when only detail rows existed.
            int n = database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM Import_Mapper_Detail WHERE IMD_Mapper_ID = @IMR_MAP_ID; DELETE FROM Import_Mapper WHERE IMR_MAP_ID = @IMR_MAP_ID",
                new SqlParameter("@IMR_MAP_ID", mapId));
            return n > 0;
        }
    

        /// <summary>
        /// 模块可导入的栏位 (Import_Column)，按 IC_ORDER 排列
        /// </summary>
        public DataTable GetColumns(int moduleId)
        {
            DataTable dt = null;
            // IC_ID breaks ties when two columns share an IC_ORDER, so the order is the same on
            // every call.
            database.LoadData(CommandType.Text, "SELECT * FROM Import_Column WHERE IC_MODULE_ID = @IC_MODULE_ID ORDER BY IC_ORDER, IC_ID", ref dt,
                new SqlParameter("@IC_MODULE_ID", moduleId));
            return dt;
        }

        /// <summary>
        /// 模块已保存的对应方案 (IMR_MAP_ID, IMR_NAME)
        /// </summary>
        public DataTable GetMapperField(int moduleId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT IMR_MAP_ID, IMR_NAME FROM Import_Mapper WHERE IMR_MODULE_ID = @IMR_MODULE_ID ORDER BY IMR_NAME", ref dt,
                new SqlParameter("@IMR_MODULE_ID", moduleId));
            return dt;
        }

        /// <summary>
        /// 符合条件 where (以参数 @CUS_NM_LINE, @CUS_PHONE_NO, @CUS_EMAIL 比对) 的客户笔数
        /// </summary>
        public int CountCust(string where, string name, string phone, string email)
        {
            DataTable dt = null;
            // where must use the three parameter names, e.g. "CUS_NM_LINE = @CUS_NM_LINE OR
            // CUS_PHONE_NO = @CUS_PHONE_NO"; parameters it leaves out are still sent and simply
            // not referenced.
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM CUST WHERE " + where, ref dt,
                new SqlParameter("@CUS_NM_LINE", name), new SqlParameter("@CUS_PHONE_NO", phone), new SqlParameter("@CUS_EMAIL", email));
            // COUNT always yields exactly one row, so Rows[0][0] is there whenever the query
            // succeeds.
            return Convert.ToInt32(dt.Rows[0][0]);
        }
    }
}
