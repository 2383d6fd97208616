/*
 * Data access for customer advisory records in the ADVISORIES table, all through one static
 * SqlHelper. GetModel and GetList read a single record or a filtered, sorted page, adding code
 * descriptions and product and employee names. GetRequestDetails builds one report row per
 * advisory from its latest return visits. Add, Update, UpdateStatus and Delete write with named
 * parameters; Add and Update share the Params builder, and the order of COLUMNS must match the
 * VALUES list in Add. Filter, join, sort and column fragments from the caller are spliced into the
 * SQL text as given.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerService;

namespace Lorrolio.CRMS.DAL.CustomerService
{
    /// <summary>
    /// 数据访问类 ADVISORIES (客户咨询)
    /// </summary>
    public class AdvisoriesDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Holds 25 column names, and Add lists its VALUES parameters in this same order. A column
        /// added here therefore needs a matching parameter in Add and in Params.
        /// </summary>
        private const string COLUMNS = "ADV_KEY, ADV_TYPE, ADV_DATE, ADV_CUST_KEY, ADV_CUST_NAME, ADV_CUST_TEL, ADV_CUST_MAIL, ADV_CUST_COUNTRYID, ADV_CUST_PROVINCEID, ADV_CUST_CITYID,"
            + " ADV_CUST_DETAILADDR, ADV_CONTACTS, ADV_PROD_CD, ADV_PROD_PROBLEM_TYPE, ADV_PROD_QTY, ADV_PROD_CATEGORY, ADV_SOURCE, ADV_PRO_SUMMAR, ADV_PRO_DESC,"
            + " ADV_STATUS, ADV_CURRENT_PROC_BY, ADV_CREATE_BY, ADV_CREATE_DT, ADV_LST_MAINT_BY, ADV_LST_MAINT_DT";

        /// <summary>
        /// 一笔咨询 (含建立人姓名 ADV_ESCOWNER_NAME)
        /// </summary>
        public DataTable GetModel(string key)
        {
            DataTable dt;
            // The LEFT JOIN keeps an advisory even when its creator has no EMPLOYEE row;
            // ADV_ESCOWNER_NAME is then null.
            database.LoadData(CommandType.Text, "SELECT ADVISORIES.*, e.EMP_NAME AS ADV_ESCOWNER_NAME FROM ADVISORIES LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = ADV_CREATE_BY WHERE ADV_KEY = @KEY",
                out dt, SqlHelperExtensions.Param("@KEY", key));
            return dt;
        }

        /// <summary>
        /// 咨询列表第 pageIndex 页：strWhere 以 " AND ..." 起首 (对 ADVISORIES 的栏)，strJoin 为排序所需的连接，strSort 为排序 (空时按建立时间倒序)；
        /// strColumns 为另外要取的栏 (以逗号分隔，可空)
        /// </summary>
        public DataTable GetList(int pageSize, int pageIndex, ref int recordCount, string strWhere, string strColumns, string strJoin, string strSort)
        {
            // One FROM/WHERE text feeds both the count and the page query, so both see the same
            // filter. WHERE 1=1 lets strWhere begin with " AND". The integer type and status codes
            // are cast to nvarchar(10) so they can be compared with CDE_CODE in CODE_DESCR.
            string from = " FROM ADVISORIES " + strJoin
                + " LEFT JOIN CODE_DESCR ty ON ty.CDE_INT_TYP_CD = N'CCN_CONS_TYPE_CD' AND ty.CDE_CODE = CAST(ADV_TYPE AS nvarchar(10))"
                + " LEFT JOIN CODE_DESCR st ON st.CDE_INT_TYP_CD = N'COMP_STATE_CD' AND st.CDE_CODE = CAST(ADV_STATUS AS nvarchar(10))"
                + " LEFT JOIN PRODUCT pr ON pr.PROD_PROD_NO = ADV_PROD_CD"
                + " LEFT JOIN EMPLOYEE ce ON ce.EMP_EMP_NO = ADV_CREATE_BY"
                + " WHERE 1=1 " + strWhere;
            // The total counts every match before paging, so callers can work out the number of
            // pages.
            recordCount = Method.FixToInt(database.ExecuteScalar("SELECT COUNT(*)" + from));
            // A null, empty or whitespace-only strSort falls back to newest first by creation
            // time.
            string sort = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "ADV_CREATE_DT DESC" : strSort;
            // Extra columns get a trailing comma so they can sit in front of ADVISORIES.*.
            string columns = string.IsNullOrEmpty(strColumns) ? "" : strColumns + ", ";
            // SQL Server accepts OFFSET ... FETCH only after an ORDER BY, which is why a sort is
            // always supplied.
            string sql = "SELECT " + columns + "ADVISORIES.*, ty.CDE_CODE_DESCR AS ADV_TYPE_NAME, st.CDE_CODE_DESCR AS ADV_STATUS_NAME, pr.PROD_NAME AS ADV_PROD_NAME,"
                + " ce.EMP_NAME AS ADV_CREATE_NAME" + from + " ORDER BY " + sort + " OFFSET @FROM ROWS FETCH NEXT @SIZE ROWS ONLY";
            DataTable dt;
            // pageIndex is 1-based. For example, pageIndex 3 with pageSize 20 skips (3 - 1) * 20 =
            // 40 rows and returns rows 41 to 60. A pageIndex below 1 yields a negative OFFSET,
            // which SQL Server rejects.
            database.LoadData(CommandType.Text, sql, out dt,
                SqlHelperExtensions.Param("@FROM", (pageIndex - 1) * pageSize), SqlHelperExtensions.Param("@SIZE", pageSize));
            return dt;
        }

        public bool Add(Advisories model)
        {
            // Params(model, true) supplies all 25 values, including the processor and creation
            // fields that Update does not touch.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO ADVISORIES (" + COLUMNS + ") VALUES (@ADV_KEY, @ADV_TYPE, @ADV_DATE, @ADV_CUST_KEY,"
                + " @ADV_CUST_NAME, @ADV_CUST_TEL, @ADV_CUST_MAIL, @ADV_CUST_COUNTRYID, @ADV_CUST_PROVINCEID, @ADV_CUST_CITYID, @ADV_CUST_DETAILADDR, @ADV_CONTACTS,"
                + " @ADV_PROD_CD, @ADV_PROD_PROBLEM_TYPE, @ADV_PROD_QTY, @ADV_PROD_CATEGORY, @ADV_SOURCE, @ADV_PRO_SUMMAR, @ADV_PRO_DESC, @ADV_STATUS,"
                + " @ADV_CURRENT_PROC_BY, @ADV_CREATE_BY, @ADV_CREATE_DT, @ADV_LST_MAINT_BY, @ADV_LST_MAINT_DT)", Params(model, true)) > 0;
        }

        /// <summary>
        /// 修改咨询的内容 (不改建立人、处理人)
        /// </summary>
        public bool Update(Advisories model)
        {
            // Params(model, false) supplies only the 22 parameters this statement names.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE ADVISORIES SET ADV_TYPE = @ADV_TYPE, ADV_DATE = @ADV_DATE, ADV_CUST_KEY = @ADV_CUST_KEY,"
                + " ADV_CUST_NAME = @ADV_CUST_NAME, ADV_CUST_TEL = @ADV_CUST_TEL, ADV_CUST_MAIL = @ADV_CUST_MAIL, ADV_CUST_COUNTRYID = @ADV_CUST_COUNTRYID,"
                + " ADV_CUST_PROVINCEID = @ADV_CUST_PROVINCEID, ADV_CUST_CITYID = @ADV_CUST_CITYID, ADV_CUST_DETAILADDR = @ADV_CUST_DETAILADDR, ADV_CONTACTS = @ADV_CONTACTS,"
                + " ADV_PROD_CD = @ADV_PROD_CD, ADV_PROD_PROBLEM_TYPE = @ADV_PROD_PROBLEM_TYPE, ADV_PROD_QTY = @ADV_PROD_QTY, ADV_PROD_CATEGORY = @ADV_PROD_CATEGORY,"
                + " ADV_SOURCE = @ADV_SOURCE, ADV_PRO_SUMMAR = @ADV_PRO_SUMMAR, ADV_PRO_DESC = @ADV_PRO_DESC, ADV_STATUS = @ADV_STATUS,"
                + " ADV_LST_MAINT_BY = @ADV_LST_MAINT_BY, ADV_LST_MAINT_DT = @ADV_LST_MAINT_DT WHERE ADV_KEY = @ADV_KEY", Params(model, false)) > 0;
        }

        public bool UpdateStatus(Advisories model)
        {
            // Writes only the status and the maintenance stamp, and takes the time from the model
            // rather than the clock.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE ADVISORIES SET ADV_STATUS = @STATUS, ADV_LST_MAINT_BY = @BY, ADV_LST_MAINT_DT = @DT WHERE ADV_KEY = @KEY",
                SqlHelperExtensions.Param("@STATUS", model.ADV_STATUS), SqlHelperExtensions.Param("@BY", model.ADV_LST_MAINT_BY),
                SqlHelperExtensions.Param("@DT", model.ADV_LST_MAINT_DT), SqlHelperExtensions.Param("@KEY", model.ADV_KEY)) > 0;
        }

        public bool Delete(string key)
        {
            // Returns true only when a row with that key existed and was deleted.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM ADVISORIES WHERE ADV_KEY = @KEY", SqlHelperExtensions.Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// Builds the 22 parameters that Add and Update share. When all is true, it appends the
        /// three parameters that only Add uses.
        /// </summary>
        private static object[] Params(Advisories m, bool all)
        {
            object[] p = {
                SqlHelperExtensions.Param("@ADV_KEY", m.ADV_KEY), SqlHelperExtensions.Param("@ADV_TYPE", m.ADV_TYPE), SqlHelperExtensions.Param("@ADV_DATE", m.ADV_DATE),
                SqlHelperExtensions.Param("@ADV_CUST_KEY", m.ADV_CUST_KEY), SqlHelperExtensions.Param("@ADV_CUST_NAME", m.ADV_CUST_NAME), SqlHelperExtensions.Param("@ADV_CUST_TEL", m.ADV_CUST_TEL),
                SqlHelperExtensions.Param("@ADV_CUST_MAIL", m.ADV_CUST_MAIL), SqlHelperExtensions.Param("@ADV_CUST_COUNTRYID", m.ADV_CUST_COUNTRYID),
                SqlHelperExtensions.Param("@ADV_CUST_PROVINCEID", m.ADV_CUST_PROVINCEID), SqlHelperExtensions.Param("@ADV_CUST_CITYID", m.ADV_CUST_CITYID),
                SqlHelperExtensions.Param("@ADV_CUST_DETAILADDR", m.ADV_CUST_DETAILADDR), SqlHelperExtensions.Param("@ADV_CONTACTS", m.ADV_CONTACTS),
                SqlHelperExtensions.Param("@ADV_PROD_CD", m.ADV_PROD_CD), SqlHelperExtensions.Param("@ADV_PROD_PROBLEM_TYPE", m.ADV_PROD_PROBLEM_TYPE),
                SqlHelperExtensions.Param("@ADV_PROD_QTY", m.ADV_PROD_QTY), SqlHelperExtensions.Param("@ADV_PROD_CATEGORY", m.ADV_PROD_CATEGORY),
                SqlHelperExtensions.Param("@ADV_SOURCE", m.ADV_SOURCE), SqlHelperExtensions.Param("@ADV_PRO_SUMMAR", m.ADV_PRO_SUMMAR),
                SqlHelperExtensions.Param("@ADV_PRO_DESC", m.ADV_PRO_DESC), SqlHelperExtensions.Param("@ADV_STATUS", m.ADV_STATUS),
                SqlHelperExtensions.Param("@ADV_LST_MAINT_BY", m.ADV_LST_MAINT_BY), SqlHelperExtensions.Param("@ADV_LST_MAINT_DT", m.ADV_LST_MAINT_DT) };
            if (!all) return p;
            // p holds 22 entries, so q has 25, and the extra parameters go to indexes 22, 23 and
            // 24.
            object[] q = new object[p.Length + 3];
            p.CopyTo(q, 0);
            q[p.Length] = SqlHelperExtensions.Param("@ADV_CURRENT_PROC_BY", m.ADV_CURRENT_PROC_BY);
            q[p.Length + 1] = SqlHelperExtensions.Param("@ADV_CREATE_BY", m.ADV_CREATE_BY);
            q[p.Length + 2] = SqlHelperExtensions.Param("@ADV_CREATE_DT", m.ADV_CREATE_DT);
            return q;
        }

        /// <summary>
        /// 咨询明细报表：各咨询的客户、日期、类型、状态、建立人 (E1)、处理人 (E2，最后一笔处理记录 RV1/B1 的处理人；结案或未处理时为建立人)、
        /// 处理时间、主题、最后一笔回访 (RV2) 的客户满意度
        /// </summary>
        /// <param name="strWhere">以 "AND ..." 起首、对以上别名的条件</param>
        /// <param name="strOrder">排序</param>
        public DataTable GetRequestDetails(string strWhere, string strOrder)
        {
            DataTable dt;
            // B1 finds the highest REV_ID among the REV_TYPE 1 visits of each advisory, and RV1 is
            // that visit. When the advisory has status 2 or no such visit, the processor and time
            // fall back to the creator and ADV_LST_MAINT_DT. RV2 is chosen separately by a
            // correlated subquery that also requires REV_RESULT_TYPE 2, so the satisfaction value
            // can come from an older visit than RV1. ORDER BY is always appended, so strOrder must
            // not be empty.
            database.LoadData(@"SELECT C.ADV_KEY, C.ADV_CUST_NAME, C.ADV_DATE, CT.CDE_CODE_DESCR AS ADV_TYPE_NAME, CS.CDE_CODE_DESCR AS ADV_STATUS_NAME, E1.EMP_NAME AS ACCEPTOR,
 CASE WHEN C.ADV_STATUS = 2 OR B1.REV_ADV_CLP_KEY IS NULL THEN E1.EMP_NAME ELSE E2.EMP_NAME END AS PROCESSED_BY,
 CASE WHEN C.ADV_STATUS = 2 OR B1.REV_ADV_CLP_KEY IS NULL THEN C.ADV_LST_MAINT_DT ELSE RV1.REV_DEALWITH_DT END AS PROCESSED_TIME, C.ADV_PRO_SUMMAR, SA.CDE_CODE_DESCR AS CUST_SATIS
 FROM ADVISORIES C
 LEFT JOIN CODE_DESCR CT ON CT.CDE_INT_TYP_CD = N'CCN_CONS_TYPE_CD' AND CT.CDE_CODE = CAST(C.ADV_TYPE AS nvarchar(50))
 LEFT JOIN CODE_DESCR CS ON CS.CDE_INT_TYP_CD = N'COMP_STATE_CD' AND CS.CDE_CODE = CAST(C.ADV_STATUS AS nvarchar(50))
 LEFT JOIN EMPLOYEE E1 ON E1.EMP_EMP_NO = C.ADV_CREATE_BY
 LEFT JOIN (SELECT REV_ADV_CLP_KEY, MAX(REV_ID) AS REV_ID FROM RETURN_VISIT WHERE REV_TYPE = 1 GROUP BY REV_ADV_CLP_KEY) B1 ON B1.REV_ADV_CLP_KEY = C.ADV_KEY
 LEFT JOIN RETURN_VISIT RV1 ON RV1.REV_ID = B1.REV_ID
 LEFT JOIN EMPLOYEE E2 ON E2.EMP_EMP_NO = RV1.REV_DEALWITH_BY
 LEFT JOIN RETURN_VISIT RV2 ON RV2.REV_ID = (SELECT MAX(R.REV_ID) FROM RETURN_VISIT R WHERE R.REV_TYPE = 1 AND R.REV_RESULT_TYPE = 2 AND R.REV_ADV_CLP_KEY = C.ADV_KEY)
 LEFT JOIN CODE_DESCR SA ON SA.CDE_INT_TYP_CD = N'COMP_CUST_STATIS' AND SA.CDE_CODE = CAST(RV2.REV_CUST_SATIS AS nvarchar(50))
 WHERE 1=1 " + strWhere + " ORDER BY " + strOrder, out dt);
            return dt;
        }
    }
}
