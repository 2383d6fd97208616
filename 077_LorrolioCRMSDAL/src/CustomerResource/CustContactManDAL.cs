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

        /// <summary>
        /// 联系人的头像 (UploadFiles/Contact 下的文件名)
        /// </summary>
        public string GetAvatarUrl(string ccmKey)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT CCM_Avatar_URL FROM CUST_CONTACTMAN WHERE CCM_KEY = @CCM_KEY", ref dt, SqlHelperExtensions.Param("@CCM_KEY", ccmKey));
            return dt == null || dt.Rows.Count == 0 ? "" : dt.Rows[0][0].ToString();
        }

        public bool SetMainContactMan(string ccmKey, string custKey, string maintBy, System.DateTime maintDt)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"UPDATE CUST_CONTACTMAN SET CCM_CHIEFLY_FG = 0 WHERE CCM_CUST_KEY = @CUST_KEY AND CCM_KEY <> @CCM_KEY;
 UPDATE CUST_CONTACTMAN SET CCM_CHIEFLY_FG = 1, CCM_LST_MAINT_BY = @BY, CCM_LST_MAINT_DT = @DT WHERE CCM_KEY = @CCM_KEY AND CCM_CUST_KEY = @CUST_KEY",
                SqlHelperExtensions.Param("@CCM_KEY", ccmKey), SqlHelperExtensions.Param("@CUST_KEY", custKey),
                SqlHelperExtensions.Param("@BY", maintBy), SqlHelperExtensions.Param("@DT", maintDt)) > 0;
        }

        /// <summary>
        /// 联系人是否为沟通记录、活动、预约、投诉、咨询或销售线索所用
        /// </summary>
        public bool IsReferenced(string ccmKey)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, @"SELECT (SELECT COUNT(1) FROM CUST_COMMUNICATION WHERE CC_CCM_KEY = @K) + (SELECT COUNT(1) FROM ACTIVITY WHERE ACT_CCM_KEY = @K)
 + (SELECT COUNT(1) FROM SALES_APPOINTMENT WHERE SA_CCM_KEY = @K) + (SELECT COUNT(1) FROM CUST_COMPLAINTS WHERE CCMP_CCM_KEY = @K)
 + (SELECT COUNT(1) FROM CUST_CONSULTATION WHERE CCN_CCM_KEY = @K) + (SELECT COUNT(1) FROM SALES_LEAD WHERE SL_CCM_KEY = @K)", ref dt, SqlHelperExtensions.Param("@K", ccmKey));
            return dt != null && dt.Rows.Count > 0 && System.Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        public bool Delete(string ccmKey, string custKey)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE CUST_CONTACTMAN SET CCM_DEL_FG = 1 WHERE CCM_KEY = @CCM_KEY AND CCM_CUST_KEY = @CUST_KEY",
                SqlHelperExtensions.Param("@CCM_KEY", ccmKey), SqlHelperExtensions.Param("@CUST_KEY", custKey)) > 0;
        }

        /// <summary>
        /// 联系人的一个其他联系方式 (COC_TYPE_NAME 为 LINK_TYPE_CD 的名称)；没有时返回null
        /// </summary>
        public DataTable GetOtherContactByCoCID(int cocId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, @"SELECT O.COC_ID, O.COC_CCM_KEY, O.COC_TYPE_CD, O.COC_VALUE, C.CDE_CODE_DESCR AS COC_TYPE_NAME FROM CUST_OTHER_CONTACT O
 LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'LINK_TYPE_CD' AND C.CDE_CODE = CAST(O.COC_TYPE_CD AS nvarchar(10)) WHERE O.COC_ID = @COC_ID", ref dt,
                SqlHelperExtensions.Param("@COC_ID", cocId));
            return dt;
        }

        public bool AddOtherContact(string ccmKey, int typeCd, string value)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO CUST_OTHER_CONTACT (COC_CCM_KEY, COC_TYPE_CD, COC_VALUE) VALUES (@COC_CCM_KEY, @COC_TYPE_CD, @COC_VALUE)",
                SqlHelperExtensions.Param("@COC_CCM_KEY", ccmKey), SqlHelperExtensions.Param("@COC_TYPE_CD", typeCd), SqlHelperExtensions.Param("@COC_VALUE", value)) > 0;
        }

        public bool UpdateOtherContact(int cocId, int typeCd, string value)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE CUST_OTHER_CONTACT SET COC_TYPE_CD = @COC_TYPE_CD, COC_VALUE = @COC_VALUE WHERE COC_ID = @COC_ID",
                SqlHelperExtensions.Param("@COC_TYPE_CD", typeCd), SqlHelperExtensions.Param("@COC_VALUE", value), SqlHelperExtensions.Param("@COC_ID", cocId)) > 0;
        }
    }
}
