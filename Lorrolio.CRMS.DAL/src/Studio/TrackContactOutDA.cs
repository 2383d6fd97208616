/*
 * Reads and writes rows of the TRACK_CONTACT_OUT table through one shared SqlHelper instance, each
 * method issuing a single statement and returning a DataTable, an affected-row count or a flag.
 * Add and Update share the Params builder, so both statements bind the same fifteen named values,
 * but Update leaves the two creation columns out of its SET list. GetDetail, GetOutStatistics and
 * GetList join the customer, employee and code-description tables to supply display names. GetList
 * passes its assembled query to the Pagination stored procedure, which returns one page and
 * reports the total count through an output parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.Studio
{
    /// <summary>
    /// 数据访问类 TRACK_CONTACT_OUT (外出拜访客户)
    /// </summary>
    public class TrackContactOutDA
    {
        /// <summary>
        /// Static, so every instance of this class uses the one helper returned by
        /// SqlHelper.GetInstance.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按编号取拜访单：TRACK_CONTACT_OUT 各列，客户名称 CUS_NM_LINE，拜访人姓名 SLO_EMP_NAME
        /// </summary>
        public DataTable GetDetail(string key)
        {
            // The LEFT JOINs keep the visit row even when its customer or employee record is
            // missing; the name columns are then DBNull.
            string sql = @"SELECT S.*, C.CUS_NM_LINE, E.EMP_NAME AS SLO_EMP_NAME
 FROM TRACK_CONTACT_OUT S LEFT JOIN CUST C ON C.CUST_KEY = S.SLO_CUST_KEY
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SLO_EMP_NO WHERE S.SLO_KEY = @SLO_KEY";
            SqlParameter[] pms = { new SqlParameter("@SLO_KEY", SqlDbType.NVarChar, 50) };
            // A null key is bound as DBNull, so the comparison S.SLO_KEY = NULL matches no row.
            pms[0].Value = (object)key ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }

        /// <summary>
        /// 外出统计：拜访单 (slo，客户 cst，拜访人 emp) 的拜访时间、拜访人、客户、联系人、电话、状态名称 SLO_STATUS_NM、主题；
        /// strWhere 以 "AND ..." 接在条件后
        /// </summary>
        public DataTable GetOutStatistics(string strWhere, string strOrder)
        {
            // SLO_STATUS is cast to nvarchar(10) to match CDE_CODE in the SLO_STATUS code group,
            // and with no match SLO_STATUS_NM is null. strWhere follows WHERE 1 = 1, so it must be
            // empty or start with AND. strOrder must be a non-empty ORDER BY list or the statement
            // cannot run.
            string sql = @"SELECT slo.SLO_KEY, slo.SLO_LEAD_DT, emp.EMP_NAME, cst.CUS_NM_LINE, slo.SLO_CCM_NAME, slo.SLO_CCM_PHONE,
 st.CDE_CODE_DESCR AS SLO_STATUS_NM, slo.SLO_SUBJECT
 FROM TRACK_CONTACT_OUT slo LEFT JOIN CUST cst ON cst.CUST_KEY = slo.SLO_CUST_KEY LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = slo.SLO_EMP_NO
 LEFT JOIN CODE_DESCR st ON st.CDE_INT_TYP_CD = N'SLO_STATUS' AND st.CDE_CODE = CAST(slo.SLO_STATUS AS nvarchar(10))
 WHERE 1 = 1 " + strWhere + " ORDER BY " + strOrder;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }

        /// <summary>
        /// Inserts a complete visit row, including the creation and maintenance fields; the caller
        /// supplies SLO_KEY.
        /// </summary>
        public void Add(TrackContactOut m)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO TRACK_CONTACT_OUT (SLO_KEY, SLO_CUST_KEY, SLO_CCM_NAME, SLO_CCM_PHONE, SLO_ADDRESS, SLO_EMP_NO,
 SLO_LEAD_DT, SLO_SUBJECT, SLO_REMARK, SLO_STATUS, SLO_AUDIT_STATUS, SLO_CREATE_BY, SLO_CREATE_DT, SLO_LST_MAINT_BY, SLO_LST_MAINT_DT)
 VALUES (@KEY, @CUST, @CCM, @PHONE, @ADDR, @EMP, @DT, @SUBJECT, @REMARK, @STATUS, @AUDIT, @CREATE_BY, @CREATE_DT, @MAINT_BY, @MAINT_DT)", Params(m));
        }

        /// <summary>
        /// 改拜访单 (建立人、建立时间不变)，返回改动的行数
        /// </summary>
        public int Update(TrackContactOut m)
        {
            // Params still binds @CREATE_BY and @CREATE_DT, but this statement never references
            // them, so the stored creation values stay unchanged. A result of 0 means no row had
            // the given SLO_KEY.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE TRACK_CONTACT_OUT SET SLO_CUST_KEY = @CUST, SLO_CCM_NAME = @CCM, SLO_CCM_PHONE = @PHONE,
 SLO_ADDRESS = @ADDR, SLO_EMP_NO = @EMP, SLO_LEAD_DT = @DT, SLO_SUBJECT = @SUBJECT, SLO_REMARK = @REMARK, SLO_STATUS = @STATUS, SLO_AUDIT_STATUS = @AUDIT,
 SLO_LST_MAINT_BY = @MAINT_BY, SLO_LST_MAINT_DT = @MAINT_DT WHERE SLO_KEY = @KEY", Params(m));
        }

        /// <summary>
        /// Builds the parameter set shared by Add and Update. Every name here must match a
        /// placeholder in those statements, and each value goes through Param from
        /// SqlHelperExtensions.
        /// </summary>
        private static SqlParameter[] Params(TrackContactOut m)
        {
            return new SqlParameter[] { Param("@KEY", m.SLO_KEY), Param("@CUST", m.SLO_CUST_KEY), Param("@CCM", m.SLO_CCM_NAME), Param("@PHONE", m.SLO_CCM_PHONE),
                Param("@ADDR", m.SLO_ADDRESS), Param("@EMP", m.SLO_EMP_NO), Param("@DT", m.SLO_LEAD_DT), Param("@SUBJECT", m.SLO_SUBJECT),
                Param("@REMARK", m.SLO_REMARK), Param("@STATUS", m.SLO_STATUS), Param("@AUDIT", m.SLO_AUDIT_STATUS), Param("@CREATE_BY", m.SLO_CREATE_BY),
                Param("@CREATE_DT", m.SLO_CREATE_DT), Param("@MAINT_BY", m.SLO_LST_MAINT_BY), Param("@MAINT_DT", m.SLO_LST_MAINT_DT) };
        }

        public bool Exists(string key)
        {
            DataTable dt;
            // COUNT(1) always returns exactly one row, so reading Rows[0][0] needs no row check.
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM TRACK_CONTACT_OUT WHERE SLO_KEY = @KEY", out dt, Param("@KEY", key));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 删除拜访单
        /// </summary>
        public void Delete(string key)
        {
            // The affected-row count is discarded, so deleting a key that does not exist passes
            // silently.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM TRACK_CONTACT_OUT WHERE SLO_KEY = @KEY", Param("@KEY", key));
        }

        /// <summary>
        /// 改一列状态：audit 时改审批状态 SLO_AUDIT_STATUS，否则改状态 SLO_STATUS
        /// </summary>
        public bool UpdateStatusColumn(string key, bool audit, int status)
        {
            // The flag only picks which column name goes into the text; the value and the key stay
            // bound parameters. Returns true when at least one row changed and false when no row
            // has the key.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE TRACK_CONTACT_OUT SET " + (audit ? "SLO_AUDIT_STATUS" : "SLO_STATUS") + " = @STATUS WHERE SLO_KEY = @KEY",
                Param("@STATUS", status), Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// 审核中 (SLO_AUDIT_STATUS 2) 的拜访单及其最近的审批单 (AUDIT，类型 5) 的状态：SLO_KEY、SLO_AUDIT_STATUS、AU_STAT_CD
        /// </summary>
        public DataTable GetTrackContacts()
        {
            DataTable dt = null;
            // The correlated subquery picks the highest AU_KEY among AUDIT rows with AU_REL_TYP_CD
            // 5 that point at the visit. The inner JOIN drops visits that have no such row.
            // Example: audit rows 10 and 14 for visit V1 return only row 14's AU_STAT_CD.
            database.LoadData(CommandType.Text, @"SELECT s.SLO_KEY, s.SLO_AUDIT_STATUS, a.AU_STAT_CD FROM TRACK_CONTACT_OUT s
 JOIN AUDIT a ON a.AU_KEY = (SELECT MAX(AU_KEY) FROM AUDIT WHERE AU_REL_KEY = s.SLO_KEY AND AU_REL_TYP_CD = 5) WHERE s.SLO_AUDIT_STATUS = 2", ref dt);
            return dt;
        }

        /// <summary>
        /// 客户的主要联系人 (先取标为主要的，没有时取最早的) 的姓名与电话 (手机，没有时取电话)，没有联系人时为空
        /// </summary>
        public void GetRelation(string custKey, ref string linkman, ref string linkPhone)
        {
            DataTable dt;
            // The CASE sorts CCM_CHIEFLY_FG = 1 first (0 before 1), then by earliest
            // CCM_CREATE_DT, and rows whose CCM_DEL_FG is not 0 are skipped. NULLIF turns an empty
            // mobile number into NULL so that ISNULL falls back to CCM_TEL. Example: mobile '' and
            // tel '123' give PHONE '123'.
            database.LoadData(CommandType.Text, @"SELECT TOP 1 CCM_NAME, ISNULL(NULLIF(CCM_MOBILE_PHONE, N''), CCM_TEL) AS PHONE FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = @CUST AND CCM_DEL_FG = 0
 ORDER BY CASE WHEN CCM_CHIEFLY_FG = 1 THEN 0 ELSE 1 END, CCM_CREATE_DT", out dt, Param("@CUST", custKey));
            // When no contact exists, linkman and linkPhone keep the values the caller passed in;
            // they are overwritten only when a row comes back.
            if (dt.Rows.Count > 0)
            {
                linkman = Method.FixToString(dt.Rows[0]["CCM_NAME"]);
                linkPhone = Method.FixToString(dt.Rows[0]["PHONE"]);
            }
        }

        /// <summary>
        /// 拜访单列表第 pageIndex 页 (a 拜访单，b 客户，e 拜访人)：登录员工 empNo 可看的员工 (V_GetAllRelEmp) 的拜访单及其参与的拜访单；
        /// 状态名称 SLO_STATUS_NAME，EMP_REL (1：拜访人是其可看的员工)，CUST_REL (1：客户由其负责)；strWhere 以 " AND ..." 接在条件后
        /// </summary>
        public DataTable GetList(string strWhere, string strSort, string empNo, int pageIndex, int pageSize, out int recordCount)
        {
            // empNo is written into the query text because the whole query travels to Pagination
            // as one string parameter. Doubling single quotes keeps the value inside its N'...'
            // literal, and a null empNo becomes an empty string.
            string emp = (empNo ?? "").Replace("'", "''");
            // A visit is listed when its visitor is among the employees V_GetAllRelEmp relates to
            // the login employee, or when MULTI_SELECT records that employee against the visit
            // under the class TrackContactOutJoin. EMP_REL repeats the first test for each row,
            // and CUST_REL checks CUST_EMP_REL for the visit's customer. A null status becomes 0,
            // so the status name is looked up with code '0'.
            string query = @"SELECT a.SLO_KEY, a.SLO_LEAD_DT, a.SLO_SUBJECT, a.SLO_EMP_NO, ISNULL(a.SLO_STATUS, 0) AS SLO_STATUS, ISNULL(a.SLO_AUDIT_STATUS, 0) AS SLO_AUDIT_STATUS,
 b.CUST_KEY, b.CUS_NM_LINE, e.EMP_NAME, st.CDE_CODE_DESCR AS SLO_STATUS_NAME,
 CASE WHEN a.SLO_EMP_NO IN (SELECT EMP_EMP_NO FROM V_GetAllRelEmp WHERE DL_EMP_NO = N'" + emp + @"') THEN 1 ELSE 0 END AS EMP_REL,
 CASE WHEN EXISTS (SELECT 1 FROM CUST_EMP_REL r WHERE r.CER_CUST_KEY = a.SLO_CUST_KEY AND r.CER_EMP_NO = N'" + emp + @"') THEN 1 ELSE 0 END AS CUST_REL
 FROM TRACK_CONTACT_OUT a LEFT JOIN CUST b ON b.CUST_KEY = a.SLO_CUST_KEY LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = a.SLO_EMP_NO
 LEFT JOIN CODE_DESCR st ON st.CDE_INT_TYP_CD = N'SLO_STATUS' AND st.CDE_CODE = CAST(ISNULL(a.SLO_STATUS, 0) AS nvarchar(10))
 WHERE (a.SLO_EMP_NO IN (SELECT EMP_EMP_NO FROM V_GetAllRelEmp WHERE DL_EMP_NO = N'" + emp + @"')
 OR EXISTS (SELECT 1 FROM MULTI_SELECT m WHERE m.MS_RALATION_CLASS = N'TrackContactOutJoin' AND m.MS_RALATION_KEY = a.SLO_KEY AND m.MS_SELECT_KEY = N'" + emp + "')) " + strWhere;
            // @QueryStr carries the full query and is sized to 4000 characters, and @FdOrder
            // carries the sort list. @RecordsCount and @PageCount are output parameters that the
            // procedure fills.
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
            // A null, empty or blank sort falls back to the newest visit date first.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SLO_LEAD_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // recordCount is the total number of matching rows reported by the procedure, not the
            // number of rows in the returned page, and it can be read only after the call has run.
            recordCount = (int)param[3].Value;
            return t;
        }
    }
}
