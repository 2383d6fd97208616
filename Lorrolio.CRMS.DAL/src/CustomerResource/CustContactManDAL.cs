/*
 * Manages CUST_CONTACTMAN, a customer's contact people, and CUST_OTHER_CONTACT, each contact's
 * extra contact entries. Contacts are never removed: Delete sets CCM_DEL_FG to 1, and every read
 * keeps only rows where CCM_DEL_FG <> 1, a test that also drops rows whose flag is NULL.
 * MODEL_COLUMNS and ModelParams together drive the INSERT in Add and the SET list in Update, so
 * the two must list the same columns. The main-contact flag CCM_CHIEFLY_FG starts at 0 in Add and
 * changes only through SetMainContactMan. The two list methods either return whole tables or feed
 * a built query to the Pagination stored procedure.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_CONTACTMAN (客户联系人)
    /// </summary>
    public class CustContactManDAL
    {
        /// <summary>
        /// Static, so every instance shares one SqlHelper.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 客户的联系人(未删除)，主联系人在前
        /// </summary>
        public DataTable GetList(string custKey)
        {
            // An empty strTop leaves a plain SELECT, so all of the customer's live contacts are
            // returned.
            return GetList(custKey, "");
        }

        /// <summary>
        /// 联系人电话是否已存在(未删除的联系人)；strWhere 为调用方拼好的条件
        /// </summary>
        public bool CheckPhoneExists(string phoneNo, string strWhere)
        {
            // strWhere is appended after the delete filter, so it must be empty or start with AND.
            // A contact whose CCM_DEL_FG is NULL is never counted.
            string sql = "SELECT COUNT(1) FROM CUST_CONTACTMAN WHERE CCM_TEL = @CCM_TEL AND CCM_DEL_FG <> 1 " + strWhere;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CCM_TEL", phoneNo));
            // The result is true when COUNT(1) is above zero; a null or empty table gives false.
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    
        /// <summary>
        /// Column list shared by Add, which prefixes each name with @ to get its parameter, and
        /// Update, which pairs each name with its parameter. Every entry must start with CCM_ and
        /// have a same-named parameter in ModelParams. CCM_KEY, CCM_CUST_KEY, CCM_CHIEFLY_FG,
        /// CCM_DEL_FG and the create columns are left out, so Update never changes them.
        /// </summary>
        private const string MODEL_COLUMNS = "CCM_NAME, CCM_NICKNAME, CCM_SEX_CD, CCM_LEVEL, CCM_JOB_CD, CCM_NATIVE_PLACE, CCM_STUDENT_CD, CCM_Status, CCM_DOB, CCM_MARIT_STAT_CD, CCM_HEALTH_CD, CCM_DEFORMITY,"
            + " CCM_PHONE_AREA, CCM_TEL, CCM_PHONE_EXT, CCM_EMAIL, CCM_HOMEPAGE, CCM_QQ, CCM_MSN, CCM_REMARK, CCM_DEFAULT, CCM_SKYPE, CCM_MOBILE_PHONE, CCM_ACCEPT_SMS, CCM_ACCEPT_EMAIL,"
            + " CCM_Dept_CD, CCM_Identity_No, CCM_SuspendFG, CCM_Avatar_URL, CCM_LST_MAINT_BY, CCM_LST_MAINT_DT";

        private static SqlParameter[] ModelParams(CustContactMan m)
        {
            return new SqlParameter[] {
                SqlHelperExtensions.Param("@CCM_KEY", m.CCM_KEY), SqlHelperExtensions.Param("@CCM_CUST_KEY", m.CCM_CUST_KEY),
                SqlHelperExtensions.Param("@CCM_NAME", m.CCM_NAME), SqlHelperExtensions.Param("@CCM_NICKNAME", m.CCM_NICKNAME),
                SqlHelperExtensions.Param("@CCM_SEX_CD", m.CCM_SEX_CD), SqlHelperExtensions.Param("@CCM_LEVEL", m.CCM_LEVEL),
                SqlHelperExtensions.Param("@CCM_JOB_CD", m.CCM_JOB_CD), SqlHelperExtensions.Param("@CCM_NATIVE_PLACE", m.CCM_NATIVE_PLACE),
                SqlHelperExtensions.Param("@CCM_STUDENT_CD", m.CCM_STUDENT_CD), SqlHelperExtensions.Param("@CCM_Status", m.CCM_Status),
                SqlHelperExtensions.Param("@CCM_DOB", m.CCM_DOB == DateTime.MinValue ? (object)null : m.CCM_DOB),
                SqlHelperExtensions.Param("@CCM_MARIT_STAT_CD", m.CCM_MARIT_STAT_CD), SqlHelperExtensions.Param("@CCM_HEALTH_CD", m.CCM_HEALTH_CD),
                SqlHelperExtensions.Param("@CCM_DEFORMITY", m.CCM_DEFORMITY), SqlHelperExtensions.Param("@CCM_PHONE_AREA", m.CCM_PHONE_AREA),
                SqlHelperExtensions.Param("@CCM_TEL", m.CCM_TEL), SqlHelperExtensions.Param("@CCM_PHONE_EXT", m.CCM_PHONE_EXT),
                SqlHelperExtensions.Param("@CCM_EMAIL", m.CCM_EMAIL), SqlHelperExtensions.Param("@CCM_HOMEPAGE", m.CCM_HOMEPAGE),
                SqlHelperExtensions.Param("@CCM_QQ", m.CCM_QQ), SqlHelperExtensions.Param("@CCM_MSN", m.CCM_MSN),
                SqlHelperExtensions.Param("@CCM_REMARK", m.CCM_REMARK), SqlHelperExtensions.Param("@CCM_DEFAULT", m.CCM_DEFAULT),
                SqlHelperExtensions.Param("@CCM_SKYPE", m.CCM_SKYPE), SqlHelperExtensions.Param("@CCM_MOBILE_PHONE", m.CCM_MOBILE_PHONE),
                SqlHelperExtensions.Param("@CCM_ACCEPT_SMS", m.CCM_ACCEPT_SMS), SqlHelperExtensions.Param("@CCM_ACCEPT_EMAIL", m.CCM_ACCEPT_EMAIL),
                SqlHelperExtensions.Param("@CCM_Dept_CD", m.CCM_Dept_CD), SqlHelperExtensions.Param("@CCM_Identity_No", m.CCM_Identity_No),
                SqlHelperExtensions.Param("@CCM_SuspendFG", m.CCM_SuspendFG), SqlHelperExtensions.Param("@CCM_Avatar_URL", m.CCM_Avatar_URL),
                SqlHelperExtensions.Param("@CCM_CREATE_BY", m.CCM_CREATE_BY), SqlHelperExtensions.Param("@CCM_LST_MAINT_BY", m.CCM_LST_MAINT_BY),
                SqlHelperExtensions.Param("@CCM_LST_MAINT_DT", m.CCM_LST_MAINT_DT) };
        }

        /// <summary>
        /// 按联系人编号取联系人 (未删除)，没有时返回null
        /// </summary>
        public CustContactMan GetModel(string ccmKey)
        {
            DataTable dt = null;
            // Deleted contacts are filtered out, so a soft-deleted key gives null just like an
            // unknown one.
            database.LoadData(CommandType.Text, "SELECT * FROM CUST_CONTACTMAN WHERE CCM_KEY = @CCM_KEY AND CCM_DEL_FG <> 1", ref dt, SqlHelperExtensions.Param("@CCM_KEY", ccmKey));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            CustContactMan m = new CustContactMan();
            m.CCM_KEY = dr["CCM_KEY"].ToString();
            m.CCM_CUST_KEY = dr["CCM_CUST_KEY"].ToString();
            m.CCM_NAME = dr["CCM_NAME"].ToString();
            m.CCM_NICKNAME = dr["CCM_NICKNAME"].ToString();
            m.CCM_SEX_CD = Method.FixToInt(dr["CCM_SEX_CD"]);
            m.CCM_LEVEL = Method.FixToInt(dr["CCM_LEVEL"]);
            m.CCM_JOB_CD = dr["CCM_JOB_CD"].ToString();
            m.CCM_NATIVE_PLACE = dr["CCM_NATIVE_PLACE"].ToString();
            m.CCM_STUDENT_CD = Method.FixToInt(dr["CCM_STUDENT_CD"]);
            // Nullable model fields keep DBNull as null. The non-nullable birth date uses
            // DateTime.MinValue instead, and the main flag uses false.
            m.CCM_Status = dr["CCM_Status"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["CCM_Status"]);
            m.CCM_DOB = dr["CCM_DOB"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["CCM_DOB"]);
            m.CCM_MARIT_STAT_CD = Method.FixToInt(dr["CCM_MARIT_STAT_CD"]);
            m.CCM_HEALTH_CD = Method.FixToInt(dr["CCM_HEALTH_CD"]);
            m.CCM_DEFORMITY = dr["CCM_DEFORMITY"].ToString();
            m.CCM_PHONE_AREA = dr["CCM_PHONE_AREA"].ToString();
            m.CCM_TEL = dr["CCM_TEL"].ToString();
            m.CCM_PHONE_EXT = dr["CCM_PHONE_EXT"].ToString();
            m.CCM_EMAIL = dr["CCM_EMAIL"].ToString();
            m.CCM_HOMEPAGE = dr["CCM_HOMEPAGE"].ToString();
            m.CCM_QQ = dr["CCM_QQ"].ToString();
            m.CCM_MSN = dr["CCM_MSN"].ToString();
            m.CCM_REMARK = dr["CCM_REMARK"].ToString();
            m.CCM_DEFAULT = dr["CCM_DEFAULT"].ToString();
            m.CCM_SKYPE = dr["CCM_SKYPE"].ToString();
            m.CCM_MOBILE_PHONE = dr["CCM_MOBILE_PHONE"].ToString();
            m.CCM_ACCEPT_SMS = dr["CCM_ACCEPT_SMS"].ToString();
            m.CCM_ACCEPT_EMAIL = dr["CCM_ACCEPT_EMAIL"].ToString();
            m.CCM_Dept_CD = dr["CCM_Dept_CD"] == DBNull.Value ? (short?)null : Convert.ToInt16(dr["CCM_Dept_CD"]);
            m.CCM_Identity_No = dr["CCM_Identity_No"].ToString();
            m.CCM_SuspendFG = dr["CCM_SuspendFG"] == DBNull.Value ? (bool?)null : Convert.ToBoolean(dr["CCM_SuspendFG"]);
            m.CCM_Avatar_URL = dr["CCM_Avatar_URL"].ToString();
            // CCM_CHIEFLY_FG is read here, but Add and Update never write it from the model; only
            // SetMainContactMan changes it.
            m.CCM_CHIEFLY_FG = dr["CCM_CHIEFLY_FG"] != DBNull.Value && Convert.ToBoolean(dr["CCM_CHIEFLY_FG"]);
            m.CCM_CREATE_BY = dr["CCM_CREATE_BY"].ToString();
            m.CCM_LST_MAINT_BY = dr["CCM_LST_MAINT_BY"].ToString();
            return m;
        }

        /// <summary>
        /// 新增联系人 (非主联系人) 与其他联系方式
        /// </summary>
        public bool Add(CustContactMan m)
        {
            // The Replace turns "CCM_NAME, CCM_NICKNAME, ..." into "@CCM_NAME, @CCM_NICKNAME,
            // ...", so columns and values line up one to one. The new row gets CCM_CHIEFLY_FG 0
            // and CCM_DEL_FG 0, and CCM_CREATE_DT takes @CCM_LST_MAINT_DT. CCM_KEY is not
            // generated here, so the caller must set it.
            string sql = "INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_CUST_KEY, " + MODEL_COLUMNS + ", CCM_CHIEFLY_FG, CCM_DEL_FG, CCM_CREATE_BY, CCM_CREATE_DT) VALUES (@CCM_KEY, @CCM_CUST_KEY, "
                + MODEL_COLUMNS.Replace("CCM_", "@CCM_") + ", 0, 0, @CCM_CREATE_BY, @CCM_LST_MAINT_DT)";
            if (database.ExecuteNonqueryWithParam(CommandType.Text, sql, ModelParams(m)) <= 0)
            {
                return false;
            }
            // Extra contacts are written only after the contact row is in. Each gets its
            // COC_CCM_KEY from m.CCM_KEY, and their results are not checked, so Add returns true
            // once the contact itself is inserted.
            if (m.OTHER_CONTACTS != null)
            {
                foreach (CustOtherContact coc in m.OTHER_CONTACTS)
                {
                    coc.COC_CCM_KEY = m.CCM_KEY;
                    AddOtherContact(coc);
                }
            }
            return true;
        }

        /// <summary>
        /// 修改联系人
        /// </summary>
        public bool Update(CustContactMan m)
        {
            // Each entry is trimmed and paired, so " CCM_NICKNAME" becomes "CCM_NICKNAME =
            // @CCM_NICKNAME". The WHERE clause does not test CCM_DEL_FG, and m.OTHER_CONTACTS is
            // not touched.
            string[] cols = MODEL_COLUMNS.Split(',');
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i] = cols[i].Trim() + " = @" + cols[i].Trim();
            }
            string sql = "UPDATE CUST_CONTACTMAN SET " + string.Join(", ", cols) + " WHERE CCM_KEY = @CCM_KEY";
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, ModelParams(m)) > 0;
        }

        /// <summary>
        /// 客户的联系人(未删除)，主联系人在前；strTop 如 "TOP 3"，为空白时全部
        /// </summary>
        public DataTable GetList(string custKey, string strTop)
        {
            // CCM_JOB_CD appears a second time as CCM_POST. Level and sex codes are cast to text
            // to match CDE_CODE in CODE_DESCR, and a missing description gives NULL. The main
            // contact (flag 1) sorts first, then contacts follow in creation order.
            string sql = "SELECT " + strTop + " CCM.*, CCM_JOB_CD AS CCM_POST, lv.CDE_CODE_DESCR AS CCM_LEVEL_NAME, sx.CDE_CODE_DESCR AS CCM_SEX_NAME,"
                + " CASE WHEN CCM.CCM_CHIEFLY_FG = 1 THEN N'是' ELSE N'否' END AS CCM_CHIEFLY_NAME FROM CUST_CONTACTMAN CCM"
                + " LEFT JOIN CODE_DESCR lv ON lv.CDE_INT_TYP_CD = N'CCM_LEVEL' AND lv.CDE_CODE = CAST(CCM.CCM_LEVEL AS nvarchar(10))"
                + " LEFT JOIN CODE_DESCR sx ON sx.CDE_INT_TYP_CD = N'PER_SEX_CD' AND sx.CDE_CODE = CAST(CCM.CCM_SEX_CD AS nvarchar(10))"
                + " WHERE CCM.CCM_CUST_KEY = @CCM_CUST_KEY AND CCM.CCM_DEL_FG <> 1 ORDER BY CCM.CCM_CHIEFLY_FG DESC, CCM.CCM_CREATE_DT";
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CCM_CUST_KEY", custKey));
            return dt;
        }

        /// <summary>
        /// 联系人的其他联系方式，带方式名称 (字典 LINK_TYPE_CD)
        /// </summary>
        public List<CustOtherContact> GetOtherContacts(string ccmKey)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT o.*, d.CDE_CODE_DESCR AS COC_TYPE_NAME FROM CUST_OTHER_CONTACT o LEFT JOIN CODE_DESCR d ON d.CDE_INT_TYP_CD = N'LINK_TYPE_CD' AND d.CDE_CODE = CAST(o.COC_TYPE_CD AS nvarchar(10))"
                + " WHERE o.COC_CCM_KEY = @COC_CCM_KEY ORDER BY o.COC_ID", ref dt, SqlHelperExtensions.Param("@COC_CCM_KEY", ccmKey));
            // The list is created before the null check, so the caller always gets a list, empty
            // when there are no rows or no table.
            List<CustOtherContact> list = new List<CustOtherContact>();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    CustOtherContact coc = new CustOtherContact();
                    coc.COC_ID = Convert.ToInt32(dr["COC_ID"]);
                    coc.COC_CCM_KEY = dr["COC_CCM_KEY"].ToString();
                    coc.COC_TYPE_CD = Method.FixToInt(dr["COC_TYPE_CD"]);
                    // A type code with no LINK_TYPE_CD description gives an empty COC_TYPE_NAME
                    // through DBNull.ToString.
                    coc.COC_TYPE_NAME = dr["COC_TYPE_NAME"].ToString();
                    coc.COC_VALUE = dr["COC_VALUE"].ToString();
                    list.Add(coc);
                }
            }
            return list;
        }

        /// <summary>
        /// 增加一条其他联系方式
        /// </summary>
        public bool AddOtherContact(CustOtherContact coc)
        {
            // COC_ID is not inserted, so the table supplies it; the COC_ID that GetOtherContacts
            // reads back is the one to use for updates and deletes.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO CUST_OTHER_CONTACT (COC_CCM_KEY, COC_TYPE_CD, COC_VALUE) VALUES (@COC_CCM_KEY, @COC_TYPE_CD, @COC_VALUE)",
                SqlHelperExtensions.Param("@COC_CCM_KEY", coc.COC_CCM_KEY), SqlHelperExtensions.Param("@COC_TYPE_CD", coc.COC_TYPE_CD),
                SqlHelperExtensions.Param("@COC_VALUE", coc.COC_VALUE)) > 0;
        }

        /// <summary>
        /// 删除一条其他联系方式
        /// </summary>
        public bool DeleteOtherContact(int cocId)
        {
            // Unlike contacts, extra contacts are removed physically. Returns true only when the
            // COC_ID existed.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM CUST_OTHER_CONTACT WHERE COC_ID = @COC_ID",
                SqlHelperExtensions.Param("@COC_ID", cocId)) > 0;
        }

        /// <summary>
        /// 联系人列表第 pageIndex 页：strWhere 为调用方拼好的条件 (" AND ...")，joinTable 为排序或客制查询所需的关联表；
        /// isAllView 为 3 时只列 empNo 负责的客户的联系人
        /// </summary>
        public DataTable Get_CCM_List(int pageSize, int pageIndex, ref int recordCount, string strWhere, string joinTable, string strSort, int isAllView, string empNo)
        {
            // The contact table is named in full rather than aliased, so joinTable and strWhere
            // must refer to CUST_CONTACTMAN by that name. CCM_IsMaster repeats the main flag, and
            // CUS_NM_LINE comes from the LEFT JOINed customer.
            string query = "SELECT CUST_CONTACTMAN.*, CUST_CONTACTMAN.CCM_CHIEFLY_FG AS CCM_IsMaster, cc.CUS_NM_LINE,"
                + " lvn.CDE_CODE_DESCR AS CCM_LEVEL_NAME, CASE WHEN CUST_CONTACTMAN.CCM_CHIEFLY_FG = 1 THEN N'是' ELSE N'否' END AS CCM_CHIEFLY_NAME"
                + " FROM CUST_CONTACTMAN LEFT JOIN CUST cc ON cc.CUST_KEY = CUST_CONTACTMAN.CCM_CUST_KEY"
                + " LEFT JOIN CODE_DESCR lvn ON lvn.CDE_INT_TYP_CD = N'CCM_LEVEL' AND lvn.CDE_CODE = CAST(CUST_CONTACTMAN.CCM_LEVEL AS nvarchar(10)) " + joinTable
                + " WHERE CUST_CONTACTMAN.CCM_DEL_FG <> 1 " + strWhere;
            if (isAllView == 3)
            {
                // With isAllView 3, only contacts of customers linked to empNo remain; unlike the
                // communication list, there is no exception for rows the employee created. Quotes
                // in empNo are doubled because it goes into the text as a literal, and it must not
                // be null.
                query += " AND EXISTS (SELECT 1 FROM CUST_EMP_REL cer WHERE cer.CER_CUST_KEY = CUST_CONTACTMAN.CCM_CUST_KEY AND cer.CER_EMP_NO = N'" + empNo.Replace("'", "''") + "')";
            }
            // The query text, page size, page number and sort order go to Pagination, which
            // returns @RecordsCount and @PageCount. The query has to fit the 4000 characters of
            // @QueryStr.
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
            // strSort is trimmed first and so must not be null; a blank value sorts by CCM_KEY
            // descending.
            param[5].Value = string.IsNullOrEmpty(strSort.Trim()) ? "CCM_KEY DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // Only the total count is passed back through recordCount.
            recordCount = Method.FixToInt(param[3].Value);
            return t;
        }
        /// <summary>
        /// The batch first clears CCM_CHIEFLY_FG on every other contact of the customer,
        /// soft-deleted ones included, and then sets it on ccmKey, so at most one contact per
        /// customer carries the flag. The second statement matches only when ccmKey belongs to
        /// custKey, and only the chosen contact gets new maintain fields.
        /// </summary>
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
            // Adds up the rows pointing at the contact in six tables; for example, 2
            // communications plus 1 sales lead give 3, so the result is true. Only an exact zero
            // means the contact is unused.
            database.LoadData(CommandType.Text, @"SELECT (SELECT COUNT(1) FROM CUST_COMMUNICATION WHERE CC_CCM_KEY = @K) + (SELECT COUNT(1) FROM ACTIVITY WHERE ACT_CCM_KEY = @K)
 + (SELECT COUNT(1) FROM SALES_APPOINTMENT WHERE SA_CCM_KEY = @K) + (SELECT COUNT(1) FROM CUST_COMPLAINTS WHERE CCMP_CCM_KEY = @K)
 + (SELECT COUNT(1) FROM CUST_CONSULTATION WHERE CCN_CCM_KEY = @K) + (SELECT COUNT(1) FROM SALES_LEAD WHERE SL_CCM_KEY = @K)", ref dt, SqlHelperExtensions.Param("@K", ccmKey));
            return dt != null && dt.Rows.Count > 0 && System.Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
        /// <summary>
        /// This is a soft delete that also requires custKey to match, so a key from another
        /// customer changes nothing and returns false. CCM_CHIEFLY_FG and the extra contact rows
        /// are left as they are.
        /// </summary>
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
            // Returns the table as LoadData filled it, with the rows whose COC_ID matches. The
            // type code is cast to text so it can match its LINK_TYPE_CD description.
            database.LoadData(CommandType.Text, @"SELECT O.COC_ID, O.COC_CCM_KEY, O.COC_TYPE_CD, O.COC_VALUE, C.CDE_CODE_DESCR AS COC_TYPE_NAME FROM CUST_OTHER_CONTACT O
 LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'LINK_TYPE_CD' AND C.CDE_CODE = CAST(O.COC_TYPE_CD AS nvarchar(10)) WHERE O.COC_ID = @COC_ID", ref dt,
                SqlHelperExtensions.Param("@COC_ID", cocId));
            return dt;
        }
        /// <summary>
        /// Runs the same insert as the CustOtherContact overload, taking separate values instead of
        /// an object.
        /// </summary>
        public bool AddOtherContact(string ccmKey, int typeCd, string value)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO CUST_OTHER_CONTACT (COC_CCM_KEY, COC_TYPE_CD, COC_VALUE) VALUES (@COC_CCM_KEY, @COC_TYPE_CD, @COC_VALUE)",
                SqlHelperExtensions.Param("@COC_CCM_KEY", ccmKey), SqlHelperExtensions.Param("@COC_TYPE_CD", typeCd), SqlHelperExtensions.Param("@COC_VALUE", value)) > 0;
        }
        /// <summary>
        /// COC_CCM_KEY is not changed, so the entry stays with its contact. Returns false when no
        /// row has cocId.
        /// </summary>
        public bool UpdateOtherContact(int cocId, int typeCd, string value)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE CUST_OTHER_CONTACT SET COC_TYPE_CD = @COC_TYPE_CD, COC_VALUE = @COC_VALUE WHERE COC_ID = @COC_ID",
                SqlHelperExtensions.Param("@COC_TYPE_CD", typeCd), SqlHelperExtensions.Param("@COC_VALUE", value), SqlHelperExtensions.Param("@COC_ID", cocId)) > 0;
        }
}
}
