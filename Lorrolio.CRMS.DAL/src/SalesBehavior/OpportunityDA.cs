/*
 * Reads and writes sales opportunities in SALES_REFERRL and answers related lookups on their
 * orders, customers and salespeople. GetModel maps one joined row to an OpportunityData, Add and
 * Update share the parameter set built by Params, and GetList composes a filtered query and pages
 * it through the Pagination stored procedure. The remaining methods are single statements that
 * check existence, list a customer's opportunities or change the status or phase of one
 * opportunity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_REFERRL (销售机会)
    /// </summary>
    public class OpportunityDA
    {
        /// <summary>
        /// Static and shared by all instances; the class holds no other state.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        public OpportunityData GetModel(string key)
        {
            string sql = @"SELECT S.*, E.EMP_NAME
 FROM SALES_REFERRL S LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SRF_EMP_NO WHERE S.SRF_KEY = @SRF_KEY";
            // The key is bound as NVarChar(20); a null key becomes DBNull, matches no row, and the
            // method returns null.
            SqlParameter[] pms = { new SqlParameter("@SRF_KEY", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)key ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            OpportunityData model = new OpportunityData();
            model.SRF_KEY = Method.FixToString(row["SRF_KEY"]);
            model.SRF_SUBJECT = Method.FixToString(row["SRF_SUBJECT"]);
            model.SRF_CUST_KEY = Method.FixToString(row["SRF_CUST_KEY"]);
            model.SRF_EMP_NO = Method.FixToString(row["SRF_EMP_NO"]);
            model.SRF_STATUS = Method.FixToInt(row["SRF_STATUS"]);
            // EMP_NAME is the only field not from SALES_REFERRL; it comes from the left join on
            // SRF_EMP_NO, so an opportunity whose salesperson has no EMPLOYEE row still loads.
            model.EMP_NAME = Method.FixToString(row["EMP_NAME"]);
            model.SRF_PHASE = Method.FixToInt(row["SRF_PHASE"]);
            model.SRF_CUST_INTENT = Method.FixToString(row["SRF_CUST_INTENT"]);
            model.SRF_CONTENT = Method.FixToString(row["SRF_CONTENT"]);
            model.SRF_VALUE_AMT = Method.FixToDec(row["SRF_VALUE_AMT"]);
            model.SRF_PROB_PERCENT = Method.FixToInt(row["SRF_PROB_PERCENT"]);
            model.SRF_IMPORTANCE_CD = Method.FixToInt(row["SRF_IMPORTANCE_CD"]);
            model.SRF_REMARK = Method.FixToString(row["SRF_REMARK"]);
            model.SRF_BY_TYPE = Method.FixToInt(row["SRF_BY_TYPE"]);
            model.SRF_BY_KEY = Method.FixToString(row["SRF_BY_KEY"]);
            model.SRF_CREATE_BY = Method.FixToString(row["SRF_CREATE_BY"]);
            model.SRF_CREATE_DT = Method.FixToDateTime(row["SRF_CREATE_DT"]);
            model.SRF_LST_MAINT_BY = Method.FixToString(row["SRF_LST_MAINT_BY"]);
            model.SRF_LST_MAINT_DT = Method.FixToDateTime(row["SRF_LST_MAINT_DT"]);
            model.SRF_DEFAULT = Method.FixToString(row["SRF_DEFAULT"]);
            return model;
        }

        public void Add(OpportunityData model)
        {
            // SRF_KEY is supplied by the caller through the model, not generated by the database.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_REFERRL (SRF_KEY, SRF_SUBJECT, SRF_CUST_KEY, SRF_EMP_NO, SRF_STATUS, SRF_PHASE,
 SRF_CUST_INTENT, SRF_CONTENT, SRF_VALUE_AMT, SRF_PROB_PERCENT, SRF_IMPORTANCE_CD, SRF_REMARK, SRF_BY_TYPE, SRF_BY_KEY,
 SRF_CREATE_BY, SRF_CREATE_DT, SRF_LST_MAINT_BY, SRF_LST_MAINT_DT, SRF_DEFAULT)
 VALUES (@SRF_KEY, @SRF_SUBJECT, @SRF_CUST_KEY, @SRF_EMP_NO, @SRF_STATUS, @SRF_PHASE, @SRF_CUST_INTENT, @SRF_CONTENT, @SRF_VALUE_AMT,
 @SRF_PROB_PERCENT, @SRF_IMPORTANCE_CD, @SRF_REMARK, @SRF_BY_TYPE, @SRF_BY_KEY, @SRF_CREATE_BY, @SRF_CREATE_DT, @SRF_LST_MAINT_BY,
 @SRF_LST_MAINT_DT, @SRF_DEFAULT)", Params(model));
        }

        /// <summary>
        /// 更新机会的内容 (建立人、建立时间不变)
        /// </summary>
        public void Update(OpportunityData model)
        {
            // Params also supplies @SRF_CREATE_BY and @SRF_CREATE_DT, but this statement never
            // references them, so the creation fields keep their stored values.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_REFERRL SET SRF_SUBJECT = @SRF_SUBJECT, SRF_CUST_KEY = @SRF_CUST_KEY,
 SRF_EMP_NO = @SRF_EMP_NO, SRF_STATUS = @SRF_STATUS, SRF_PHASE = @SRF_PHASE, SRF_CUST_INTENT = @SRF_CUST_INTENT, SRF_CONTENT = @SRF_CONTENT,
 SRF_VALUE_AMT = @SRF_VALUE_AMT, SRF_PROB_PERCENT = @SRF_PROB_PERCENT, SRF_IMPORTANCE_CD = @SRF_IMPORTANCE_CD, SRF_REMARK = @SRF_REMARK,
 SRF_BY_TYPE = @SRF_BY_TYPE, SRF_BY_KEY = @SRF_BY_KEY, SRF_LST_MAINT_BY = @SRF_LST_MAINT_BY, SRF_LST_MAINT_DT = @SRF_LST_MAINT_DT,
 SRF_DEFAULT = @SRF_DEFAULT WHERE SRF_KEY = @SRF_KEY", Params(model));
        }

        private static SqlParameter[] Params(OpportunityData m)
        {
            // Add and Update both use this array, so a new column needs its parameter here and its
            // placeholder in each statement that should write it; names must match the
            // placeholders exactly.
            return new SqlParameter[] {
                SqlHelperExtensions.Param("@SRF_KEY", m.SRF_KEY), SqlHelperExtensions.Param("@SRF_SUBJECT", m.SRF_SUBJECT),
                SqlHelperExtensions.Param("@SRF_CUST_KEY", m.SRF_CUST_KEY), SqlHelperExtensions.Param("@SRF_EMP_NO", m.SRF_EMP_NO),
                SqlHelperExtensions.Param("@SRF_STATUS", m.SRF_STATUS), SqlHelperExtensions.Param("@SRF_PHASE", m.SRF_PHASE),
                SqlHelperExtensions.Param("@SRF_CUST_INTENT", m.SRF_CUST_INTENT), SqlHelperExtensions.Param("@SRF_CONTENT", m.SRF_CONTENT),
                SqlHelperExtensions.Param("@SRF_VALUE_AMT", m.SRF_VALUE_AMT), SqlHelperExtensions.Param("@SRF_PROB_PERCENT", m.SRF_PROB_PERCENT),
                SqlHelperExtensions.Param("@SRF_IMPORTANCE_CD", m.SRF_IMPORTANCE_CD), SqlHelperExtensions.Param("@SRF_REMARK", m.SRF_REMARK),
                SqlHelperExtensions.Param("@SRF_BY_TYPE", m.SRF_BY_TYPE), SqlHelperExtensions.Param("@SRF_BY_KEY", m.SRF_BY_KEY),
                SqlHelperExtensions.Param("@SRF_CREATE_BY", m.SRF_CREATE_BY), SqlHelperExtensions.Param("@SRF_CREATE_DT", m.SRF_CREATE_DT),
                SqlHelperExtensions.Param("@SRF_LST_MAINT_BY", m.SRF_LST_MAINT_BY), SqlHelperExtensions.Param("@SRF_LST_MAINT_DT", m.SRF_LST_MAINT_DT),
                SqlHelperExtensions.Param("@SRF_DEFAULT", m.SRF_DEFAULT)
            };
        }

        public void Delete(string key)
        {
            // Only the opportunity row is deleted; orders whose SO_REF_NO points at it are not
            // touched.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_REFERRL WHERE SRF_KEY = @SRF_KEY", SqlHelperExtensions.Param("@SRF_KEY", key));
        }

        /// <summary>
        /// 由该机会成立的订单号 (SALES_ORDER.SO_REF_NO)，没有时为空
        /// </summary>
        public string GetOrderKeyByRefKey(string refKey)
        {
            DataTable dt = null;
            // TOP 1 returns a single order number even when several orders reference the same
            // opportunity.
            database.LoadData(CommandType.Text, "SELECT TOP 1 SO_ORDER_NO FROM SALES_ORDER WHERE SO_REF_NO = @REF", ref dt, SqlHelperExtensions.Param("@REF", refKey));
            return dt == null || dt.Rows.Count == 0 ? string.Empty : Method.FixToString(dt.Rows[0][0]);
        }

        /// <summary>
        /// 机会列表第 pageIndex 页：c 为机会连同客户名称 (CUS_NM_LINE)、业务员姓名 (EMP_NAME)、状态与阶段的说明 (STATUS_desc、PHASE_desc)、
        /// 该员工与客户的关系 (REL：1 负责，0 无)；strWhere 以 " AND c. ..." 接在条件后；onlyOwn 时只列 empNo 负责的客户的机会
        /// </summary>
        public DataTable GetList(string strWhere, string strSort, string empNo, bool onlyOwn, int pageIndex, int pageSize, out int recordCount)
        {
            // The inner join on CUST drops opportunities whose customer key matches no customer.
            // REL is 1 when CUST_EMP_REL links empNo to the opportunity's customer, else 0; empNo
            // is written into the text with single quotes doubled because the statement runs
            // inside the procedure, where this method's parameters do not exist. Wrapping the
            // joins in the derived table c lets onlyOwn and strWhere filter on the computed REL
            // and description columns by name.
            string query = @"SELECT c.* FROM (SELECT S.*, CU.CUS_NM_LINE, E.EMP_NAME, ST.CDE_CODE_DESCR AS STATUS_desc, PH.CDE_CODE_DESCR AS PHASE_desc,
 CASE WHEN CER.CER_EMP_NO IS NULL THEN 0 ELSE 1 END AS REL FROM SALES_REFERRL S
 INNER JOIN CUST CU ON CU.CUST_KEY = S.SRF_CUST_KEY LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SRF_EMP_NO
 LEFT JOIN CUST_EMP_REL CER ON CER.CER_CUST_KEY = S.SRF_CUST_KEY AND CER.CER_EMP_NO = N'" + empNo.Replace("'", "''") + @"'
 LEFT JOIN CODE_DESCR ST ON ST.CDE_INT_TYP_CD = N'SRF_STATUS' AND ST.CDE_CODE = CAST(S.SRF_STATUS AS nvarchar(10))
 LEFT JOIN CODE_DESCR PH ON PH.CDE_INT_TYP_CD = N'SRF_PHASE' AND PH.CDE_CODE = CAST(S.SRF_PHASE AS nvarchar(10))
 WHERE S.SRF_KEY IS NOT NULL) c WHERE 1 = 1 " + (onlyOwn ? " AND c.REL = 1 " : "") + strWhere;
            // Parameter names, types and sizes must match the Pagination procedure, and the
            // composed query must fit the 4000 characters of @QueryStr.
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
            // A blank or null sort falls back to newest first; a caller's sort must use column
            // names of c.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SRF_CREATE_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The output @RecordsCount is read after the call; the unboxing cast requires it to
            // come back as an int.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 客户由该业务员负责的机会 (SRF_KEY、SRF_SUBJECT、SRF_STATUS)
        /// </summary>
        public DataTable GetOpperBySales(string custKey, string empNo)
        {
            DataTable dt = null;
            // Both customer and salesperson must match; rows with a NULL key are skipped and the
            // newest come first.
            database.LoadData(CommandType.Text, "SELECT SRF_KEY, SRF_SUBJECT, SRF_STATUS FROM SALES_REFERRL WHERE SRF_CUST_KEY = @CUST AND SRF_EMP_NO = @EMP AND SRF_KEY IS NOT NULL ORDER BY SRF_CREATE_DT DESC",
                ref dt, SqlHelperExtensions.Param("@CUST", custKey), SqlHelperExtensions.Param("@EMP", empNo));
            return dt;
        }

        /// <summary>
        /// 进行中的机会从商机阶段 (0) 转到跟踪阶段 (1)
        /// </summary>
        public void ChangeStatus(string key)
        {
            // The phase moves only when SRF_STATUS is 0 and the phase is 0 or NULL; any other
            // opportunity is left unchanged and no error is raised.
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_REFERRL SET SRF_PHASE = 1 WHERE SRF_KEY = @KEY AND SRF_STATUS = 0 AND ISNULL(SRF_PHASE, 0) = 0",
                SqlHelperExtensions.Param("@KEY", key));
        }

        /// <summary>
        /// 客户进行中的机会 (SRF_KEY、SRF_SUBJECT)；strTop 为调用方给的 " top n "
        /// </summary>
        public DataTable GetCustAllOpportunity(string custKey, string strTop)
        {
            DataTable dt = null;
            // strTop is placed between SELECT and the column list, so an empty string returns all
            // matching rows and " top 3 " returns the three newest.
            database.LoadData(CommandType.Text, "SELECT " + strTop + " SRF_KEY, SRF_SUBJECT FROM SALES_REFERRL WHERE SRF_CUST_KEY = @CUST AND SRF_STATUS = 0 AND SRF_KEY IS NOT NULL ORDER BY SRF_CREATE_DT DESC",
                ref dt, SqlHelperExtensions.Param("@CUST", custKey));
            return dt;
        }

        /// <summary>
        /// 销售机会编号是否存在；condition 非空时须是该客户 (SRF_CUST_KEY) 的机会
        /// </summary>
        public bool SalesExistsOpp(string key, string condition)
        {
            // condition is used as a customer key. A null or blank condition becomes '', which
            // makes the first OR branch true and skips the customer test; " C01 " is trimmed to
            // "C01", and the opportunity must then belong to that customer.
            string sql = @"SELECT COUNT(1) FROM SALES_REFERRL WHERE SRF_KEY = @SRF_KEY
 AND (@CUST_KEY = '' OR SRF_CUST_KEY = @CUST_KEY)";
            SqlParameter[] pms = { new SqlParameter("@SRF_KEY", SqlDbType.NVarChar, 20), new SqlParameter("@CUST_KEY", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)key ?? DBNull.Value;
            pms[1].Value = (condition ?? string.Empty).Trim();
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            // A missing table or row counts as not existing.
            return dt != null && dt.Rows.Count > 0 && Method.FixToInt(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 机会的状态 SRF_STATUS 设为 status，原因记在 SRF_REMARK
        /// </summary>
        public bool ChangeLostStatus(string key, int status, string remark)
        {
            // Returns true when at least one row was updated, so an unknown key gives false; the
            // previous SRF_REMARK is overwritten, not appended to.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_REFERRL SET SRF_STATUS = @STATUS, SRF_REMARK = @REMARK WHERE SRF_KEY = @KEY",
                SqlHelperExtensions.Param("@STATUS", status), SqlHelperExtensions.Param("@REMARK", remark), SqlHelperExtensions.Param("@KEY", key)) > 0;
        }
    }
}
