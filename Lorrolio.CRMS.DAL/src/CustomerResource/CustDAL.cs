/*
 * Handles data access for customers (CUST) and the tables around them: responsible-employee links
 * in CUST_EMP_REL, contacts, customer-to-customer relations, and the read-only report and paged
 * lists. Every method goes through one static SqlHelper. Most paged lists hand a finished query
 * string to the Pagination stored procedure and read the total from its output parameter; two
 * methods page with OFFSET/FETCH themselves. Editing is driven by one column list, EditColumns,
 * which builds the INSERT and UPDATE and, through reflection, fills the model. A column added
 * there must therefore exist both in CUST and as a Cust property. Many methods splice caller-built
 * SQL fragments (strWhere, strSort, strTop, joins) into the statement text unchanged.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST (客户)
    /// </summary>
    public class CustDAL
    {
        /// <summary>
        /// Shared by all instances and by the static GroupSendQuery caller path.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 负责人超过跟进周期(SYS_INFO 14，天)没有跟进的客户退回公共客户 (存储过程 UP_CustFollowUpCycle)
        /// </summary>
        public void CheckCustByFollowUpCycle(DateTime currentDate)
        {
            // Only the date is passed. What happens to the customers is decided inside
            // UP_CustFollowUpCycle.
            SqlParameter[] pms = { new SqlParameter("@CurrentDate", SqlDbType.DateTime) };
            pms[0].Value = currentDate;
            database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "UP_CustFollowUpCycle", pms);
        }

        /// <summary>
        /// 按名称取客户编号(非管理者只查自己负责的客户)，没有时返回string.Empty
        /// </summary>
        public string CheckCust(string custName, string empNo, bool isManager)
        {
            // TOP 1 with no ORDER BY, so when several customers share a name, one unspecified key
            // comes back.
            string sql = "SELECT TOP 1 CUST_KEY FROM CUST WHERE CUS_NM_LINE = @CUS_NM_LINE";
            // Managers search every customer; other users only match customers whose CUS_EMP_ID is
            // their own.
            if (!isManager)
            {
                sql += " AND CUS_EMP_ID = @CUS_EMP_ID";
            }
            // @CUS_EMP_ID is always supplied, even when the text does not use it, so one parameter
            // array serves both forms. A null name becomes DBNull, and "= NULL" matches no row, so
            // the method then returns string.Empty.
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
            // Returns the affected-row count, which is 0 for an unknown key. The timestamp comes
            // from the application clock, not the database.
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
            // Every join is a LEFT JOIN, so a customer is still returned when it has no owner or
            // no address ids. The missing names then read as empty strings.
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
            // The address line is set here because the detail string below ends with it. The parts
            // are joined with no separator.
            model.CUS_ADDR_LINE = dr["CUS_ADDR_LINE"].ToString();
            // 国家、省、市的名称是语言KEY
            model.CUS_ADDRESS_DETAILS = MutiLanguageHelper.GetMutillanguage(dr["COUNTRY"].ToString())
                + MutiLanguageHelper.GetMutillanguage(dr["PROVINCE"].ToString())
                + MutiLanguageHelper.GetMutillanguage(dr["CITY"].ToString())
                + model.CUS_ADDR_LINE;
            // 主要联系人：先取标为主要的，没有时取最早的
            DataTable man = null;
            // The CASE ranks flagged main contacts 0 and the rest 1, and ties go to the earliest
            // created. For example, an older unflagged contact A and a newer flagged B gives B.
            // Deleted contacts are never chosen.
            database.LoadData(CommandType.Text, @"SELECT TOP 1 CCM_KEY, CCM_NAME, CCM_TEL, CCM_EMAIL, CCM_MOBILE_PHONE, CCM_ACCEPT_EMAIL, CCM_ACCEPT_SMS FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = @CUST_KEY AND CCM_DEL_FG = 0
 ORDER BY CASE WHEN CCM_CHIEFLY_FG = 1 THEN 0 ELSE 1 END, CCM_CREATE_DT", ref man, SqlHelperExtensions.Param("@CUST_KEY", custKey));
            // FillDetails sets again every property named in EditColumns, including several
            // assigned above. CUS_ADDRESS_DETAILS already holds the string built from the earlier
            // values.
            FillDetails(model, dr);
            // ContactMan is always non-null. When no live contact exists it is an empty object, so
            // callers can read its fields without a null check.
            model.ContactMan = new CustContactMan();
            if (man != null && man.Rows.Count > 0)
            {
                model.ContactMan.CCM_KEY = man.Rows[0]["CCM_KEY"].ToString();
                model.ContactMan.CCM_NAME = man.Rows[0]["CCM_NAME"].ToString();
                model.ContactMan.CCM_EMAIL = man.Rows[0]["CCM_EMAIL"].ToString();
                model.ContactMan.CCM_MOBILE_PHONE = man.Rows[0]["CCM_MOBILE_PHONE"].ToString();
                model.ContactMan.CCM_ACCEPT_EMAIL = man.Rows[0]["CCM_ACCEPT_EMAIL"].ToString();
                model.ContactMan.CCM_ACCEPT_SMS = man.Rows[0]["CCM_ACCEPT_SMS"].ToString();
                model.ContactMan.CCM_TEL = man.Rows[0]["CCM_TEL"].ToString();
            }
            return model;
        }

        /// <summary>
        /// 记下客户最近的活动时间
        /// </summary>
        public void UpdateActiveDT(DateTime activeDT, string custKey)
        {
            // Stores the caller's value as-is; nothing is returned or compared.
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE CUST SET CUS_LST_ACTIVITY_DT = @DT WHERE CUST_KEY = @CUST_KEY",
                SqlHelperExtensions.Param("@DT", activeDT), SqlHelperExtensions.Param("@CUST_KEY", custKey));
        }

        /// <summary>
        /// 客户电话是否已存在；strWhere 为调用方拼好的条件 (如 " AND CUST_KEY<>'...'")
        /// </summary>
        public bool CheckPhoneExists(string phoneNo, string strWhere)
        {
            // strWhere follows the phone test, so it must be empty or begin with " AND"; a
            // condition on CUST_KEY lets an edit skip the customer itself.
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
            // strTop sits between SELECT and *, for example "TOP 10"; an empty string returns all
            // rows. Here strWhere is given without a leading AND, unlike the other methods.
            // strWhere and strSort must not be null, since both are trimmed.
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
            // empNo is embedded as a literal with its quotes doubled, so A'B becomes N'A''B'. REL
            // is 1 when a CUST_EMP_REL row ties the customer to empNo. onlyOwn turns the LEFT JOIN
            // into a filter. joinTable sits before WHERE, so its joins can be referenced by
            // strWhere.
            string query = "SELECT c.*, CASE WHEN cer.CER_EMP_NO IS NULL THEN 0 ELSE 1 END AS REL FROM CUST c LEFT JOIN CUST_EMP_REL cer ON cer.CER_CUST_KEY = c.CUST_KEY AND cer.CER_EMP_NO = N'"
                + empNo.Replace("'", "''") + "' " + joinTable + " WHERE 1 = 1 " + (onlyOwn ? " AND cer.CER_EMP_NO IS NOT NULL " : "") + strWhere;
            // Pagination takes the query text, the page size and the current page, returns the
            // record and page counts as outputs, and takes the order list. The composed query must
            // fit the declared 4000 characters.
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
            // An empty sort means newest created first. strSort itself must not be null.
            param[5].Value = string.IsNullOrEmpty(strSort.Trim()) ? "CUS_CREATE_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // Output values are read after the call; this is the number of matching rows before
            // paging.
            totalCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 删除客户及其联系人、负责关系、其他Email：有订单或合同的客户不删除，返回 2；删除返回 1
        /// </summary>
        public int Delete(string custKey)
        {
            DataTable used = null;
            // The three counts are added, so any single order, contract or sales order blocks
            // deletion. For example, 0 + 1 + 0 = 1 gives 2, and nothing is removed.
            database.LoadData(CommandType.Text,
                "SELECT (SELECT COUNT(1) FROM ORDERMAST WHERE ODMT_CUST_KEY = @CUST_KEY) + (SELECT COUNT(1) FROM SALES_CONTRACT WHERE SC_CUST_KEY = @CUST_KEY) + (SELECT COUNT(1) FROM SALES_ORDER WHERE SO_CUST_KEY = @CUST_KEY)",
                ref used, SqlHelperExtensions.Param("@CUST_KEY", custKey));
            if (Convert.ToInt32(used.Rows[0][0]) > 0)
            {
                return 2;
            }
            // Child rows go first and the CUST row last, all in one batch. The affected count is
            // not checked, so 1 is returned even for a key that did not exist.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = @CUST_KEY; DELETE FROM CUST_EMP_REL WHERE CER_CUST_KEY = @CUST_KEY; DELETE FROM CUST_EMAILS WHERE CE_CUST_KEY = @CUST_KEY; DELETE FROM CUST WHERE CUST_KEY = @CUST_KEY",
                SqlHelperExtensions.Param("@CUST_KEY", custKey));
            return 1;
        }

        /// <summary>
        /// 新增客户报表：客户名称、状态、负责人 (CUST_EMP_REL 的第一位)、创建人、创建日期 (C 客户，EMP2 创建人；strWhere 以 " AND ..." 接在条件后)，
        /// strSort 为空时按创建日期
        /// </summary>
        public DataTable GetNewCustList(string strWhere, string strSort)
        {
            // The owner is the employee with the lowest CER_REL_CD, with name order breaking ties.
            // A customer with no relation row gets NULL. An empty strSort sorts by creation date.
            string sql = @"SELECT C.CUS_NM_LINE, S.CDE_CODE_DESCR AS CUS_STAT_NM, (SELECT TOP 1 E.EMP_NAME FROM CUST_EMP_REL R INNER JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.CER_EMP_NO WHERE R.CER_CUST_KEY = C.CUST_KEY ORDER BY R.CER_REL_CD, E.EMP_NAME) AS ESC_OWNER,
 EMP2.EMP_NAME AS CREATE_BY, C.CUS_CREATE_DT
 FROM CUST C LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'CUS_STAT_CD' AND S.CDE_CODE = CAST(C.CUS_STAT_CD AS nvarchar(10))
 LEFT JOIN EMPLOYEE EMP2 ON EMP2.EMP_EMP_NO = C.CUS_CREATE_BY
 WHERE 1 = 1 " + strWhere + " ORDER BY " + (string.IsNullOrEmpty(strSort) ? "C.CUS_CREATE_DT" : strSort);
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 客户生日报表：联系人 (CC) 的客户名称、客户状态、负责人、联系人、电话、生日；strWhere 以 " AND ..." 接在条件后，strSort 为空时按生日的月日
        /// </summary>
        public DataTable GetBirthdayCustList(string strWhere, string strSort)
        {
            // The inner join keeps only contacts whose customer exists, and contacts without a
            // birthday are excluded. The default order uses style 112 (yyyymmdd); characters 5 to
            // 8 give mmdd, so rows sort by month and day whatever the year.
            string sql = @"SELECT C.CUS_NM_LINE, S.CDE_CODE_DESCR AS CUS_STAT_NM,
 (SELECT TOP 1 E.EMP_NAME FROM CUST_EMP_REL R INNER JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.CER_EMP_NO WHERE R.CER_CUST_KEY = C.CUST_KEY ORDER BY R.CER_REL_CD, E.EMP_NAME) AS ESC_OWNER,
 CC.CCM_NAME, CC.CCM_TEL, CC.CCM_DOB
 FROM CUST_CONTACTMAN CC INNER JOIN CUST C ON C.CUST_KEY = CC.CCM_CUST_KEY
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'CUS_STAT_CD' AND S.CDE_CODE = CAST(C.CUS_STAT_CD AS nvarchar(10))
 WHERE CC.CCM_DOB IS NOT NULL " + strWhere + " ORDER BY " + (string.IsNullOrEmpty(strSort) ? "substring(convert(varchar(8),CC.CCM_DOB,112),5,4)" : strSort);
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 客户趋势：每期 (interval 'Report_DateInterval_CD'：1 月，2 季，3 年) 的新增客户数 S1 (创建日期)、成交客户数 S2 (订单生效日期)、
        /// 关闭客户数 S3 (关闭日期)，期名 YEAR_MONTH；custWhere 为客户 C 的条件，soWhere 为订单 SO (及其客户 C) 的条件
        /// </summary>
        public DataTable GetCustTrend(string custWhere, string soWhere, int interval)
        {
            // Period templates: interval 3 gives "yyyy", 2 gives "yyyy-Qn", and any other value
            // falls back to monthly. Style 120 begins yyyy-mm, and nvarchar(7) cuts it to that.
            string period = interval == 3 ? "CAST(YEAR({0}) AS nvarchar(4))"
                : interval == 2 ? "CAST(YEAR({0}) AS nvarchar(4)) + N'-Q' + CAST(DATEPART(quarter, {0}) AS nvarchar(1))"
                : "CONVERT(nvarchar(7), {0}, 120)";
            // The three parts are tagged TYP 1 to 3, and each count is DISTINCT per period. A
            // customer with two orders in one month therefore adds 1 to that month's S2, but is
            // counted again in another month. custWhere filters both CUST parts, and soWhere may
            // reference SO and C. Periods with no event at all have no row.
            string sql = "SELECT T.PERIOD AS YEAR_MONTH, COUNT(DISTINCT CASE WHEN T.TYP = 1 THEN T.K END) AS S1,"
                + " COUNT(DISTINCT CASE WHEN T.TYP = 2 THEN T.K END) AS S2, COUNT(DISTINCT CASE WHEN T.TYP = 3 THEN T.K END) AS S3 FROM ("
                + " SELECT " + string.Format(period, "C.CUS_CREATE_DT") + " AS PERIOD, 1 AS TYP, C.CUST_KEY AS K FROM CUST C WHERE C.CUS_CREATE_DT IS NOT NULL " + custWhere
                + " UNION ALL SELECT " + string.Format(period, "SO.SO_EFFECTDT") + ", 2, SO.SO_CUST_KEY FROM SALES_ORDER SO INNER JOIN CUST C ON C.CUST_KEY = SO.SO_CUST_KEY WHERE SO.SO_EFFECTDT IS NOT NULL " + soWhere
                + " UNION ALL SELECT " + string.Format(period, "C.CUS_CLOSE_DT") + ", 3, C.CUST_KEY FROM CUST C WHERE C.CUS_CLOSE_DT IS NOT NULL " + custWhere
                + ") T GROUP BY T.PERIOD ORDER BY T.PERIOD";
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 客户价值分布：各客户价值 ('CUS_VALUE_CD'，未定的为一组) 的名称 CUS_VALUE_NM 与客户数 Total；strWhere 以 " AND ..." 接在客户的条件后
        /// </summary>
        public DataTable GetReportData(string strWhere)
        {
            // The LEFT JOIN puts customers with no value code, or a code with no description, into
            // a group whose name is NULL. Grouping by the code as well keeps codes apart even if
            // they share a description. Ordering by code lists the NULL-code group first.
            string sql = @"SELECT V.CDE_CODE_DESCR AS CUS_VALUE_NM, COUNT(1) AS Total FROM CUST
 LEFT JOIN CODE_DESCR V ON V.CDE_INT_TYP_CD = N'CUS_VALUE_CD' AND V.CDE_CODE = CAST(CUS_VALUE_CD AS nvarchar(10))
 WHERE 1 = 1 " + strWhere + " GROUP BY V.CDE_CODE_DESCR, CUS_VALUE_CD ORDER BY CUS_VALUE_CD";
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 群发对象 (sendObject 1 客户，带其主联系人；2 联系人) 的查询：各行有 CUST_KEY、CCM_CUST_KEY、CUS_NM_LINE、CCM_KEY、CCM_NAME、
        /// CCM_EMAIL、CCM_MOBILE_PHONE、CCM_ACCEPT_EMAIL、CCM_ACCEPT_SMS (是否接收，逗号分隔，首项为群发)、CUS_LST_ACTIVITY_DT、CCM_LST_MAINT_DT，
        /// 加上 condition.Where 与负责范围 (RelType 3 只列本人负责的客户；RelDeptType 1 下属 (本部门其他员工) 负责的，2 本部门员工负责的)
        /// </summary>
        public static string GroupSendQuery(SelectCondition condition, int sendObject)
        {
            // Both shapes expose the same column names, so the outer query, the filters and the
            // paging treat them alike. Shape 2 yields one row per live contact, with the mobile
            // falling back to CCM_MOB and NULLs turned into ''. Any other sendObject yields one
            // row per customer, with the customer's own email and phone. An indicator of 0 gives
            // '0', and anything else, NULL included, gives '1'. The main contact is the
            // lowest-keyed live flagged one, and customers with none get empty strings.
            string query = sendObject == 2
                ? @"SELECT c.CUST_KEY, m.CCM_CUST_KEY, c.CUS_NM_LINE, m.CCM_KEY, m.CCM_NAME, ISNULL(m.CCM_EMAIL, '') AS CCM_EMAIL,
 ISNULL(ISNULL(m.CCM_MOBILE_PHONE, m.CCM_MOB), '') AS CCM_MOBILE_PHONE, ISNULL(m.CCM_ACCEPT_EMAIL, '') AS CCM_ACCEPT_EMAIL, ISNULL(m.CCM_ACCEPT_SMS, '') AS CCM_ACCEPT_SMS,
 c.CUS_LST_ACTIVITY_DT, m.CCM_LST_MAINT_DT FROM CUST_CONTACTMAN m INNER JOIN CUST c ON c.CUST_KEY = m.CCM_CUST_KEY WHERE m.CCM_DEL_FG = 0"
                : @"SELECT c.CUST_KEY, c.CUST_KEY AS CCM_CUST_KEY, c.CUS_NM_LINE, ISNULL(m.CCM_KEY, '') AS CCM_KEY, ISNULL(m.CCM_NAME, '') AS CCM_NAME, ISNULL(c.CUS_EMAIL, '') AS CCM_EMAIL,
 ISNULL(c.CUS_PHONE_NO, '') AS CCM_MOBILE_PHONE, CASE WHEN c.CUS_MAIL_SOL_IND = 0 THEN '0' ELSE '1' END AS CCM_ACCEPT_EMAIL, CASE WHEN c.CUS_PHONE_SOL_IND = 0 THEN '0' ELSE '1' END AS CCM_ACCEPT_SMS,
 c.CUS_LST_ACTIVITY_DT, m.CCM_LST_MAINT_DT FROM CUST c LEFT JOIN CUST_CONTACTMAN m ON m.CCM_KEY = (SELECT MIN(x.CCM_KEY) FROM CUST_CONTACTMAN x WHERE x.CCM_CUST_KEY = c.CUST_KEY AND x.CCM_CHIEFLY_FG = 1 AND x.CCM_DEL_FG = 0)";
            // Quotes are doubled because the employee number is written into literals below.
            string empNo = (condition.Emp_No ?? string.Empty).Replace("'", "''");
            // A non-empty condition.Where must bring its own WHERE. Otherwise "WHERE 1=1" gives
            // the appended AND clauses something to follow.
            string where = string.IsNullOrEmpty(condition.Where) ? " WHERE 1=1 " : condition.Where;
            // The filters refer to T, the alias given to the wrapped query in the return
            // statement.
            if (condition.RelType == 3)
            {
                where += " AND EXISTS (SELECT 1 FROM CUST_EMP_REL r WHERE r.CER_CUST_KEY = T.CUST_KEY AND r.CER_EMP_NO = N'" + empNo + "')";
            }
            // me is the viewing employee, and e is any employee in the same department who has a
            // relation to the customer. Type 1 drops the viewer's own relations. These clauses are
            // ANDed with the RelType 3 clause when both are set.
            if (condition.RelDeptType == 1 || condition.RelDeptType == 2)
            {
                where += " AND EXISTS (SELECT 1 FROM CUST_EMP_REL r INNER JOIN EMPLOYEE e ON e.EMP_EMP_NO = r.CER_EMP_NO INNER JOIN EMPLOYEE me ON me.EMP_DEPT_NO = e.EMP_DEPT_NO WHERE r.CER_CUST_KEY = T.CUST_KEY AND me.EMP_EMP_NO = N'" + empNo + "'"
                    + (condition.RelDeptType == 1 ? " AND e.EMP_EMP_NO <> me.EMP_EMP_NO" : "") + ")";
            }
            // CurrentJoinStr sits between the alias and the WHERE, so its joins can use T's
            // columns.
            return "SELECT * FROM (" + query + ") T " + condition.CurrentJoinStr + " " + where;
        }

        /// <summary>
        /// 群发对象的一页，总行数记入 condition.RecordsCount
        /// </summary>
        public DataTable GetListSelect_ContactMan(SelectCondition condition, int sendObject)
        {
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            // The same Pagination call as the other lists, but it returns its count through the
            // condition object instead of an out parameter.
            param[0].Value = GroupSendQuery(condition, sendObject);
            param[1].Value = condition.PageSize;
            param[2].Value = condition.PageCurrent;
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            // An empty order means highest CUST_KEY first.
            param[5].Value = string.IsNullOrEmpty(condition.FdOrder) ? "CUST_KEY DESC" : condition.FdOrder;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            condition.RecordsCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 客户的咨询 (ADVISORIES，REQ_TYPE 1) 与投诉 (COMPLAINT，REQ_TYPE 2) 第 pageIndex 页：编号、主题、日期、状态及其名称、建立人及其姓名
        /// </summary>
        public DataTable Get_ADV_AND_CLP_MORE(int pageSize, int pageIndex, out int recordCount, string custKey)
        {
            // The count query and the page query share this one union, so the total always
            // describes the same rows. For advisories the owner is the creator; for complaints it
            // is CLP_EMP_NO.
            const string union = @" FROM (SELECT ADV_KEY AS REQ_KEY, ADV_PRO_SUMMAR AS REQ_SUBJECT, ADV_DATE AS REQ_DATE, 1 AS REQ_TYPE, ADV_STATUS AS REQ_STATUS, ADV_CREATE_BY AS REQ_OWNER
 FROM ADVISORIES WHERE ADV_CUST_KEY = @CUST_KEY
 UNION ALL SELECT CLP_KEY, CLP_SUBJECT, CLP_DATE, 2, CLP_STATUS, CLP_EMP_NO FROM COMPLAINT WHERE CLP_CUST_KEY = @CUST_KEY) R";
            DataTable dt;
            // The total is loaded first and the page second, in two round trips.
            database.LoadData(CommandType.Text, "SELECT COUNT(*)" + union, out dt, SqlHelperExtensions.Param("@CUST_KEY", custKey));
            recordCount = Method.FixToInt(dt.Rows[0][0]);
            // The offset is (pageIndex - 1) * pageSize, so page 3 of size 10 skips 20 rows.
            // pageIndex must be at least 1, because OFFSET cannot be negative. REQ_KEY breaks date
            // ties so pages do not overlap. Both request types read their status names from
            // COMP_STATE_CD.
            database.LoadData(CommandType.Text, @"SELECT R.*, S.CDE_CODE_DESCR AS REQ_STATUS_NAME, E.EMP_NAME AS REQ_OWNER_NAME" + union + @"
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'COMP_STATE_CD' AND S.CDE_CODE = CAST(R.REQ_STATUS AS nvarchar(10))
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.REQ_OWNER
 ORDER BY R.REQ_DATE DESC, R.REQ_KEY OFFSET @FROM ROWS FETCH NEXT @SIZE ROWS ONLY", out dt, SqlHelperExtensions.Param("@CUST_KEY", custKey),
                SqlHelperExtensions.Param("@FROM", (pageIndex - 1) * pageSize), SqlHelperExtensions.Param("@SIZE", pageSize));
            return dt;
        }

        /// <summary>
        /// 客户资料中新增、修改画面所填的栏位 (NewCust, Update 写入，SearchCustByKey 读出)
        /// </summary>
        private static readonly string[] EditColumns = {
            "CUS_TYP_CD", "CUS_NM_LINE", "CUS_ADDR_COUNTRY_ID", "CUS_ADDR_STATE_ID", "CUS_ADDR_CITY_ID", "CUS_ADDR_LINE", "CUS_ADDR_ZIP_CD",
            "CUS_PHONE_CNTRY", "CUS_PHONE_AREA_CD", "CUS_PHONE_NO", "CUS_PHONE_EXT", "CUS_FAX_NO", "CUS_EMAIL", "CUS_IMPORTANCE_CD",
            "CUS_CONTACT_CYC_DAYS", "CUS_HOME_URL", "CUS_REMARK", "CUS_NAME_KEY", "CUS_ORIGIN_CD", "CUS_ORIGIN_INFO", "CUS_SEX_CD",
            "CUS_BIRTHDAY", "CUS_NATION_CD", "CUS_EDUCATION_CD", "CUS_LAN_CD", "CUS_DEPT", "CUS_POST", "CUS_MARRITAL_STAT_CD",
            "CUS_CHILDREN_QTY", "CUS_REVENUE", "CUS_HOUSE", "CUS_HOBBY", "CUS_INDUSTRY_CD", "CUS_INDUSTRY_STATUS_CD", "CUS_FIRM_SCALE",
            "CUS_EMP_QTY", "CUS_NET_INCOME", "CUS_TOTAL_OUTPUT", "CUS_PROPERTY", "CUS_OPEN_BANK", "CUS_BANK_ACCOUNT", "CUS_ANNIVERSARY",
            "CUS_RES_FLD_1", "CUS_RES_FLD_2", "CUS_RES_FLD_3", "CUS_RES_FLD_4", "CUS_RES_FLD_5", "CUS_RES_FLD_6", "CUS_RES_FLD_7",
            "CUS_RES_FLD_8", "CUS_RES_FLD_9", "CUS_RES_FLD_10", "CUS_RES_FLD_11", "CUS_RES_FLD_12", "CUS_RES_FLD_13", "CUS_RES_FLD_14",
            "CUS_RES_FLD_15", "CUS_RESDATE_FLD_1", "CUS_RESDATE_FLD_2", "CUS_RESDATE_FLD_3", "CUS_RESDATE_FLD_4", "CUS_RESDATE_FLD_5",
            "CUS_RESDROPDOWN_FLD_1", "CUS_RESDROPDOWN_FLD_2", "CUS_RESDROPDOWN_FLD_3", "CUS_RESDROPDOWN_FLD_4", "CUS_RESDROPDOWN_FLD_5",
            "CUS_RESDROPDOWN_FLD_6", "CUS_RESDROPDOWN_FLD_7", "CUS_RESDROPDOWN_FLD_8", "CUS_RESDROPDOWN_FLD_9", "CUS_RESDROPDOWN_FLD_10" };

        /// <summary>
        /// Each parameter is "@" plus the column name, with its value read from the Cust property
        /// of the same name. Every entry in EditColumns therefore needs a public property, or
        /// GetProperty returns null and the call fails.
        /// </summary>
        private static SqlParameter[] EditParams(Cust model)
        {
            SqlParameter[] pms = new SqlParameter[EditColumns.Length];
            for (int i = 0; i < EditColumns.Length; i++)
            {
                pms[i] = SqlHelperExtensions.Param("@" + EditColumns[i], typeof(Cust).GetProperty(EditColumns[i]).GetValue(model, null));
            }
            return pms;
        }

        /// <summary>
        /// SearchCustByKey 读出的其余栏位 (dr 为 CUST 的整行)；来源名称为来源营销活动或来源客户的名称
        /// </summary>
        private void FillDetails(Cust model, DataRow dr)
        {
            // A NULL column gives strings an empty value and leaves other property types
            // untouched. Otherwise the value is converted to the property's type, unwrapped from
            // Nullable first; for example, an int? property receives Convert.ChangeType(value,
            // int). dr must contain every EditColumns column, which C.* in SearchCustByKey
            // provides.
            foreach (string col in EditColumns)
            {
                System.Reflection.PropertyInfo pi = typeof(Cust).GetProperty(col);
                if (dr[col] == DBNull.Value)
                {
                    if (pi.PropertyType == typeof(string))
                    {
                        pi.SetValue(model, "", null);
                    }
                    continue;
                }
                Type t = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                pi.SetValue(model, Convert.ChangeType(dr[col], t), null);
            }
            // These columns are outside EditColumns and are mapped one by one. The boolean flags
            // read false when NULL.
            model.CUS_STAT_CD = Method.FixToInt(dr["CUS_STAT_CD"]);
            model.CUS_CLOSE_FG = dr["CUS_CLOSE_FG"] != DBNull.Value && Convert.ToBoolean(dr["CUS_CLOSE_FG"]);
            model.CUS_CLOSE_BY = dr["CUS_CLOSE_BY"].ToString();
            model.CUS_EMAIL_ACCEPT = dr["CUS_EMAIL_ACCEPT"] != DBNull.Value && Convert.ToBoolean(dr["CUS_EMAIL_ACCEPT"]);
            model.CUS_CREATE_BY = dr["CUS_CREATE_BY"].ToString();
            model.CUS_LST_MAINT_BY = dr["CUS_LST_MAINT_BY"].ToString();
            // Dates are assigned only when present. Update writes NULL for a close or activity
            // date still equal to DateTime.MinValue, so an unset date round-trips as NULL.
            if (dr["CUS_CLOSE_DT"] != DBNull.Value) model.CUS_CLOSE_DT = Convert.ToDateTime(dr["CUS_CLOSE_DT"]);
            if (dr["CUS_SINCE_DT"] != DBNull.Value) model.CUS_SINCE_DT = Convert.ToDateTime(dr["CUS_SINCE_DT"]);
            if (dr["CUS_LST_TRANS_DT"] != DBNull.Value) model.CUS_LST_TRANS_DT = Convert.ToDateTime(dr["CUS_LST_TRANS_DT"]);
            if (dr["CUS_LST_ACTIVITY_DT"] != DBNull.Value) model.CUS_LST_ACTIVITY_DT = Convert.ToDateTime(dr["CUS_LST_ACTIVITY_DT"]);
            model.CUS_ORIGIN_NAME = "";
            if (!string.IsNullOrEmpty(model.CUS_ORIGIN_INFO))
            {
                DataTable origin;
                // A query with no FROM always returns one row. COALESCE tries the marketing name
                // first and then a customer name, and if both are missing the value is NULL, which
                // ToString turns into "".
                database.LoadData(CommandType.Text, "SELECT COALESCE((SELECT MKT_NAME FROM MARKETING WHERE MKT_KEY = @KEY), (SELECT CUS_NM_LINE FROM CUST WHERE CUST_KEY = @KEY))",
                    out origin, SqlHelperExtensions.Param("@KEY", model.CUS_ORIGIN_INFO));
                if (origin != null && origin.Rows.Count > 0)
                {
                    model.CUS_ORIGIN_NAME = origin.Rows[0][0].ToString();
                }
            }
        }

        /// <summary>
        /// 新增客户及其主要联系人；建立人即负责人 (CUS_EMP_ID，CUST_EMP_REL 关系 1)，状态有效 (1)
        /// </summary>
        public bool NewCust(Cust model)
        {
            // ContactMan must be set, because its fields are read below. Both CUST_KEY and CCM_KEY
            // come from the caller and are not generated here.
            CustContactMan man = model.ContactMan;
            // One batch makes three inserts. The customer is stored with status 1 and the creator
            // as CUS_EMP_ID. The creator also gets a relation row with code 1. The main contact
            // (flag 1, not deleted) copies the customer's phone, area code, extension and email.
            // All timestamps share @NOW.
            string sql = "INSERT INTO CUST (CUST_KEY, " + string.Join(", ", EditColumns) + @", CUS_STAT_CD, CUS_EMP_ID, CUS_ASSIGN_DT, CUS_CREATE_BY, CUS_CREATE_DT, CUS_LST_MAINT_BY, CUS_LST_MAINT_DT)
 VALUES (@CUST_KEY, @" + string.Join(", @", EditColumns) + @", 1, @CUS_CREATE_BY, @NOW, @CUS_CREATE_BY, @NOW, @CUS_CREATE_BY, @NOW);
 INSERT INTO CUST_EMP_REL (CER_CUST_KEY, CER_EMP_NO, CER_REL_CD, CER_LST_MAINT_BY, CER_LST_MAINT_DT) VALUES (@CUST_KEY, @CUS_CREATE_BY, 1, @CUS_CREATE_BY, @NOW);
 INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_CUST_KEY, CCM_NAME, CCM_TEL, CCM_PHONE_AREA, CCM_PHONE_EXT, CCM_MOBILE_PHONE, CCM_EMAIL, CCM_ACCEPT_SMS, CCM_ACCEPT_EMAIL, CCM_CHIEFLY_FG, CCM_DEL_FG, CCM_CREATE_BY, CCM_CREATE_DT, CCM_LST_MAINT_BY, CCM_LST_MAINT_DT)
 VALUES (@CCM_KEY, @CUST_KEY, @CCM_NAME, @CUS_PHONE_NO, @CUS_PHONE_AREA_CD, @CUS_PHONE_EXT, @CCM_MOBILE_PHONE, @CUS_EMAIL, @CCM_ACCEPT_SMS, @CCM_ACCEPT_EMAIL, 1, 0, @CUS_CREATE_BY, @NOW, @CUS_CREATE_BY, @NOW)";
            System.Collections.Generic.List<SqlParameter> pms = new System.Collections.Generic.List<SqlParameter>(EditParams(model));
            pms.Add(SqlHelperExtensions.Param("@CUST_KEY", model.CUST_KEY));
            pms.Add(SqlHelperExtensions.Param("@CUS_CREATE_BY", model.CUS_CREATE_BY));
            pms.Add(SqlHelperExtensions.Param("@NOW", DateTime.Now));
            pms.Add(SqlHelperExtensions.Param("@CCM_KEY", man.CCM_KEY));
            pms.Add(SqlHelperExtensions.Param("@CCM_NAME", man.CCM_NAME));
            pms.Add(SqlHelperExtensions.Param("@CCM_MOBILE_PHONE", man.CCM_MOBILE_PHONE));
            pms.Add(SqlHelperExtensions.Param("@CCM_ACCEPT_SMS", man.CCM_ACCEPT_SMS));
            pms.Add(SqlHelperExtensions.Param("@CCM_ACCEPT_EMAIL", man.CCM_ACCEPT_EMAIL));
            // The result is true when the batch affected any row.
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms.ToArray()) > 0;
        }

        /// <summary>
        /// 修改客户资料 (状态、关闭、接受邮件、修改人与最近活动时间一并写入)
        /// </summary>
        public bool Update(Cust model)
        {
            string sql = "UPDATE CUST SET ";
            foreach (string col in EditColumns)
            {
                sql += col + " = @" + col + ", ";
            }
            // CUS_EMP_ID, CUS_ASSIGN_DT and the create columns are not written, so an update keeps
            // the owner and the creator. CUS_LST_ACTIVITY_DT is overwritten, so the model must
            // carry the value that was read.
            sql += @"CUS_STAT_CD = @CUS_STAT_CD, CUS_CLOSE_FG = @CUS_CLOSE_FG, CUS_CLOSE_BY = @CUS_CLOSE_BY, CUS_CLOSE_DT = @CUS_CLOSE_DT, CUS_EMAIL_ACCEPT = @CUS_EMAIL_ACCEPT,
 CUS_LST_MAINT_BY = @CUS_LST_MAINT_BY, CUS_LST_MAINT_DT = @NOW, CUS_LST_ACTIVITY_DT = @CUS_LST_ACTIVITY_DT WHERE CUST_KEY = @CUST_KEY";
            System.Collections.Generic.List<SqlParameter> pms = new System.Collections.Generic.List<SqlParameter>(EditParams(model));
            pms.Add(SqlHelperExtensions.Param("@CUS_STAT_CD", model.CUS_STAT_CD));
            pms.Add(SqlHelperExtensions.Param("@CUS_CLOSE_FG", model.CUS_CLOSE_FG));
            pms.Add(SqlHelperExtensions.Param("@CUS_CLOSE_BY", model.CUS_CLOSE_BY));
            // DateTime.MinValue stands for "no date" and is sent as null; any other value is
            // written as it is.
            pms.Add(SqlHelperExtensions.Param("@CUS_CLOSE_DT", model.CUS_CLOSE_DT == DateTime.MinValue ? (object)null : model.CUS_CLOSE_DT));
            pms.Add(SqlHelperExtensions.Param("@CUS_EMAIL_ACCEPT", model.CUS_EMAIL_ACCEPT));
            pms.Add(SqlHelperExtensions.Param("@CUS_LST_MAINT_BY", model.CUS_LST_MAINT_BY));
            pms.Add(SqlHelperExtensions.Param("@NOW", DateTime.Now));
            pms.Add(SqlHelperExtensions.Param("@CUS_LST_ACTIVITY_DT", model.CUS_LST_ACTIVITY_DT == DateTime.MinValue ? (object)null : model.CUS_LST_ACTIVITY_DT));
            pms.Add(SqlHelperExtensions.Param("@CUST_KEY", model.CUST_KEY));
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms.ToArray()) > 0;
        }

        /// <summary>
        /// 员工与客户的关系 (函数 GetCustEmpRel)
        /// </summary>
        public int GetCustEmpRel(string custKey, string empNo)
        {
            DataTable dt;
            // The scalar function call always yields one row; the meaning of the number it returns
            // is defined by GetCustEmpRel.
            database.LoadData(CommandType.Text, "SELECT dbo.GetCustEmpRel(@CUST_KEY, @EMP_NO)", out dt,
                SqlHelperExtensions.Param("@CUST_KEY", custKey), SqlHelperExtensions.Param("@EMP_NO", empNo));
            return Method.FixToInt(dt.Rows[0][0]);
        }

        /// <summary>
        /// 客户的相关客户 (两个方向的关系都列出对方)：关系编号、对方客户及其主要联系人、电话、国家省市、关系类型名称、
        /// REL 为 empNo 与对方客户的关系 (函数 GetCustEmpRel)；strTop 如 "TOP 3"，strWhere 以 " AND ..." 接在条件后
        /// </summary>
        public DataTable GetRelationList(string custKey, string strTop, string strWhere, string empNo)
        {
            // A relation is stored once per pair, but it is listed from either side: the CASE
            // joins the customer on the other end. A row (A, B) shows B when viewing A, and A when
            // viewing B. strTop sits before the first column, and REL is computed per row by the
            // function.
            string sql = "SELECT " + strTop + @" R.CCR_KEY, R.CCR_REL_TYP_CD, T.CDE_CODE_DESCR AS CCR_REL_TYP_NAME, C.CUST_KEY, C.CUS_NM_LINE, C.CUS_PHONE_NO,
 (SELECT TOP 1 M.CCM_NAME FROM CUST_CONTACTMAN M WHERE M.CCM_CUST_KEY = C.CUST_KEY AND M.CCM_DEL_FG = 0 ORDER BY CASE WHEN M.CCM_CHIEFLY_FG = 1 THEN 0 ELSE 1 END) AS CCM_NAME,
 DC.COUNTRY, DP.PROVINCE, DT.CITY, dbo.GetCustEmpRel(C.CUST_KEY, @EMP_NO) AS REL
 FROM CUST_CUST_REL R INNER JOIN CUST C ON C.CUST_KEY = CASE WHEN R.CCR_CUST_KEY = @CUST_KEY THEN R.CCR_REL_CUST_KEY ELSE R.CCR_CUST_KEY END
 LEFT JOIN CODE_DESCR T ON T.CDE_INT_TYP_CD = N'RELATIONSHIP_CD' AND T.CDE_CODE = CAST(R.CCR_REL_TYP_CD AS nvarchar(10))
 LEFT JOIN DICT_COUNTRIES DC ON DC.COUNTRY_ID = C.CUS_ADDR_COUNTRY_ID
 LEFT JOIN DICT_PROVINCES DP ON DP.PROVINCE_ID = C.CUS_ADDR_STATE_ID
 LEFT JOIN DICT_CITIES DT ON DT.CITY_ID = C.CUS_ADDR_CITY_ID
 WHERE (R.CCR_CUST_KEY = @CUST_KEY OR R.CCR_REL_CUST_KEY = @CUST_KEY) " + strWhere + " ORDER BY R.CCR_KEY DESC";
            DataTable dt;
            database.LoadData(CommandType.Text, sql, out dt, SqlHelperExtensions.Param("@CUST_KEY", custKey), SqlHelperExtensions.Param("@EMP_NO", empNo));
            return dt;
        }

        /// <summary>
        /// 加一个客户关系，keyOut 为其编号
        /// </summary>
        public bool AddRelation(string custKey, string relCustKey, int relType, ref int keyOut)
        {
            DataTable dt;
            // The relation's effective date and maintenance date are the same @NOW.
            database.LoadData(CommandType.Text, @"INSERT INTO CUST_CUST_REL (CCR_CUST_KEY, CCR_REL_CUST_KEY, CCR_REL_TYP_CD, CCR_EFFECTIVE_DT, CCR_LST_MAINT_DT)
 VALUES (@CUST_KEY, @REL_CUST_KEY, @TYP, @NOW, @NOW); SELECT SCOPE_IDENTITY()", out dt,
                SqlHelperExtensions.Param("@CUST_KEY", custKey), SqlHelperExtensions.Param("@REL_CUST_KEY", relCustKey),
                SqlHelperExtensions.Param("@TYP", relType), SqlHelperExtensions.Param("@NOW", DateTime.Now));
            // keyOut is overwritten on every call and is 0 when no identity came back, which also
            // makes the result false.
            keyOut = dt != null && dt.Rows.Count > 0 ? Method.FixToInt(dt.Rows[0][0]) : 0;
            return keyOut > 0;
        }

        /// <summary>
        /// True when a relation with this key exists.
        /// </summary>
        public bool ExistsRel(int key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT COUNT(*) FROM CUST_CUST_REL WHERE CCR_KEY = @CCR_KEY", out dt, SqlHelperExtensions.Param("@CCR_KEY", key));
            return Method.FixToInt(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// True only when a row was removed.
        /// </summary>
        public bool DeleteRelation(int key)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_CUST_REL WHERE CCR_KEY = @CCR_KEY", SqlHelperExtensions.Param("@CCR_KEY", key)) > 0;
        }

        /// <summary>
        /// 客户列表的导出：fdOrder 为选中的客户列表栏位 (SETWINDOW 10010 的 SW_ID，逗号分隔，依此次序)，strWhere 为调用方拼好的条件 (" AND ...")；
        /// onlyOwn 时只列 empNo 负责的客户；不可导出电话 (ifExportTel) 时不含电话栏位，fdValue 返回导出的电话栏位 (按文字导出)；列的 Caption 为显示名
        /// </summary>
        public DataTable GetExportList(string fdOrder, string strSort, string empNo, string strWhere, bool onlyOwn, bool ifExportTel, ref string fdValue)
        {
            DataTable setting = null;
            // Only the settings of program 10010 are loaded. They pass through
            // SetWindowDA.ReadNames before SW_NAME is read.
            database.LoadData("SELECT SW_PROG, SW_ID, SW_NAME, SW_FIELD_SHOW FROM SETWINDOW WHERE SW_PROG = N'10010'", ref setting);
            Lorrolio.CRMS.DAL.SystemSetting.SetWindowDA.ReadNames(setting);
            System.Collections.Generic.List<string[]> fields = new System.Collections.Generic.List<string[]>();
            fdValue = "";
            // The ids are processed in the caller's order, which becomes the column order. Ids
            // with no settings row, or with an empty field name, are skipped.
            foreach (string id in (fdOrder ?? "").Split(','))
            {
                DataRow[] rows = setting.Select("SW_ID = " + Method.FixToInt(id));
                if (rows.Length == 0 || rows[0]["SW_FIELD_SHOW"].ToString() == "")
                {
                    continue;
                }
                string field = rows[0]["SW_FIELD_SHOW"].ToString();
                // Phone fields are recognised by a case-insensitive "PHONE" or "TEL" in the name,
                // for example CUS_PHONE_NO. Such fields are dropped when ifExportTel is false.
                // When they are exported, their names are collected comma-separated in fdValue.
                bool isTel = field.ToUpper().Contains("PHONE") || field.ToUpper().Contains("TEL");
                if (ifExportTel || !isTel)
                {
                    fields.Add(new string[] { field, rows[0]["SW_NAME"].ToString() });
                    if (isTel)
                    {
                        fdValue += (fdValue == "" ? "" : ",") + field;
                    }
                }
            }
            StringBuilder cols = new StringBuilder();
            foreach (string[] field in fields)
            {
                cols.Append(cols.Length == 0 ? "" : ", ").Append(field[0]);
            }
            // If no field survives, only CUS_NM_LINE is selected. The onlyOwn filter embeds empNo
            // with its quotes doubled. An empty sort means newest created first.
            string sql = "SELECT " + (cols.Length == 0 ? "CUS_NM_LINE" : cols.ToString()) + " FROM CUST WHERE 1 = 1 " + strWhere
                + (onlyOwn ? " AND EXISTS (SELECT 1 FROM CUST_EMP_REL cer WHERE cer.CER_CUST_KEY = CUST.CUST_KEY AND cer.CER_EMP_NO = N'" + (empNo ?? "").Replace("'", "''") + "')" : "")
                + " ORDER BY " + (string.IsNullOrEmpty((strSort ?? "").Trim()) ? "CUS_CREATE_DT DESC" : strSort);
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            // Each exported column gets its SW_NAME as the Caption, which the export uses as the
            // header.
            if (dt != null)
            {
                foreach (string[] field in fields)
                {
                    if (dt.Columns.Contains(field[0]))
                    {
                        dt.Columns[field[0]].Caption = field[1];
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 客户的咨询 (REQ_TYPE 1) 与投诉 (REQ_TYPE 2)，新的在前 (按日期、编号倒序)；strTop 如 "TOP 3"，为空时全部
        /// </summary>
        public DataTable GetRequestAndComplaint(string custKey, string strTop)
        {
            DataTable dt;
            // The same union as Get_ADV_AND_CLP_MORE without owner columns, newest first with ties
            // broken by the larger key; strTop may be empty to return everything.
            database.LoadData(CommandType.Text, "SELECT " + strTop + @" R.*, S.CDE_CODE_DESCR AS REQ_STATUS_NAME FROM (SELECT ADV_KEY AS REQ_KEY, ADV_PRO_SUMMAR AS REQ_SUBJECT, ADV_DATE AS REQ_DATE, 1 AS REQ_TYPE, ADV_STATUS AS REQ_STATUS
 FROM ADVISORIES WHERE ADV_CUST_KEY = @CUST_KEY
 UNION ALL SELECT CLP_KEY, CLP_SUBJECT, CLP_DATE, 2, CLP_STATUS FROM COMPLAINT WHERE CLP_CUST_KEY = @CUST_KEY) R
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'COMP_STATE_CD' AND S.CDE_CODE = CAST(R.REQ_STATUS AS nvarchar(10))
 ORDER BY R.REQ_DATE DESC, R.REQ_KEY DESC", out dt, SqlHelperExtensions.Param("@CUST_KEY", custKey));
            return dt;
        }
        /// <summary>
        /// 电话 (客户电话、客户的其他电话、联系人的电话与手机) 为 phoneNo 的客户：类型、状态、负责人、主要联系人；
        /// REL 为 empNo 是否为其负责人 (1/0)
        /// </summary>
        public DataSet SearchCustsByPhone(string phoneNo, string empNo)
        {
            DataSet ds = new DataSet();
            // A customer matches if the phone equals its own number, one of its CUST_PHONES rows,
            // or a live contact's tel or mobile. REL counts empNo's CUST_EMP_REL rows for the
            // customer, so 0 means no relation. The rows load into a table named "CUST" in the
            // DataSet.
            database.LoadData(CommandType.Text, @"SELECT C.CUST_KEY, C.CUS_NM_LINE, T.CDE_CODE_DESCR AS CUS_TYP_NM, C.CUS_VALUE_CD, S.CDE_CODE_DESCR AS CUS_STAT_NM,
 (SELECT TOP 1 E.EMP_NAME FROM CUST_EMP_REL R INNER JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.CER_EMP_NO WHERE R.CER_CUST_KEY = C.CUST_KEY ORDER BY R.CER_REL_CD, E.EMP_NAME) AS ESC_OWNER,
 (SELECT TOP 1 M.CCM_NAME FROM CUST_CONTACTMAN M WHERE M.CCM_CUST_KEY = C.CUST_KEY AND M.CCM_DEL_FG = 0 ORDER BY CASE WHEN M.CCM_CHIEFLY_FG = 1 THEN 0 ELSE 1 END, M.CCM_CREATE_DT) AS CCM_NAME,
 C.CUS_PHONE_NO, (SELECT COUNT(1) FROM CUST_EMP_REL R2 WHERE R2.CER_CUST_KEY = C.CUST_KEY AND R2.CER_EMP_NO = @EMP) AS REL
 FROM CUST C LEFT JOIN CODE_DESCR T ON T.CDE_INT_TYP_CD = N'CUS_TYP_CD' AND T.CDE_CODE = CAST(C.CUS_TYP_CD AS nvarchar(10))
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'CUS_STAT_CD' AND S.CDE_CODE = CAST(C.CUS_STAT_CD AS nvarchar(10))
 WHERE C.CUS_PHONE_NO = @PHONE OR EXISTS (SELECT 1 FROM CUST_PHONES P WHERE P.CPH_CUST_KEY = C.CUST_KEY AND P.CPH_PHONE_NO = @PHONE)
 OR EXISTS (SELECT 1 FROM CUST_CONTACTMAN M2 WHERE M2.CCM_CUST_KEY = C.CUST_KEY AND M2.CCM_DEL_FG = 0 AND (M2.CCM_TEL = @PHONE OR M2.CCM_MOBILE_PHONE = @PHONE))
 ORDER BY C.CUS_NM_LINE", ds, "CUST", SqlHelperExtensions.Param("@PHONE", phoneNo), SqlHelperExtensions.Param("@EMP", empNo));
            return ds;
        }
        /// <summary>
        /// 客户与负责员工的关系 (rel 为 CUST_EMP_REL) 第 pageIndex 页：客户名称、主要联系人与电话、负责人 EMPNAME 与其部门 EMP_DEPT_NAME
        /// (移转页 ResetResourceInfo 读作 CUS_EMP_ID、CUS_PHONE_NO、EMP_NAME、DEPT_NAME)；
        /// strWhere 以 " AND ..." 接在条件后，joinStr/countJoin 为排序所需的联结，onlyRel 时只列 empNo (及其下属) 负责的；recordCount 为总行数
        /// </summary>
        public DataTable GetResourceMoveList(int pageSize, int pageIndex, ref int recordCount, string strWhere, string joinStr, string sort, bool onlyRel, string empNo, string countJoin)
        {
            // The count and the page share this WHERE. @EMP is always passed, even when onlyRel is
            // off. countJoin must not change the row count in a different way from joinStr, or
            // recordCount will disagree with the pages.
            string where = " WHERE 1 = 1 " + strWhere
                + (onlyRel ? " AND rel.CER_EMP_NO IN (SELECT EMP_EMP_NO FROM V_GetAllRelEmp WHERE DL_EMP_NO = @EMP)" : "");
            DataTable dt = null;
            // The count runs first, and dt is reset so the page load fills a new table.
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM CUST_EMP_REL rel " + countJoin + where, ref dt, SqlHelperExtensions.Param("@EMP", empNo));
            recordCount = Convert.ToInt32(dt.Rows[0][0]);
            dt = null;
            // There is one row per CUST_EMP_REL pair, so a customer with two owners appears twice.
            // The owner's name and department are selected under two aliases each, for the two
            // readers named in the summary. Customer key and employee number break sort ties so
            // pages stay stable. pageIndex is clamped to at least 1, so page 0 starts at offset 0.
            database.LoadData(CommandType.Text, @"SELECT rel.CER_CUST_KEY AS CUST_KEY, rel.CER_EMP_NO, rel.CER_EMP_NO AS CUS_EMP_ID, rel.CER_REL_CD, rel.CER_LST_MAINT_DT,
 (SELECT c1.CUS_NM_LINE FROM CUST c1 WHERE c1.CUST_KEY = rel.CER_CUST_KEY) AS CUS_NM_LINE,
 (SELECT c2.CUS_LST_ACTIVITY_DT FROM CUST c2 WHERE c2.CUST_KEY = rel.CER_CUST_KEY) AS CUS_LST_ACTIVITY_DT,
 (SELECT TOP 1 m1.CCM_NAME FROM CUST_CONTACTMAN m1 WHERE m1.CCM_CUST_KEY = rel.CER_CUST_KEY AND m1.CCM_DEL_FG = 0 ORDER BY CASE WHEN m1.CCM_CHIEFLY_FG = 1 THEN 0 ELSE 1 END, m1.CCM_CREATE_DT) AS CCM_NAME,
 (SELECT TOP 1 m2.CCM_TEL FROM CUST_CONTACTMAN m2 WHERE m2.CCM_CUST_KEY = rel.CER_CUST_KEY AND m2.CCM_DEL_FG = 0 ORDER BY CASE WHEN m2.CCM_CHIEFLY_FG = 1 THEN 0 ELSE 1 END, m2.CCM_CREATE_DT) AS CCM_TEL,
 (SELECT e1.EMP_NAME FROM EMPLOYEE e1 WHERE e1.EMP_EMP_NO = rel.CER_EMP_NO) AS EMPNAME,
 (SELECT d1.DEPT_NAME FROM EMPLOYEE e2 INNER JOIN DEPT d1 ON d1.DEPT_ID = e2.EMP_DEPT_NO WHERE e2.EMP_EMP_NO = rel.CER_EMP_NO) AS EMP_DEPT_NAME,
 (SELECT c3.CUS_PHONE_NO FROM CUST c3 WHERE c3.CUST_KEY = rel.CER_CUST_KEY) AS CUS_PHONE_NO,
 (SELECT e3.EMP_NAME FROM EMPLOYEE e3 WHERE e3.EMP_EMP_NO = rel.CER_EMP_NO) AS EMP_NAME,
 (SELECT d2.DEPT_NAME FROM EMPLOYEE e4 INNER JOIN DEPT d2 ON d2.DEPT_ID = e4.EMP_DEPT_NO WHERE e4.EMP_EMP_NO = rel.CER_EMP_NO) AS DEPT_NAME
 FROM CUST_EMP_REL rel " + joinStr + where + " ORDER BY " + (string.IsNullOrEmpty(sort) ? "rel.CER_LST_MAINT_DT DESC" : sort)
                + ", rel.CER_CUST_KEY, rel.CER_EMP_NO OFFSET @FROM ROWS FETCH NEXT @SIZE ROWS ONLY",
                ref dt, SqlHelperExtensions.Param("@EMP", empNo), SqlHelperExtensions.Param("@FROM", (Math.Max(pageIndex, 1) - 1) * pageSize), SqlHelperExtensions.Param("@SIZE", pageSize));
            return dt;
        }

        /// <summary>
        /// 分配客户的列表第 pageIndex 页：客户、主要联系人、电话、负责人 (CUS_EMP_ID) 及其姓名、部门；onlyOwn 时只列 empNo 负责的客户，
        /// onlyPublic 时只列没有负责人的客户；strWhere 以 " AND ..." 接在条件后
        /// </summary>
        public DataTable GetResetResourceList(int pageIndex, int pageSize, string strWhere, string strSort, string empNo, bool onlyPublic, bool onlyOwn, out int totalCount)
        {
            // A public customer is one with no CUST_EMP_REL row at all, whatever CUS_EMP_ID holds.
            // With both onlyOwn and onlyPublic set, the filters contradict each other and no rows
            // return. empNo is only dereferenced when onlyOwn is true.
            string query = @"SELECT c.CUST_KEY, c.CUS_NM_LINE, c.CUS_PHONE_NO, c.CUS_EMP_ID, c.CUS_LST_ACTIVITY_DT, c.CUS_CREATE_DT,
 (SELECT TOP 1 m.CCM_NAME FROM CUST_CONTACTMAN m WHERE m.CCM_CUST_KEY = c.CUST_KEY AND m.CCM_DEL_FG = 0 ORDER BY CASE WHEN m.CCM_CHIEFLY_FG = 1 THEN 0 ELSE 1 END) AS CCM_NAME,
 e.EMP_NAME, d.DEPT_NAME FROM CUST c LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = c.CUS_EMP_ID LEFT JOIN DEPT d ON d.DEPT_ID = e.EMP_DEPT_NO WHERE 1 = 1 "
                + (onlyOwn ? " AND EXISTS (SELECT 1 FROM CUST_EMP_REL r WHERE r.CER_CUST_KEY = c.CUST_KEY AND r.CER_EMP_NO = N'" + empNo.Replace("'", "''") + "') " : "")
                + (onlyPublic ? " AND NOT EXISTS (SELECT 1 FROM CUST_EMP_REL r WHERE r.CER_CUST_KEY = c.CUST_KEY) " : "") + strWhere;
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
        /// 客户交给 newEmp：分配 (op 不为 2) 时加他为负责人 (关系 relType)，客户还没有负责人时他成为负责人；
        /// 移交 (op 2) 时他接替 oldEmp 的负责关系与负责人 (CUS_EMP_ID)
        /// </summary>
        public bool UpdateEscOwer(string custKey, string newEmp, string maintBy, int relType, string oldEmp, int op)
        {
            // For op 2, the old relation is removed and the new one is added only if absent.
            // CUS_EMP_ID switches only when it was oldEmp or empty, so a customer owned by a third
            // person keeps that owner. Otherwise, the relation is inserted with no existence
            // check, CUS_EMP_ID is filled only when empty, and the maintenance stamp always
            // changes. A null oldEmp is sent as "", so only empty owners match it.
            string sql = op == 2
                ? @"DELETE FROM CUST_EMP_REL WHERE CER_CUST_KEY = @CUST_KEY AND CER_EMP_NO = @OLD_EMP;
 INSERT INTO CUST_EMP_REL (CER_CUST_KEY, CER_EMP_NO, CER_REL_CD, CER_LST_MAINT_BY, CER_LST_MAINT_DT) SELECT @CUST_KEY, @NEW_EMP, @REL_CD, @MAINT_BY, @NOW WHERE NOT EXISTS (SELECT 1 FROM CUST_EMP_REL WHERE CER_CUST_KEY = @CUST_KEY AND CER_EMP_NO = @NEW_EMP);
 UPDATE CUST SET CUS_EMP_ID = @NEW_EMP, CUS_ASSIGN_DT = @NOW, CUS_LST_MAINT_BY = @MAINT_BY, CUS_LST_MAINT_DT = @NOW WHERE CUST_KEY = @CUST_KEY AND (CUS_EMP_ID = @OLD_EMP OR CUS_EMP_ID IS NULL OR CUS_EMP_ID = '')"
                : @"INSERT INTO CUST_EMP_REL (CER_CUST_KEY, CER_EMP_NO, CER_REL_CD, CER_LST_MAINT_BY, CER_LST_MAINT_DT) VALUES (@CUST_KEY, @NEW_EMP, @REL_CD, @MAINT_BY, @NOW);
 UPDATE CUST SET CUS_EMP_ID = @NEW_EMP, CUS_ASSIGN_DT = @NOW WHERE CUST_KEY = @CUST_KEY AND (CUS_EMP_ID IS NULL OR CUS_EMP_ID = '');
 UPDATE CUST SET CUS_LST_MAINT_BY = @MAINT_BY, CUS_LST_MAINT_DT = @NOW WHERE CUST_KEY = @CUST_KEY";
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, SqlHelperExtensions.Param("@CUST_KEY", custKey), SqlHelperExtensions.Param("@NEW_EMP", newEmp),
                SqlHelperExtensions.Param("@OLD_EMP", oldEmp ?? ""), SqlHelperExtensions.Param("@REL_CD", relType), SqlHelperExtensions.Param("@MAINT_BY", maintBy),
                SqlHelperExtensions.Param("@NOW", DateTime.Now)) > 0;
        }
        /// <summary>
        /// 客户查询第 pageIndex 页：客户 (C) 与其主要联系人 (CM)、负责人姓名；strWhere 以 " AND ..." 接在条件后
        /// </summary>
        public DataTable GetCustomerEmpList(int pageSize, int pageIndex, string strSort, string strWhere, out int totalCount)
        {
            // The main contact is the first live row with the flag ranked first, with no further
            // order among equals. An empty sort orders by customer name.
            string query = @"SELECT C.CUST_KEY, C.CUS_NM_LINE, C.CUS_PHONE_NO, CM.CCM_NAME, CM.CCM_TEL, E.EMP_NAME FROM CUST C
 LEFT JOIN CUST_CONTACTMAN CM ON CM.CCM_KEY = (SELECT TOP 1 M.CCM_KEY FROM CUST_CONTACTMAN M WHERE M.CCM_CUST_KEY = C.CUST_KEY AND M.CCM_DEL_FG = 0 ORDER BY CASE WHEN M.CCM_CHIEFLY_FG = 1 THEN 0 ELSE 1 END)
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = C.CUS_EMP_ID WHERE 1 = 1 " + strWhere;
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
            param[5].Value = string.IsNullOrEmpty(strSort.Trim()) ? "CUS_NM_LINE" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            totalCount = (int)param[3].Value;
            return t;
        }
    
        /// <summary>
        /// 导入时与已有客户比对：fields 为逗号分隔的 CUS_NM_LINE, CUS_PHONE_NO, CCM_EMAIL (主要联系人的电子邮件)，
        /// matchMode 2 时全部相同、否则任一相同 (空的值不比对)；返回第一个相同客户的 CUST_KEY，没有时为 null
        /// </summary>
        public string FindImportMatch(string fields, int matchMode, string name, string phone, string email)
        {
            System.Collections.Generic.List<string> conds = new System.Collections.Generic.List<string>();
            // Names are compared exactly, so the list must not contain spaces: " CUS_PHONE_NO"
            // would add nothing. A field is only used when its value is not "". For example,
            // fields "CUS_NM_LINE,CCM_EMAIL" with an empty email test the name alone.
            foreach (string field in (fields ?? "").Split(','))
            {
                if (field == "CUS_NM_LINE" && name != "") conds.Add("CUS_NM_LINE = @NAME");
                if (field == "CUS_PHONE_NO" && phone != "") conds.Add("CUS_PHONE_NO = @PHONE");
                // The email test matches any contact row of the customer, flagged as main or not,
                // and deleted or not.
                if (field == "CCM_EMAIL" && email != "") conds.Add("EXISTS (SELECT 1 FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = CUST_KEY AND CCM_EMAIL = @EMAIL)");
            }
            // With nothing to compare, no query is run and null is returned.
            if (conds.Count == 0)
            {
                return null;
            }
            DataTable dt;
            // Mode 2 joins the conditions with AND; any other mode uses OR. All three parameters
            // are always sent, whether used or not.
            database.LoadData(CommandType.Text, "SELECT TOP 1 CUST_KEY FROM CUST WHERE " + string.Join(matchMode == 2 ? " AND " : " OR ", conds.ToArray()), out dt,
                SqlHelperExtensions.Param("@NAME", name), SqlHelperExtensions.Param("@PHONE", phone), SqlHelperExtensions.Param("@EMAIL", email));
            return dt == null || dt.Rows.Count == 0 ? null : dt.Rows[0][0].ToString();
        }
    }
}
