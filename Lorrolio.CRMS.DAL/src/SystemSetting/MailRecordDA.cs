/*
 * Logs sent mail to MAIL_RECORD and reads, pages, relinks and deletes records in MAIL_RECORD and
 * SMS_RECORD. The list methods load every matching row, joining the sender name from EMPLOYEE and
 * a status description from CODE_DESCR, then copy a single page in memory, so total is the full
 * match count. An @EMP parameter holding DBNull turns the employee filter off; any other value
 * keeps only that creator's rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 MAIL_RECORD (发信记录)、SMS_RECORD (短信记录) 的查询与按日期删除
    /// </summary>
    public class MailRecordDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 记下一封邮件：status 1 发送成功，0 失败
        /// </summary>
        public void Add(string to, string subject, string content, string attachs, string empNo, int status)
        {
            // MAIL_DT comes from the server clock through GETDATE(), not from the caller.
            // MAIL_ATTACHMENT_IS is 1 only when attachs is non-empty; null or "" gives 0.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO MAIL_RECORD (MAIL_SUBJECT, MAIL_CONTENT, MAIL_TO, MAIL_CREATEBY, MAIL_DT, MAIL_ATTACHMENT_IS, MAIL_ATTACHMENT_LIST, MAIL_STATUS_CD)
 VALUES (@Subject, @Content, @To, @EmpNo, GETDATE(), @AttachIs, @Attachs, @Status)",
                SqlHelperExtensions.Param("@Subject", subject), SqlHelperExtensions.Param("@Content", content), SqlHelperExtensions.Param("@To", to),
                SqlHelperExtensions.Param("@EmpNo", empNo), SqlHelperExtensions.Param("@AttachIs", string.IsNullOrEmpty(attachs) ? 0 : 1),
                SqlHelperExtensions.Param("@Attachs", attachs), SqlHelperExtensions.Param("@Status", status));
        }

        /// <summary>
        /// 一页发信记录 (pageIndex 从 1 起)；strWhere 以 " AND ..." 接在条件后 (M 为 MAIL_RECORD，E 为发信人)，
        /// empNo 不为空时只取该员工发的；sort 为空时按发信时间倒序
        /// </summary>
        public DataTable GetMailList(int pageSize, int pageIndex, string sort, string empNo, string strWhere, out int total)
        {
            DataTable dt = null;
            // The status code is cast to nvarchar to compare with CDE_CODE, and a status with no
            // description leaves MAIL_STATUS_NAME null. strWhere follows the closing parenthesis
            // of the employee test, so it must be empty or start with AND.
            database.LoadData(CommandType.Text, @"SELECT M.MAIL_ID, M.MAIL_SUBJECT, M.MAIL_TO, M.MAIL_CREATEBY, E.EMP_NAME AS MAIL_SENDER, M.MAIL_DT, M.MAIL_STATUS_CD,
 C.CDE_CODE_DESCR AS MAIL_STATUS_NAME FROM MAIL_RECORD M LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = M.MAIL_CREATEBY
 LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'EMAIL_SMS_SEND_STATUS_CD' AND C.CDE_CODE = CAST(M.MAIL_STATUS_CD AS nvarchar(10))
 WHERE (@EMP IS NULL OR M.MAIL_CREATEBY = @EMP) " + strWhere + " ORDER BY " + (string.IsNullOrEmpty(sort) ? "M.MAIL_DT DESC" : sort),
                ref dt, new SqlParameter("@EMP", SqlDbType.NVarChar, 20) { Value = (object)empNo ?? DBNull.Value });
            // Counts every matching row, not just the page returned.
            total = dt.Rows.Count;
            // Clone copies the columns but no rows, giving ImportRow a table with the same schema
            // to fill.
            DataTable page = dt.Clone();
            // pageIndex 3 with pageSize 20 gives start 40 and copies rows 40 to 59. A pageIndex of
            // 0 or below is treated as page 1, and a start past the last row gives an empty page.
            int start = Math.Max(pageIndex - 1, 0) * pageSize;
            for (int i = start; i < dt.Rows.Count && i < start + pageSize; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }

        /// <summary>
        /// 一页短信记录 (pageIndex 从 1 起)；strWhere 以 " AND ..." 接在条件后 (S 为 SMS_RECORD，E 为发信人)，
        /// empNo 不为空时只取该员工发的；sort 为空时按发送时间倒序
        /// </summary>
        public DataTable GetSMSList(int pageSize, int pageIndex, string sort, string empNo, string strWhere, out int total)
        {
            DataTable dt = null;
            // Status text comes from the code type SMS_SendStatus_ID; strWhere again must be empty
            // or start with AND.
            database.LoadData(CommandType.Text, @"SELECT S.SMS_ID, S.SMS_CONTENT, S.SMS_TO, S.SMS_CREATOR, E.EMP_NAME AS SMS_SENDER, S.SMS_SEND_DT, S.SMS_STATUS_CD,
 C.CDE_CODE_DESCR AS SMS_STATUS_NAME FROM SMS_RECORD S LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SMS_CREATOR
 LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'SMS_SendStatus_ID' AND C.CDE_CODE = CAST(S.SMS_STATUS_CD AS nvarchar(10))
 WHERE (@EMP IS NULL OR S.SMS_CREATOR = @EMP) " + strWhere + " ORDER BY " + (string.IsNullOrEmpty(sort) ? "S.SMS_SEND_DT DESC" : sort),
                ref dt, new SqlParameter("@EMP", SqlDbType.NVarChar, 20) { Value = (object)empNo ?? DBNull.Value });
            total = dt.Rows.Count;
            DataTable page = dt.Clone();
            // Same paging: pageIndex 1 with pageSize 10 copies rows 0 to 9.
            int start = Math.Max(pageIndex - 1, 0) * pageSize;
            for (int i = start; i < dt.Rows.Count && i < start + pageSize; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }

        /// <summary>
        /// 删除某日之前的记录 (table 为 MAIL_RECORD 或 SMS_RECORD)，empNo 不为空时只删该员工的，返回删除的笔数
        /// </summary>
        public int Delete(string table, DateTime before, string empNo)
        {
            // Only the exact text SMS_RECORD picks the SMS delete; any other value, null included,
            // deletes from MAIL_RECORD. SMS rows are dated by SMS_CREATE_DATE, mail rows by
            // MAIL_DT.
            string sql = table == "SMS_RECORD"
                ? "DELETE FROM SMS_RECORD WHERE SMS_CREATE_DATE < @DT AND (@EMP IS NULL OR SMS_CREATOR = @EMP)"
                : "DELETE FROM MAIL_RECORD WHERE MAIL_DT < @DT AND (@EMP IS NULL OR MAIL_CREATEBY = @EMP)";
            // The test is strictly less than, so rows dated exactly at before are kept.
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, new SqlParameter("@DT", before),
                new SqlParameter("@EMP", SqlDbType.NVarChar, 20) { Value = (object)empNo ?? DBNull.Value });
        }

        /// <summary>
        /// 一封发信记录，没有时返回null
        /// </summary>
        public MailRecord GetMail(int id)
        {
            DataTable dt = null;
            // Only four columns are read; the model's other properties keep their defaults.
            database.LoadData(CommandType.Text, "SELECT MAIL_SUBJECT, MAIL_TO, MAIL_CONTENT, MAIL_ATTACHMENT_LIST FROM MAIL_RECORD WHERE MAIL_ID = @ID",
                ref dt, new SqlParameter("@ID", id));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            MailRecord model = new MailRecord();
            model.Mail_Subject = Method.FixToString(dt.Rows[0]["MAIL_SUBJECT"]);
            model.Mail_TO = Method.FixToString(dt.Rows[0]["MAIL_TO"]);
            model.Mail_Content = Method.FixToString(dt.Rows[0]["MAIL_CONTENT"]);
            model.Mail_Attachment_List = Method.FixToString(dt.Rows[0]["MAIL_ATTACHMENT_LIST"]);
            return model;
        }

        /// <summary>
        /// 一条短信记录 (收信人、内容、联系人、客户、发信人)
        /// </summary>
        public SMSRecord GetSMS(int id)
        {
            DataTable dt = null;
            // Unlike GetMail, a missing id returns an empty SMSRecord rather than null, with
            // SMS_ID left at its default.
            database.LoadData(CommandType.Text, "SELECT SMS_TO, SMS_CONTENT, SMS_CCM_KEY, SMS_CUST_KEY, SMS_CREATOR FROM SMS_RECORD WHERE SMS_ID = @ID", ref dt, new SqlParameter("@ID", id));
            SMSRecord model = new SMSRecord();
            if (dt != null && dt.Rows.Count > 0)
            {
                model.SMS_ID = id;
                model.SMS_TO = Method.FixToString(dt.Rows[0]["SMS_TO"]);
                model.SMS_CONTENT = Method.FixToString(dt.Rows[0]["SMS_CONTENT"]);
                model.SMS_CCM_KEY = Method.FixToString(dt.Rows[0]["SMS_CCM_KEY"]);
                model.SMS_CUST_KEY = Method.FixToString(dt.Rows[0]["SMS_CUST_KEY"]);
                model.SMS_CREATOR = Method.FixToString(dt.Rows[0]["SMS_CREATOR"]);
            }
            return model;
        }
    

        /// <summary>
        /// Shared by GetSMSTable and GetTopThreeSMS; WHERE 1 = 1 lets every added condition start
        /// with AND. The text "SELECT sr.SMS_ID" must stay exactly as written, because
        /// GetTopThreeSMS finds it with Replace.
        /// </summary>
        private const string SMS_TABLE_SELECT = @"SELECT sr.SMS_ID, sr.SMS_TO, sr.SMS_CONTENT, sr.SMS_CCM_KEY, sr.SMS_CUST_KEY, sr.SMS_CREATOR, emp.EMP_NAME AS SMS_SENDER,
 sr.SMS_SEND_DT, sr.SMS_STATUS_CD, C.CDE_CODE_DESCR AS SMS_STATUS_NAME FROM SMS_RECORD sr LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = sr.SMS_CREATOR
 LEFT JOIN CODE_DESCR C ON C.CDE_INT_TYP_CD = N'SMS_SendStatus_ID' AND C.CDE_CODE = CAST(sr.SMS_STATUS_CD AS nvarchar(10))
 WHERE 1 = 1 ";

        /// <summary>
        /// 一页短信记录 (pageIndex 从 1 起)；strWhere 以 " AND ..." 接在条件后 (sr 为 SMS_RECORD，emp 为发信人)，sort 为空时按发送时间倒序
        /// </summary>
        public DataTable GetSMSTable(int pageSize, int pageIndex, string sort, string strWhere, out int total)
        {
            DataTable dt = null;
            // No employee filter here; any limit goes in strWhere. SMS_ID DESC orders rows that
            // share a send time, so page boundaries stay the same between calls.
            database.LoadData(CommandType.Text, SMS_TABLE_SELECT + strWhere + " ORDER BY " + (string.IsNullOrEmpty(sort) ? "sr.SMS_SEND_DT DESC, sr.SMS_ID DESC" : sort), ref dt);
            total = dt.Rows.Count;
            DataTable page = dt.Clone();
            int start = Math.Max(pageIndex - 1, 0) * pageSize;
            for (int i = start; i < dt.Rows.Count && i < start + pageSize; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }

        /// <summary>
        /// 最近的三条短信记录；strWhere 同 GetSMSTable，sort 为空时按发送时间倒序
        /// </summary>
        public DataTable GetTopThreeSMS(string strWhere, string sort)
        {
            DataTable dt = null;
            // Replace puts TOP 3 right after SELECT; since TOP takes rows in ORDER BY order, the
            // three newest by send time come back.
            database.LoadData(CommandType.Text, SMS_TABLE_SELECT.Replace("SELECT sr.SMS_ID", "SELECT TOP 3 sr.SMS_ID") + strWhere
                + " ORDER BY " + (string.IsNullOrEmpty(sort) ? "sr.SMS_SEND_DT DESC, sr.SMS_ID DESC" : sort), ref dt);
            return dt;
        }

        /// <summary>
        /// 改短信记录所属的客户与联系人，返回改了的笔数
        /// </summary>
        public int UpdateSMSRelation(int id, string custKey, string ccmKey)
        {
            // A null key stores NULL and clears the link; with NVarChar size 18, a longer value is
            // cut to 18 characters. Returns 0 when no row has this id.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE SMS_RECORD SET SMS_CUST_KEY = @CUST, SMS_CCM_KEY = @CCM WHERE SMS_ID = @ID",
                new SqlParameter("@CUST", SqlDbType.NVarChar, 18) { Value = (object)custKey ?? DBNull.Value },
                new SqlParameter("@CCM", SqlDbType.NVarChar, 18) { Value = (object)ccmKey ?? DBNull.Value }, new SqlParameter("@ID", id));
        }

        /// <summary>
        /// 删除一条短信记录
        /// </summary>
        public int DeleteSMS(int id)
        {
            // Returns 0 when no row has this id.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SMS_RECORD WHERE SMS_ID = @ID", new SqlParameter("@ID", id));
        }
    }
}
