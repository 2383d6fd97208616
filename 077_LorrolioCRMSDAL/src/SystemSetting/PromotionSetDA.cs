using System;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 PROMOTION_SET (促销、营销活动到期是否自动结束)
    /// </summary>
    public class PromotionSetDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 设置列 column 的值，无设置时为 0
        /// </summary>
        public int GetSet(string column)
        {
            DataTable dt = null;
            database.LoadData("SELECT TOP 1 " + column + " FROM PROMOTION_SET", ref dt);
            return dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value ? 0 : Convert.ToInt32(dt.Rows[0][0]);
        }
    }
}
