/*
 * Lists the SALES_SET parameters and saves their values back. Update expects a table with the
 * SSET_ID, SSET_TYPE_VALUE, SSET_LST_MAINT_BY and SSET_LST_MAINT_DT columns that GetList also
 * returns, so the table GetList gives can be edited and passed back.
 */
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 SALES_SET (销售参数)
    /// </summary>
    public class SalesSetDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 全部销售参数，按编号
        /// </summary>
        public DataTable GetList()
        {
            DataTable dt = null;
            database.LoadData("SELECT SSET_ID, SSET_TYPE_NAME, SSET_TYPE_VALUE, SSET_LST_MAINT_BY, SSET_LST_MAINT_DT FROM SALES_SET ORDER BY SSET_ID", ref dt);
            return dt;
        }

        /// <summary>
        /// 逐行保存参数值，有一行未保存即返回 false
        /// </summary>
        public bool Update(DataTable dt)
        {
            // Each row is its own UPDATE with no enclosing transaction, so a failure on a later
            // row leaves earlier rows saved. Every row is sent whatever its RowState.
            foreach (DataRow dr in dt.Rows)
            {
                if (database.ExecuteNonqueryWithParam(CommandType.Text,
                    "UPDATE SALES_SET SET SSET_TYPE_VALUE = @SSET_TYPE_VALUE, SSET_LST_MAINT_BY = @SSET_LST_MAINT_BY, SSET_LST_MAINT_DT = @SSET_LST_MAINT_DT WHERE SSET_ID = @SSET_ID",
                    SqlHelperExtensions.Param("@SSET_TYPE_VALUE", dr["SSET_TYPE_VALUE"]), SqlHelperExtensions.Param("@SSET_LST_MAINT_BY", dr["SSET_LST_MAINT_BY"]),
                    SqlHelperExtensions.Param("@SSET_LST_MAINT_DT", dr["SSET_LST_MAINT_DT"]), SqlHelperExtensions.Param("@SSET_ID", dr["SSET_ID"])) <= 0)
                {
                    // A row whose SSET_ID matches nothing changes 0 rows and stops the loop here.
                    // An empty table skips the loop and returns true.
                    return false;
                }
            }
            return true;
        }
    }
}
