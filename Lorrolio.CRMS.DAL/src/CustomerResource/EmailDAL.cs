/*
 * Keeps each employee's mass-send receiver list in RECEIVER and reads stored mail from Email and
 * EmailRelation. Receivers are split by RCV_TYPE and are unique per employee, type, customer and
 * contact: InsertReceiver and SaveAllReceiver both skip a pair that is already present. Customer
 * and contact keys are stored as empty strings rather than NULL, so the delete methods can match
 * them. The mail lists share the MailQuery text, which ends inside an open EXISTS that each caller
 * completes. Paged lists run the Pagination stored procedure and read the total from its output
 * parameter.
 */
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 群发的接收人 (RECEIVER：每个员工的邮件 (RCV_TYPE 1) 与短信 (2) 接收人)
    /// </summary>
    public class EmailDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 员工该类接收人的一页 (CUST_KEY, CUS_NM_LINE, CCM_KEY, CCM_NAME, ADDRESS)，新加的在前
        /// </summary>
        public DataTable GetReceiverList(int pageSize, int pageIndex, string empNo, int type, out int totalCount)
        {
            // The query goes to Pagination as text, so the employee number is embedded with its
            // quotes doubled (a'b becomes a''b) and the type is embedded as a number. The aliases
            // give these rows the same column names as the group-send rows that SaveAllReceiver
            // reads.
            string query = "SELECT RCV_KEY, RCV_CUST_KEY AS CUST_KEY, RCV_CUST_NAME AS CUS_NM_LINE, RCV_CCM_KEY AS CCM_KEY, RCV_CCM_NAME AS CCM_NAME, RCV_ADDRESS AS ADDRESS FROM RECEIVER WHERE RCV_EMP_NO = N'"
                + (empNo ?? string.Empty).Replace("'", "''") + "' AND RCV_TYPE = " + type;
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            param[0].Value = query;
            param[1].Value = pageSize;
            param[2].Value = pageIndex;
            // @RecordsCount and @PageCount are outputs; only the record count is read back once
            // LoadData returns.
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            // Sorting by key descending puts the most recently added receivers first.
            param[5].Value = "RCV_KEY DESC";
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The direct cast needs Pagination to have set @RecordsCount to an int.
            totalCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 删除员工的一个接收人 (客户与联系人)
        /// </summary>
        public void DeleteSingleReceiver(string empNo, string custKey, string contactKey, int type)
        {
            // Null keys become empty strings, the same form InsertReceiver stores. A receiver
            // added without a contact is therefore removed by passing either null or an empty
            // contact key.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM RECEIVER WHERE RCV_EMP_NO = @EMP_NO AND RCV_CUST_KEY = @CUST_KEY AND RCV_CCM_KEY = @CCM_KEY AND RCV_TYPE = @TYPE",
                SqlHelperExtensions.Param("@EMP_NO", empNo), SqlHelperExtensions.Param("@CUST_KEY", custKey ?? string.Empty),
                SqlHelperExtensions.Param("@CCM_KEY", contactKey ?? string.Empty), SqlHelperExtensions.Param("@TYPE", type));
        }

        /// <summary>
        /// 删除员工该类的全部接收人
        /// </summary>
        public void DeleteAllReceiver(string empNo, int type)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM RECEIVER WHERE RCV_EMP_NO = @EMP_NO AND RCV_TYPE = @TYPE",
                SqlHelperExtensions.Param("@EMP_NO", empNo), SqlHelperExtensions.Param("@TYPE", type));
        }

        /// <summary>
        /// 加一个接收人；员工已有该类的同一客户与联系人时不再加
        /// </summary>
        public void InsertReceiver(string empNo, string custKey, string custName, string contactKey, string contactName, int type, string address, string acceptType, string remark)
        {
            // INSERT ... SELECT with WHERE NOT EXISTS inserts nothing when the employee already
            // has this customer and contact under the same type. Calling it twice leaves one
            // receiver and raises no error. RCV_CREATE_DT comes from the server clock.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO RECEIVER (RCV_EMP_NO, RCV_CUST_KEY, RCV_CUST_NAME, RCV_CCM_KEY, RCV_CCM_NAME, RCV_TYPE, RCV_ADDRESS, RCV_ACCEPT_TYPE, RCV_REMARK, RCV_CREATE_DT)
 SELECT @EMP_NO, @CUST_KEY, @CUST_NAME, @CCM_KEY, @CCM_NAME, @TYPE, @ADDRESS, @ACCEPT_TYPE, @REMARK, GETDATE()
 WHERE NOT EXISTS (SELECT 1 FROM RECEIVER WHERE RCV_EMP_NO = @EMP_NO AND RCV_CUST_KEY = @CUST_KEY AND RCV_CCM_KEY = @CCM_KEY AND RCV_TYPE = @TYPE)",
                SqlHelperExtensions.Param("@EMP_NO", empNo), SqlHelperExtensions.Param("@CUST_KEY", custKey ?? string.Empty),
                SqlHelperExtensions.Param("@CUST_NAME", custName), SqlHelperExtensions.Param("@CCM_KEY", contactKey ?? string.Empty),
                SqlHelperExtensions.Param("@CCM_NAME", contactName), SqlHelperExtensions.Param("@TYPE", type),
                SqlHelperExtensions.Param("@ADDRESS", address), SqlHelperExtensions.Param("@ACCEPT_TYPE", acceptType),
                SqlHelperExtensions.Param("@REMARK", remark));
        }

        /// <summary>
        /// 把群发对象查询 (CustDAL.GroupSendQuery) 的全部行中有地址 (邮件：CCM_EMAIL，短信：CCM_MOBILE_PHONE) 的加为员工的接收人，已有的不再加
        /// </summary>
        public void SaveAllReceiver(SelectCondition condition, int type, int sendObject)
        {
            // Type 2 takes the contact's mobile phone and SMS acceptance flag; any other type
            // value takes the email address and the email acceptance flag.
            string address = type == 2 ? "T.CCM_MOBILE_PHONE" : "T.CCM_EMAIL";
            string accept = type == 2 ? "T.CCM_ACCEPT_SMS" : "T.CCM_ACCEPT_EMAIL";
            // The group-send query is wrapped as derived table T. Rows with an empty address are
            // skipped, and NULL addresses are skipped too because NULL <> '' is not true.
            // Receivers the employee already has are left as they are, and the employee comes from
            // condition.Emp_No.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO RECEIVER (RCV_EMP_NO, RCV_CUST_KEY, RCV_CUST_NAME, RCV_CCM_KEY, RCV_CCM_NAME, RCV_TYPE, RCV_ADDRESS, RCV_ACCEPT_TYPE, RCV_REMARK, RCV_CREATE_DT)
 SELECT @EMP_NO, T.CUST_KEY, T.CUS_NM_LINE, T.CCM_KEY, T.CCM_NAME, @TYPE, " + address + ", " + accept + @", '', GETDATE() FROM ("
                + CustDAL.GroupSendQuery(condition, sendObject) + @") T
 WHERE " + address + @" <> '' AND NOT EXISTS (SELECT 1 FROM RECEIVER r WHERE r.RCV_EMP_NO = @EMP_NO AND r.RCV_CUST_KEY = T.CUST_KEY AND r.RCV_CCM_KEY = T.CCM_KEY AND r.RCV_TYPE = @TYPE)",
                SqlHelperExtensions.Param("@EMP_NO", condition.Emp_No), SqlHelperExtensions.Param("@TYPE", type));
        }

        /// <summary>
        /// This is the shared head of the mail list queries. It stops inside an EXISTS subquery on
        /// EmailRelation er, so a caller appends er conditions and must close the parenthesis, or
        /// the SQL will not parse.
        /// </summary>
        private const string MailQuery = @"SELECT e.Email_Key, e.Email_Subject, e.Email_from, e.Email_EmpNo, emp.EMP_NAME AS EmailEmpName, e.Email_Create_DT
 FROM Email e LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = e.Email_EmpNo
 WHERE EXISTS (SELECT 1 FROM EmailRelation er WHERE er.ER_Email_Key = e.Email_Key ";

        /// <summary>
        /// 与客户有关的邮件 (strTop 如 "TOP 3")，新的在前：编号、主题、发件人、所属员工及其姓名、时间
        /// </summary>
        public DataTable GetListByCustKey(string strTop, string custKey)
        {
            DataTable dt = null;
            // Replace puts strTop only into the outer select, since 'SELECT e.' occurs once in
            // MailQuery. With 'TOP 3' the text becomes 'SELECT TOP 3 e.Email_Key, ...'; an empty
            // strTop returns every matching mail. Ties on create time are broken by key, newest
            // first.
            database.LoadData(CommandType.Text, MailQuery.Replace("SELECT e.", "SELECT " + strTop + " e.") + " AND er.ER_Cust_Key = @CUST_KEY) ORDER BY e.Email_Create_DT DESC, e.Email_Key DESC", ref dt,
                SqlHelperExtensions.Param("@CUST_KEY", custKey));
            return dt;
        }

        /// <summary>
        /// 邮件第 pageIndex 页；strWhere 为对收件关系 er 的条件 (" AND er....")
        /// </summary>
        public DataTable GetMailList(int pageSize, int pageIndex, string strSort, string strWhere, out int totalCount)
        {
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            // The closing parenthesis ends the EXISTS that MailQuery leaves open, after the
            // caller's er conditions.
            param[0].Value = MailQuery + strWhere + ")";
            param[1].Value = pageSize;
            param[2].Value = pageIndex;
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            // A sort expression names result columns of the query, for example 'Email_Subject
            // ASC'. With none given, the newest mail comes first.
            param[5].Value = string.IsNullOrEmpty(strSort) ? "Email_Create_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            totalCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 邮件某类收件人 (ER_EmailType：1 收件人，4 抄送) 的地址
        /// </summary>
        public DataTable GetEmailsByEmailType(int emailType, int emailKey)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT ER_EmailAddress FROM EmailRelation WHERE ER_Email_Key = @KEY AND ER_EmailType = @TYPE ORDER BY ER_Key", ref dt,
                SqlHelperExtensions.Param("@KEY", emailKey), SqlHelperExtensions.Param("@TYPE", emailType));
            return dt;
        }

        /// <summary>
        /// 邮件不再关联客户 (及其联系人)
        /// </summary>
        public int ClearRel(int emailKey, string custKey)
        {
            // Only this email's relations that point at custKey lose their customer and contact
            // keys. The names recorded in the relation stay, unlike in ClearRel(int erKey).
            // Returns the number of rows changed.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE EmailRelation SET ER_Cust_Key = NULL, ER_CustCCM_Key = NULL WHERE ER_Email_Key = @KEY AND ER_Cust_Key = @CUST_KEY",
                SqlHelperExtensions.Param("@KEY", emailKey), SqlHelperExtensions.Param("@CUST_KEY", custKey));
        }

        /// <summary>
        /// 一封邮件：主题、正文及其格式、发件地址、所属员工姓名 (EmailEmpName)
        /// </summary>
        public DataTable GetModel(int emailKey)
        {
            DataTable dt = null;
            // The table has one row, or none when the key is unknown. The LEFT JOIN keeps the mail
            // when its employee is missing, with EmailEmpName null.
            database.LoadData(CommandType.Text, @"SELECT e.Email_Key, e.Email_Subject, e.Email_Body, e.Email_BodyFormat, e.Email_from, e.Email_EmpNo, emp.EMP_NAME AS EmailEmpName
 FROM Email e LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = e.Email_EmpNo WHERE e.Email_Key = @KEY", ref dt, SqlHelperExtensions.Param("@KEY", emailKey));
            return dt;
        }

        /// <summary>
        /// 邮件收件关系的第 pageIndex 页：地址与类别、客户与联系人 (名称取客户、联系人表，没有时取关系中记下的)；custName、custKey 为空时不过滤
        /// </summary>
        public DataTable GetEmailRelationList(int pageSize, int pageIndex, string custName, int emailKey, string custKey, out int recordCount)
        {
            // The count query and the page query share this FROM and WHERE text, so the total
            // always matches the filtered rows. An empty @CUST_NAME or @CUST_KEY turns that filter
            // off, which is why null arguments are passed as empty strings. The name filter checks
            // the current customer name first and falls back to the name kept in the relation.
            string from = @" FROM EmailRelation er LEFT JOIN CUST c ON c.CUST_KEY = er.ER_Cust_Key LEFT JOIN CUST_CONTACTMAN m ON m.CCM_KEY = er.ER_CustCCM_Key
 WHERE er.ER_Email_Key = @KEY AND (@CUST_NAME = N'' OR ISNULL(c.CUS_NM_LINE, er.ER_Cust_Name) LIKE N'%' + @CUST_NAME + N'%') AND (@CUST_KEY = N'' OR er.ER_Cust_Key = @CUST_KEY)";
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1)" + from, ref dt, SqlHelperExtensions.Param("@KEY", emailKey),
                SqlHelperExtensions.Param("@CUST_NAME", custName ?? ""), SqlHelperExtensions.Param("@CUST_KEY", custKey ?? ""));
            // COUNT(1) always returns exactly one row.
            recordCount = System.Convert.ToInt32(dt.Rows[0][0]);
            dt = null;
            // OFFSET skips whole pages: pageIndex 3 with pageSize 20 skips 40 rows and fetches 20,
            // and a pageIndex of 0 or less is treated as 1. Rows are grouped by ER_EmailType, then
            // ordered by key.
            database.LoadData(CommandType.Text, @"SELECT er.ER_Key, er.ER_Email_Key, er.ER_EmailType, er.ER_EmailAddress, er.ER_Cust_Key, er.ER_CustCCM_Key, er.ER_Current_Update,
 ISNULL(c.CUS_NM_LINE, er.ER_Cust_Name) AS ER_Cust_Name, ISNULL(m.CCM_NAME, er.ER_CCM_Name) AS ER_CCM_Name" + from
                + " ORDER BY er.ER_EmailType, er.ER_Key OFFSET @FROM ROWS FETCH NEXT @SIZE ROWS ONLY", ref dt, SqlHelperExtensions.Param("@KEY", emailKey),
                SqlHelperExtensions.Param("@CUST_NAME", custName ?? ""), SqlHelperExtensions.Param("@CUST_KEY", custKey ?? ""),
                SqlHelperExtensions.Param("@FROM", (System.Math.Max(pageIndex, 1) - 1) * pageSize), SqlHelperExtensions.Param("@SIZE", pageSize));
            return dt;
        }

        /// <summary>
        /// 收件关系改为关联的客户与联系人
        /// </summary>
        public int UpdateRelation(int erKey, string custKey, string custName, string ccmKey, string ccmName, bool currentUpdate)
        {
            // Null or empty keys are stored as NULL, so the relation then links to no customer or
            // contact; null names become empty strings. Returns the number of rows changed, which
            // is 0 when erKey does not exist.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE EmailRelation SET ER_Cust_Key = @CUST_KEY, ER_Cust_Name = @CUST_NAME, ER_CustCCM_Key = @CCM_KEY, ER_CCM_Name = @CCM_NAME, ER_Current_Update = @UPD WHERE ER_Key = @KEY",
                SqlHelperExtensions.Param("@CUST_KEY", string.IsNullOrEmpty(custKey) ? (object)System.DBNull.Value : custKey), SqlHelperExtensions.Param("@CUST_NAME", custName ?? ""),
                SqlHelperExtensions.Param("@CCM_KEY", string.IsNullOrEmpty(ccmKey) ? (object)System.DBNull.Value : ccmKey), SqlHelperExtensions.Param("@CCM_NAME", ccmName ?? ""),
                SqlHelperExtensions.Param("@UPD", currentUpdate), SqlHelperExtensions.Param("@KEY", erKey));
        }

        /// <summary>
        /// 收件关系不再关联客户与联系人
        /// </summary>
        public int ClearRel(int erKey)
        {
            // Keys and recorded names are cleared alike, so GetEmailRelationList then shows no
            // customer or contact for this relation.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE EmailRelation SET ER_Cust_Key = NULL, ER_Cust_Name = NULL, ER_CustCCM_Key = NULL, ER_CCM_Name = NULL WHERE ER_Key = @KEY",
                SqlHelperExtensions.Param("@KEY", erKey));
        }
    }
}
