/*
 * Reads, updates and deletes appointments in SALES_APPOINTMENT, lists a customer's contacts, and
 * pages appointment lists through the Pagination procedure. GetModel joins CUST for the customer
 * name and maps the nullable columns through the Method helpers. Update writes every editable
 * column, including a maintenance stamp supplied by the caller. GetList puts the employee number
 * into the query text as a literal, because the whole text goes to the procedure as a single
 * parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_APPOINTMENT (预约)
    /// </summary>
    public class AppointmentDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 预约连同客户名称，没有时返回null
        /// </summary>
        public AppointmentData GetModel(string key)
        {
            DataTable dt;
            // The LEFT JOIN keeps appointments whose customer row is missing; CUS_NM_LINE is then
            // null.
            database.LoadData(CommandType.Text, @"SELECT a.*, b.CUS_NM_LINE FROM SALES_APPOINTMENT a LEFT JOIN CUST b ON b.CUST_KEY = a.SA_CUST_KEY
 WHERE a.SA_KEY = @KEY", out dt, Param("@KEY", key));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow r = dt.Rows[0];
            AppointmentData m = new AppointmentData();
            m.SA_KEY = Method.FixToString(r["SA_KEY"]);
            m.SA_SRF_KEY = Method.FixToString(r["SA_SRF_KEY"]);
            m.SA_CUST_KEY = Method.FixToString(r["SA_CUST_KEY"]);
            m.SA_CCM_KEY = Method.FixToString(r["SA_CCM_KEY"]);
            m.SA_CONTACT_TYPE = Method.FixToInt(r["SA_CONTACT_TYPE"]);
            m.SA_CONTACT_TITLE = Method.FixToString(r["SA_CONTACT_TITLE"]);
            m.SA_CONTACT_CONTENT = Method.FixToString(r["SA_CONTACT_CONTENT"]);
            m.SA_CONTACT_DT = Method.FixToDateTime(r["SA_CONTACT_DT"]);
            // NULL reminder and status flags both read as false.
            m.SA_REMIND_FG = r["SA_REMIND_FG"] != DBNull.Value && Convert.ToBoolean(r["SA_REMIND_FG"]);
            m.SA_STATUS = r["SA_STATUS"] != DBNull.Value && Convert.ToBoolean(r["SA_STATUS"]);
            m.SA_EMP_NO = Method.FixToString(r["SA_EMP_NO"]);
            m.SA_CREATE_BY = Method.FixToString(r["SA_CREATE_BY"]);
            m.SA_CREATE_DT = Method.FixToDateTime(r["SA_CREATE_DT"]);
            m.SA_LST_MAINT_BY = Method.FixToString(r["SA_LST_MAINT_BY"]);
            m.SA_LST_MAINT_DT = Method.FixToDateTime(r["SA_LST_MAINT_DT"]);
            m.CUS_NM_LINE = Method.FixToString(r["CUS_NM_LINE"]);
            return m;
        }

        public void Update(AppointmentData a)
        {
            // SA_KEY only selects the row, and the create columns are left as they were.
            // SA_LST_MAINT_DT comes from the caller, not the clock, so it has to be set before the
            // call. Nothing is returned, and a key that matches no row changes nothing.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_APPOINTMENT SET SA_SRF_KEY = @SRF, SA_CUST_KEY = @CUST, SA_CCM_KEY = @CCM,
 SA_CONTACT_TYPE = @TYPE, SA_CONTACT_TITLE = @TITLE, SA_CONTACT_CONTENT = @CONTENT, SA_CONTACT_DT = @DT, SA_REMIND_FG = @REMIND,
 SA_STATUS = @STATUS, SA_EMP_NO = @EMP, SA_LST_MAINT_BY = @MAINT_BY, SA_LST_MAINT_DT = @MAINT_DT WHERE SA_KEY = @KEY",
                Param("@KEY", a.SA_KEY), Param("@SRF", a.SA_SRF_KEY), Param("@CUST", a.SA_CUST_KEY), Param("@CCM", a.SA_CCM_KEY),
                Param("@TYPE", a.SA_CONTACT_TYPE), Param("@TITLE", a.SA_CONTACT_TITLE), Param("@CONTENT", a.SA_CONTACT_CONTENT),
                Param("@DT", a.SA_CONTACT_DT), Param("@REMIND", a.SA_REMIND_FG), Param("@STATUS", a.SA_STATUS), Param("@EMP", a.SA_EMP_NO),
                Param("@MAINT_BY", a.SA_LST_MAINT_BY), Param("@MAINT_DT", a.SA_LST_MAINT_DT));
        }

        public void Delete(string key)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_APPOINTMENT WHERE SA_KEY = @KEY", Param("@KEY", key));
        }

        /// <summary>
        /// 客户的联系人 (CCM_KEY、CCM_NAME、CCM_TEL、CCM_CHIEFLY_FG)
        /// </summary>
        public DataTable ContactList(string custKey)
        {
            DataTable dt;
            // Contacts flagged as deleted are left out, and the rest come oldest first.
            database.LoadData(CommandType.Text, @"SELECT CCM_KEY, CCM_NAME, CCM_TEL, CCM_CHIEFLY_FG FROM CUST_CONTACTMAN
 WHERE CCM_CUST_KEY = @CUST AND CCM_DEL_FG = 0 ORDER BY CCM_CREATE_DT", out dt, Param("@CUST", custKey));
            return dt;
        }

        /// <summary>
        /// 预约列表第 pageIndex 页：预约 a、客户 b、联系人 c、商机 d、接触方式 e、业务员 EMP；strWhere 以 " where " 起首；
        /// REL 为 empNo 与客户的关系 (dbo.GetCustEmpRel)
        /// </summary>
        public DataTable GetList(string strWhere, string strSort, string empNo, int pageIndex, int pageSize, out int recordCount)
        {
            // Single quotes in empNo are doubled so the value stays one N'...' literal: O'Neil
            // becomes N'O''Neil', and null becomes N''. The contact-type description is joined on
            // the numeric CDE_CODE_NUM. EMP_NAME comes from the referral d, so an appointment with
            // no referral shows no employee name. strWhere is appended directly and must start
            // with " where " or be empty.
            string query = @"SELECT a.SA_KEY, a.SA_CUST_KEY, b.CUS_NM_LINE, a.SA_CONTACT_TITLE, c.CCM_NAME, c.CCM_TEL, a.SA_CONTACT_DT,
 e.CDE_CODE_DESCR, d.SRF_STATUS, EMP.EMP_NAME, dbo.GetCustEmpRel(a.SA_CUST_KEY, N'" + (empNo ?? "").Replace("'", "''") + @"') AS REL
 FROM SALES_APPOINTMENT a LEFT JOIN CUST b ON b.CUST_KEY = a.SA_CUST_KEY LEFT JOIN CUST_CONTACTMAN c ON c.CCM_KEY = a.SA_CCM_KEY
 LEFT JOIN SALES_REFERRL d ON d.SRF_KEY = a.SA_SRF_KEY
 LEFT JOIN CODE_DESCR e ON e.CDE_INT_TYP_CD = N'SL_LEAD_TYPE_CD' AND e.CDE_CODE_NUM = a.SA_CONTACT_TYPE
 LEFT JOIN EMPLOYEE EMP ON EMP.EMP_EMP_NO = d.SRF_EMP_NO " + strWhere;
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
            // A null or blank sort falls back to contact date, then key, both descending, so
            // appointments on the same date still have a fixed order.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SA_CONTACT_DT DESC, SA_KEY DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The total number of matching appointments is read from the output parameter once the
            // procedure has run.
            recordCount = (int)param[3].Value;
            return t;
        }
    }
}
