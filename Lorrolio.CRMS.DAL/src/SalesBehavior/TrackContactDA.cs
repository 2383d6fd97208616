/*
 * Stores sales contact records in SALES_LEAD and appointments in SALES_APPOINTMENT. Add and Update
 * share the parameter set built by Params, so both statements see the same values and the same
 * date conversion, and Exists lets a caller choose between the two by SL_KEY. GetDetail and
 * GetList join each record to its customer, its sales referral and that referral's employee.
 * GetList also resolves type codes through CODE_DESCR and pages through the Pagination stored
 * procedure. GetContactName picks one contact name for a customer.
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
    /// 数据访问类 SALES_LEAD (销售接触记录) 与 SALES_APPOINTMENT (预约)
    /// </summary>
    public class TrackContactDA
    {
        /// <summary>
        /// One SqlHelper from SqlHelper.GetInstance, shared by every method of this class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 接触记录连同客户名称、所属商机的业务员 (SRF_EMP_NO) 及其姓名 (EMP_NAME)
        /// </summary>
        public DataTable GetDetail(string key)
        {
            DataTable dt;
            // All joins are LEFT, so a record with no customer or no referral still comes back,
            // with those columns NULL.
            database.LoadData(CommandType.Text, @"SELECT L.*, C.CUS_NM_LINE, R.SRF_EMP_NO, R.SRF_STATUS, E.EMP_NAME FROM SALES_LEAD L
 LEFT JOIN CUST C ON C.CUST_KEY = L.SL_CUST_KEY LEFT JOIN SALES_REFERRL R ON R.SRF_KEY = L.SL_REF_KEY
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.SRF_EMP_NO WHERE L.SL_KEY = @KEY", out dt, Param("@KEY", key));
            return dt;
        }

        /// <summary>
        /// True when at least one SALES_LEAD row has this key; COUNT(1) always yields exactly one
        /// row, so Rows[0] is always present.
        /// </summary>
        public bool Exists(string key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM SALES_LEAD WHERE SL_KEY = @KEY", out dt, Param("@KEY", key));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        public void Add(TrackContactData m)
        {
            // Writes every column, creation fields included, from the values Params takes from m.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_LEAD (SL_KEY, SL_LEAD_TITLE, SL_REF_KEY, SL_EMP_NAME, SL_VISIT_PERSON,
 SL_LEAD_TYPE_CD, SL_CUST_KEY, SL_LEAD_DT, SL_NEXT_ACT_TYP, SL_NEXT_ACT_DT, SL_LEAD_CONTENT, SL_CUST_REQ, SL_REMARK, SL_DEFAULT, SL_CCM_KEY,
 SL_CREATE_DT, SL_CREATE_BY, SL_LST_MAINT_DT, SL_LST_MAINT_BY)
 VALUES (@KEY, @TITLE, @REF, @EMP_NAME, @VISIT, @TYPE, @CUST, @DT, @NEXT_TYP, @NEXT_DT, @CONTENT, @REQ, @REMARK, @DEFAULT, @CCM,
 @CREATE_DT, @CREATE_BY, @MAINT_DT, @MAINT_BY)", Params(m));
        }

        /// <summary>
        /// 修改接触记录的内容 (建立人、建立时间不变)；返回改动的行数
        /// </summary>
        public int Update(TrackContactData m)
        {
            // Params also supplies @CREATE_DT and @CREATE_BY, which this statement never
            // references, so the creation fields keep their inserted values. The result is the
            // affected row count, 0 when SL_KEY matches nothing.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_LEAD SET SL_LEAD_TITLE = @TITLE, SL_REF_KEY = @REF, SL_EMP_NAME = @EMP_NAME,
 SL_VISIT_PERSON = @VISIT, SL_LEAD_TYPE_CD = @TYPE, SL_CUST_KEY = @CUST, SL_LEAD_DT = @DT, SL_NEXT_ACT_TYP = @NEXT_TYP, SL_NEXT_ACT_DT = @NEXT_DT,
 SL_LEAD_CONTENT = @CONTENT, SL_CUST_REQ = @REQ, SL_REMARK = @REMARK, SL_DEFAULT = @DEFAULT, SL_CCM_KEY = @CCM, SL_LST_MAINT_DT = @MAINT_DT,
 SL_LST_MAINT_BY = @MAINT_BY WHERE SL_KEY = @KEY", Params(m));
        }

        /// <summary>
        /// Builds all nineteen named parameters used by both Add and Update, as a new array on each
        /// call.
        /// </summary>
        private static object[] Params(TrackContactData m)
        {
            // DateTime.MinValue for the next action date means none and is sent as DBNull, since a
            // SQL Server datetime cannot hold years before 1753.
            return new object[] { Param("@KEY", m.SL_KEY), Param("@TITLE", m.SL_LEAD_TITLE), Param("@REF", m.SL_REF_KEY), Param("@EMP_NAME", m.SL_EMP_NAME),
                Param("@VISIT", m.SL_VISIT_PERSON), Param("@TYPE", m.SL_LEAD_TYPE_CD), Param("@CUST", m.SL_CUST_KEY), Param("@DT", m.SL_LEAD_DT),
                Param("@NEXT_TYP", m.SL_NEXT_ACT_TYP), Param("@NEXT_DT", m.SL_NEXT_ACT_DT == DateTime.MinValue ? (object)DBNull.Value : m.SL_NEXT_ACT_DT),
                Param("@CONTENT", m.SL_LEAD_CONTENT), Param("@REQ", m.SL_CUST_REQ), Param("@REMARK", m.SL_REMARK), Param("@DEFAULT", m.SL_DEFAULT),
                Param("@CCM", m.SL_CCM_KEY), Param("@CREATE_DT", m.SL_CREATE_DT), Param("@CREATE_BY", m.SL_CREATE_BY),
                Param("@MAINT_DT", m.SL_LST_MAINT_DT), Param("@MAINT_BY", m.SL_LST_MAINT_BY) };
        }

        /// <summary>
        /// 客户的主要联系人姓名 (先取标为主要的，没有时取最早的)，没有联系人时为空
        /// </summary>
        public string GetContactName(string custKey)
        {
            DataTable dt;
            // Contacts whose CCM_DEL_FG is not 0 are never considered, so a customer whose
            // contacts are all deleted gives an empty string.
            database.LoadData(CommandType.Text, @"SELECT TOP 1 CCM_NAME FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = @CUST AND CCM_DEL_FG = 0
 ORDER BY CASE WHEN CCM_CHIEFLY_FG = 1 THEN 0 ELSE 1 END, CCM_CREATE_DT", out dt, Param("@CUST", custKey));
            return dt.Rows.Count == 0 ? string.Empty : Method.FixToString(dt.Rows[0][0]);
        }

        /// <summary>
        /// Inserts one appointment row with the caller's SA_KEY; status, reminder flag and all
        /// dates are stored as given.
        /// </summary>
        public void AddAppointment(AppointmentData a)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_APPOINTMENT (SA_KEY, SA_SRF_KEY, SA_CUST_KEY, SA_CCM_KEY, SA_CONTACT_TYPE,
 SA_CONTACT_TITLE, SA_CONTACT_CONTENT, SA_CONTACT_DT, SA_REMIND_FG, SA_STATUS, SA_EMP_NO, SA_CREATE_BY, SA_CREATE_DT, SA_LST_MAINT_BY, SA_LST_MAINT_DT)
 VALUES (@KEY, @SRF, @CUST, @CCM, @TYPE, @TITLE, @CONTENT, @DT, @REMIND, @STATUS, @EMP, @CREATE_BY, @CREATE_DT, @MAINT_BY, @MAINT_DT)",
                Param("@KEY", a.SA_KEY), Param("@SRF", a.SA_SRF_KEY), Param("@CUST", a.SA_CUST_KEY), Param("@CCM", a.SA_CCM_KEY),
                Param("@TYPE", a.SA_CONTACT_TYPE), Param("@TITLE", a.SA_CONTACT_TITLE), Param("@CONTENT", a.SA_CONTACT_CONTENT),
                Param("@DT", a.SA_CONTACT_DT), Param("@REMIND", a.SA_REMIND_FG), Param("@STATUS", a.SA_STATUS), Param("@EMP", a.SA_EMP_NO),
                Param("@CREATE_BY", a.SA_CREATE_BY), Param("@CREATE_DT", a.SA_CREATE_DT), Param("@MAINT_BY", a.SA_LST_MAINT_BY),
                Param("@MAINT_DT", a.SA_LST_MAINT_DT));
        }

        /// <summary>
        /// 接触记录列表第 pageIndex 页：接触记录 a 连同客户名称 (b.CUS_NM_LINE、CUST_KEY)、商机 d 的业务员姓名 (EMP.EMP_NAME)、
        /// 接触方式与下次行动的说明 (SL_LEAD_TYPE_CDText、SL_NEXT_ACT_TYPText)、能否修改 Enable (商机进行中时 0)、
        /// 客户与 empNo 的关系 REL (1 有，0 无)；strWhere 以 " where " 起首
        /// </summary>
        public DataTable GetList(string strWhere, string strSort, string empNo, int pageIndex, int pageSize, out int recordCount)
        {
            // strWhere is placed inside the derived table x, so it may name a, b, d, EMP, LT and
            // NA but not the aliases Enable or REL. The employee number is spliced in with quotes
            // doubled and passed to dbo.GetCustEmpRel, and any positive result becomes REL 1. A
            // lead with no referral gets Enable 0, the same as one whose referral has SRF_STATUS
            // 0.
            string query = @"SELECT x.* FROM (SELECT a.*, b.CUST_KEY, b.CUS_NM_LINE, EMP.EMP_NAME, LT.CDE_CODE_DESCR AS SL_LEAD_TYPE_CDText,
 NA.CDE_CODE_DESCR AS SL_NEXT_ACT_TYPText, CASE WHEN d.SRF_KEY IS NULL OR d.SRF_STATUS = 0 THEN 0 ELSE 1 END AS Enable,
 CASE WHEN dbo.GetCustEmpRel(b.CUST_KEY, N'" + (empNo ?? "").Replace("'", "''") + @"') > 0 THEN 1 ELSE 0 END AS REL
 FROM SALES_LEAD a LEFT JOIN CUST b ON b.CUST_KEY = a.SL_CUST_KEY LEFT JOIN SALES_REFERRL d ON d.SRF_KEY = a.SL_REF_KEY
 LEFT JOIN EMPLOYEE EMP ON EMP.EMP_EMP_NO = d.SRF_EMP_NO
 LEFT JOIN CODE_DESCR LT ON LT.CDE_INT_TYP_CD = N'SL_LEAD_TYPE_CD' AND LT.CDE_CODE = CAST(a.SL_LEAD_TYPE_CD AS nvarchar(10))
 LEFT JOIN CODE_DESCR NA ON NA.CDE_INT_TYP_CD = N'SL_NEXT_ACT_TYP' AND NA.CDE_CODE = CAST(a.SL_NEXT_ACT_TYP AS nvarchar(10)) "
                + (string.IsNullOrEmpty((strWhere ?? "").Trim()) ? " WHERE 1 = 1 " : strWhere) + ") x";
            // Same layout as the other Pagination callers: 0 query, 1 page size, 2 page, 3 and 4
            // outputs, 5 sort.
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
            // A blank sort falls back to the newest SL_LEAD_DT first.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SL_LEAD_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The total number of matching records comes from output parameter 3, read after the
            // procedure has run.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// Deletes only the SALES_LEAD row; appointments in SALES_APPOINTMENT are not touched here.
        /// </summary>
        public void Delete(string key)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_LEAD WHERE SL_KEY = @KEY", Param("@KEY", key));
        }
    }
}
