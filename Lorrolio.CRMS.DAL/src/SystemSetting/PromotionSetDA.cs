/*
 * Reads and saves the PROMOTION_SET table, whose integer settings decide whether promotions and
 * marketing campaigns end automatically when they expire. GetSet reads one named column from the
 * first row it gets back. Update writes both columns at once, and inserts a row first if the table
 * is still empty. Both methods share one SqlHelper instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 PROMOTION_SET (促销、营销活动到期是否自动结束)
    /// </summary>
    public class PromotionSetDA
    {
        /// <summary>
        /// Static, so every PromotionSetDA uses the same SqlHelper, fetched once when the class is
        /// first used.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 设置列 column 的值，无设置时为 0
        /// </summary>
        public int GetSet(string column)
        {
            DataTable dt = null;
            // The column name becomes part of the SQL text rather than a parameter, so callers
            // pass one of the table's column names, such as PROMOTION_SET or MARKETING_SET.
            database.LoadData("SELECT TOP 1 " + column + " FROM PROMOTION_SET", ref dt);
            // A table that was not loaded, has no rows, or holds NULL gives 0; otherwise the value
            // is converted, so a stored 1 returns 1.
            return dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value ? 0 : Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 保存设置 (无行时新增一行)
        /// </summary>
        public bool Update(PromotionSet model)
        {
            SqlParameter[] pms = { SqlHelperExtensions.Param("@PROMOTION_SET", model.PROMOTION_SET), SqlHelperExtensions.Param("@MARKETING_SET", model.MARKETING_SET) };
            // The UPDATE has no WHERE clause, so it rewrites every row; a count above 0 means at
            // least one row already existed.
            if (database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE PROMOTION_SET SET PROMOTION_SET = @PROMOTION_SET, MARKETING_SET = @MARKETING_SET", pms) > 0)
            {
                return true;
            }
            // Reached only when the UPDATE changed nothing, meaning the table was empty, so this
            // creates the single settings row.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO PROMOTION_SET (PROMOTION_SET, MARKETING_SET) VALUES (@PROMOTION_SET, @MARKETING_SET)",
                SqlHelperExtensions.Param("@PROMOTION_SET", model.PROMOTION_SET), SqlHelperExtensions.Param("@MARKETING_SET", model.MARKETING_SET)) > 0;
        }
    }
}
