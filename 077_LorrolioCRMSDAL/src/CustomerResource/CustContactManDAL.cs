using System;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_CONTACTMAN (客户联系人)
    /// </summary>
    public class CustContactManDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 客户的联系人(未删除)，主联系人在前
        /// </summary>
        public DataTable GetList(string custKey)
        {
            string sql = "SELECT * FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = @CCM_CUST_KEY AND CCM_DEL_FG <> 1 ORDER BY CCM_CHIEFLY_FG DESC";
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CCM_CUST_KEY", custKey));
            return dt;
        }

        /// <summary>
        /// 联系人电话是否已存在(未删除的联系人)；strWhere 为调用方拼好的条件
        /// </summary>
        public bool CheckPhoneExists(string phoneNo, string strWhere)
        {
            string sql = "SELECT COUNT(1) FROM CUST_CONTACTMAN WHERE CCM_TEL = @CCM_TEL AND CCM_DEL_FG <> 1 " + strWhere;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CCM_TEL", phoneNo));
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    }
}
