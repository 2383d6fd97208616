using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST (客户)
    /// </summary>
    public class CustDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 负责人超过跟进周期(SYS_INFO 14，天)没有跟进的客户退回公共客户 (存储过程 UP_CustFollowUpCycle)
        /// </summary>
        public void CheckCustByFollowUpCycle(DateTime currentDate)
        {
            SqlParameter[] pms = { new SqlParameter("@CurrentDate", SqlDbType.DateTime) };
            pms[0].Value = currentDate;
            database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "UP_CustFollowUpCycle", pms);
        }

        /// <summary>
        /// 按名称取客户编号(非管理者只查自己负责的客户)，没有时返回string.Empty
        /// </summary>
        public string CheckCust(string custName, string empNo, bool isManager)
        {
            string sql = "SELECT TOP 1 CUST_KEY FROM CUST WHERE CUS_NM_LINE = @CUS_NM_LINE";
            if (!isManager)
            {
                sql += " AND CUS_EMP_ID = @CUS_EMP_ID";
            }
            SqlParameter[] pms = { new SqlParameter("@CUS_NM_LINE", SqlDbType.NVarChar), new SqlParameter("@CUS_EMP_ID", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)custName ?? DBNull.Value;
            pms[1].Value = (object)empNo ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            if (dt == null || dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            return dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 更新客户的修改人与修改时间
        /// </summary>
        public int UpdateModifyDT(string custKey, string empNo)
        {
            string sql = "UPDATE CUST SET CUS_LST_MAINT_BY = @CUS_LST_MAINT_BY, CUS_LST_MAINT_DT = @CUS_LST_MAINT_DT WHERE CUST_KEY = @CUST_KEY";
            SqlParameter[] pms = {
                new SqlParameter("@CUS_LST_MAINT_BY", SqlDbType.NVarChar, 20),
                new SqlParameter("@CUS_LST_MAINT_DT", SqlDbType.DateTime),
                new SqlParameter("@CUST_KEY", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            pms[1].Value = DateTime.Now;
            pms[2].Value = (object)custKey ?? DBNull.Value;
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms);
        }

        /// <summary>
        /// 按客户编号取客户，带负责人姓名与完整地址；没有时返回null
        /// </summary>
        public Cust SearchCustByKey(string custKey)
        {
            string sql = @"SELECT C.*, E.EMP_NAME, DC.COUNTRY, DP.PROVINCE, DT.CITY FROM CUST C
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = C.CUS_EMP_ID
 LEFT JOIN DICT_COUNTRIES DC ON DC.COUNTRY_ID = C.CUS_ADDR_COUNTRY_ID
 LEFT JOIN DICT_PROVINCES DP ON DP.PROVINCE_ID = C.CUS_ADDR_STATE_ID
 LEFT JOIN DICT_CITIES DT ON DT.CITY_ID = C.CUS_ADDR_CITY_ID
 WHERE C.CUST_KEY = @CUST_KEY";
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CUST_KEY", custKey));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            Cust model = new Cust();
            model.CUST_KEY = dr["CUST_KEY"].ToString();
            model.CUS_NM_LINE = dr["CUS_NM_LINE"].ToString();
            model.CUS_EMP_ID = dr["CUS_EMP_ID"].ToString();
            model.EMP_NAME = dr["EMP_NAME"].ToString();
            model.CUS_PHONE_NO = dr["CUS_PHONE_NO"].ToString();
            model.CUS_EMAIL = dr["CUS_EMAIL"].ToString();
            model.CUS_ADDR_COUNTRY_ID = Method.FixToInt(dr["CUS_ADDR_COUNTRY_ID"]);
            model.CUS_ADDR_STATE_ID = Method.FixToInt(dr["CUS_ADDR_STATE_ID"]);
            model.CUS_ADDR_CITY_ID = Method.FixToInt(dr["CUS_ADDR_CITY_ID"]);
            model.CUS_ADDR_LINE = dr["CUS_ADDR_LINE"].ToString();
            // 国家、省、市的名称是语言KEY
            model.CUS_ADDRESS_DETAILS = MutiLanguageHelper.GetMutillanguage(dr["COUNTRY"].ToString())
                + MutiLanguageHelper.GetMutillanguage(dr["PROVINCE"].ToString())
                + MutiLanguageHelper.GetMutillanguage(dr["CITY"].ToString())
                + model.CUS_ADDR_LINE;
            return model;
        }

        /// <summary>
        /// 客户电话是否已存在；strWhere 为调用方拼好的条件 (如 " AND CUST_KEY<>'...'")
        /// </summary>
        public bool CheckPhoneExists(string phoneNo, string strWhere)
        {
            string sql = "SELECT COUNT(1) FROM CUST WHERE CUS_PHONE_NO = @CUS_PHONE_NO " + strWhere;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CUS_PHONE_NO", phoneNo));
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 按条件取客户列表；strWhere/strTop/strSort 为调用方拼好的SQL片段 (strSort 为排序列)
        /// </summary>
        public DataTable GetList(string strWhere, string strTop, string strSort)
        {
            string sql = "SELECT " + strTop + " * FROM CUST";
            if (strWhere.Trim() != "")
            {
                sql += " WHERE " + strWhere;
            }
            if (strSort.Trim() != "")
            {
                sql += " ORDER BY " + strSort;
            }
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 客户列表第 pageIndex 页：strWhere 为调用方拼好的条件 (" AND ...")，joinTable 为客制查询所需的关联表；
        /// cer 为客户与 empNo 的负责关系，REL 为该员工对客户的关系 (CustomAuthEnum：1 自己负责，0 无)；
        /// onlyOwn 时只列 empNo 负责的客户
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strSort, string empNo, string strWhere, bool onlyOwn, out int totalCount, string joinTable)
        {
            string query = "SELECT c.*, CASE WHEN cer.CER_EMP_NO IS NULL THEN 0 ELSE 1 END AS REL FROM CUST c LEFT JOIN CUST_EMP_REL cer ON cer.CER_CUST_KEY = c.CUST_KEY AND cer.CER_EMP_NO = N'"
                + empNo.Replace("'", "''") + "' " + joinTable + " WHERE 1 = 1 " + (onlyOwn ? " AND cer.CER_EMP_NO IS NOT NULL " : "") + strWhere;
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            param[0].Value = query;
            param[1].Value = pageSize;
            param[2].Value = pageIndex;
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            param[5].Value = string.IsNullOrEmpty(strSort.Trim()) ? "CUS_CREATE_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            totalCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 删除客户及其联系人、负责关系、其他Email：有订单或合同的客户不删除，返回 2；删除返回 1
        /// </summary>
        public int Delete(string custKey)
        {
            DataTable used = null;
            database.LoadData(CommandType.Text,
                "SELECT (SELECT COUNT(1) FROM ORDERMAST WHERE ODMT_CUST_KEY = @CUST_KEY) + (SELECT COUNT(1) FROM SALES_CONTRACT WHERE SC_CUST_KEY = @CUST_KEY) + (SELECT COUNT(1) FROM SALES_ORDER WHERE SO_CUST_KEY = @CUST_KEY)",
                ref used, SqlHelperExtensions.Param("@CUST_KEY", custKey));
            if (Convert.ToInt32(used.Rows[0][0]) > 0)
            {
                return 2;
            }
            database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = @CUST_KEY; DELETE FROM CUST_EMP_REL WHERE CER_CUST_KEY = @CUST_KEY; DELETE FROM CUST_EMAILS WHERE CE_CUST_KEY = @CUST_KEY; DELETE FROM CUST WHERE CUST_KEY = @CUST_KEY",
                SqlHelperExtensions.Param("@CUST_KEY", custKey));
            return 1;
        }
    }
}
