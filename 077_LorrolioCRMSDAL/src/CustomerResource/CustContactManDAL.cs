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
        /// 联系人列表 (未删除的，带客户名称 CUS_NM_LINE) 第 pageIndex 页；strWhere 以 " AND ..." 接在条件后，joinStr 为排序所需的联结，
        /// onlyRel 时只列 empNo (及其下属) 负责的客户的联系人；sort 为空时按创建时间倒序；recordCount 为总行数
        /// </summary>
        public DataTable GetPagedList(int pageSize, int pageIndex, ref int recordCount, string strWhere, string joinStr, string sort, bool onlyRel, string empNo)
        {
            string from = " FROM CUST_CONTACTMAN " + joinStr + " WHERE CUST_CONTACTMAN.CCM_DEL_FG = 0 " + strWhere
                + (onlyRel ? " AND EXISTS (SELECT 1 FROM CUST_EMP_REL r WHERE r.CER_CUST_KEY = CUST_CONTACTMAN.CCM_CUST_KEY AND r.CER_EMP_NO IN (SELECT EMP_EMP_NO FROM V_GetAllRelEmp WHERE DL_EMP_NO = @EMP))" : "");
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1)" + from, ref dt, SqlHelperExtensions.Param("@EMP", empNo));
            recordCount = Convert.ToInt32(dt.Rows[0][0]);
            dt = null;
            database.LoadData(CommandType.Text, "SELECT CUST_CONTACTMAN.*, (SELECT cx.CUS_NM_LINE FROM CUST cx WHERE cx.CUST_KEY = CUST_CONTACTMAN.CCM_CUST_KEY) AS CUS_NM_LINE" + from
                + " ORDER BY " + (string.IsNullOrEmpty(sort) ? "CUST_CONTACTMAN.CCM_CREATE_DT DESC" : sort) + ", CUST_CONTACTMAN.CCM_KEY OFFSET @FROM ROWS FETCH NEXT @SIZE ROWS ONLY",
                ref dt, SqlHelperExtensions.Param("@EMP", empNo), SqlHelperExtensions.Param("@FROM", (Math.Max(pageIndex, 1) - 1) * pageSize), SqlHelperExtensions.Param("@SIZE", pageSize));
            return dt;
        }
    }
}
