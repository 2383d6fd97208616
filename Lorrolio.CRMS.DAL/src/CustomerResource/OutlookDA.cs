/*
 * Saves and reads what is filed into the CRM from mail and calls: Email rows with their
 * EmailRelation recipients, ATTACHMENT rows linked to any record by relation key and type, and
 * RECORDING rows. Attachment lists use a DataTable built by GetDocItemDataTable. GetItems fills it
 * with stored rows keyed by AT_ID as text and with AT_STATUS 0, so a page can add unsaved uploads
 * to the same table. The recording reads share FillRecording, which expects the customer, contact
 * and employee names from the joins. Paged recording lists go through the Pagination stored
 * procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类：存入CRM的邮件 (EMAIL, EMAIL_RELATION)、附件 (ATTACHMENT)、电话录音 (RECORDING)
    /// </summary>
    public class OutlookDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 保存已发出或导入的邮件 (Email, Email_Status 1) 与它的收件关系 (EmailRelation)，返回邮件编号；邮件与关系都取得这个编号
        /// </summary>
        public string AddEmail(Email email, int emailType)
        {
            DataTable dt = null;
            // The insert and SELECT CAST(SCOPE_IDENTITY() AS int) run as one batch, which returns
            // the new email key as an int. An unset create date (DateTime.MinValue) is replaced by
            // the current time and a null sender by SendEmails. Every email saved here gets status
            // 1.
            database.LoadData(CommandType.Text,
                @"INSERT INTO Email (Email_Subject, Email_Body, Email_BodyFormat, Email_EmpNo, Email_Create_By, Email_Create_DT, Email_from, Email_Status)
 VALUES (@Email_Subject, @Email_Body, @Email_BodyFormat, @Email_EmpNo, @Email_Create_By, @Email_Create_DT, @Email_from, @Email_Status);
 SELECT CAST(SCOPE_IDENTITY() AS int)", ref dt,
                Param("@Email_Subject", email.Email_Subject), Param("@Email_Body", email.Email_Body), Param("@Email_BodyFormat", email.Email_BodyFormat),
                Param("@Email_EmpNo", email.Email_EmpNo), Param("@Email_Create_By", email.Email_Create_By),
                Param("@Email_Create_DT", email.Email_Create_DT == DateTime.MinValue ? DateTime.Now : email.Email_Create_DT),
                Param("@Email_from", email.Email_From ?? email.SendEmails), Param("@Email_Status", 1));
            int key = Convert.ToInt32(dt.Rows[0][0]);
            // The key is written back to the email as a string before the relations are saved, so
            // the caller can also read it from the object.
            email.Email_Key = key.ToString();
            if (email.ListEmailRelation != null)
            {
                foreach (EmailRelation relation in email.ListEmailRelation)
                {
                    // Each relation object is given the email key as well and is inserted in its
                    // own statement. A null ListEmailRelation saves the email alone.
                    relation.ER_Email_Key = email.Email_Key;
                    database.ExecuteNonqueryWithParam(CommandType.Text,
                        @"INSERT INTO EmailRelation (ER_Email_Key, ER_EmailType, ER_EmailAddress, ER_Cust_Key, ER_CustCCM_Key)
 VALUES (@ER_Email_Key, @ER_EmailType, @ER_EmailAddress, @ER_Cust_Key, @ER_CustCCM_Key)",
                        Param("@ER_Email_Key", key), Param("@ER_EmailType", relation.ER_EmailType), Param("@ER_EmailAddress", relation.ER_EmailAddress),
                        Param("@ER_Cust_Key", relation.ER_Cust_Key), Param("@ER_CustCCM_Key", relation.ER_CustCCM_Key));
                }
            }
            return email.Email_Key;
        }

        /// <summary>
        /// 保存附件
        /// </summary>
        public bool AddAttachment(ATTACHMENT model)
        {
            // An upload date left at DateTime.MinValue is saved as the current time. Returns true
            // when the row was inserted.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO ATTACHMENT (AT_FILE_NAME, AT_FILE_URL, AT_RELATION_KEY, AT_TYPE, AT_STATUS, AT_UPLOAD_BY, AT_UPLOAD_DT)
 VALUES (@AT_FILE_NAME, @AT_FILE_URL, @AT_RELATION_KEY, @AT_TYPE, @AT_STATUS, @AT_UPLOAD_BY, @AT_UPLOAD_DT)",
                Param("@AT_FILE_NAME", model.AT_FILE_NAME), Param("@AT_FILE_URL", model.AT_FILE_URL), Param("@AT_RELATION_KEY", model.AT_RELATION_KEY),
                Param("@AT_TYPE", model.AT_TYPE), Param("@AT_STATUS", model.AT_STATUS), Param("@AT_UPLOAD_BY", model.AT_UPLOAD_BY),
                Param("@AT_UPLOAD_DT", model.AT_UPLOAD_DT == DateTime.MinValue ? DateTime.Now : model.AT_UPLOAD_DT)) > 0;
        }

        /// <summary>
        /// 删除一条附件
        /// </summary>
        public bool DeleteAttachment(int id)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM ATTACHMENT WHERE AT_ID = @AT_ID", Param("@AT_ID", id)) > 0;
        }

        /// <summary>
        /// 已上传附件的保存文件名 (AT_FILE_URL 的文件名部分)，没有时返回string.Empty
        /// </summary>
        public string GetExistFileName(string relationKey, int type, string fileName)
        {
            DataTable dt = null;
            // One record and type may hold several uploads under the same file name; TOP 1 with
            // AT_ID DESC takes the latest.
            database.LoadData(CommandType.Text,
                "SELECT TOP 1 AT_FILE_URL FROM ATTACHMENT WHERE AT_RELATION_KEY = @AT_RELATION_KEY AND AT_TYPE = @AT_TYPE AND AT_FILE_NAME = @AT_FILE_NAME ORDER BY AT_ID DESC",
                ref dt, Param("@AT_RELATION_KEY", relationKey), Param("@AT_TYPE", type), Param("@AT_FILE_NAME", fileName));
            if (dt == null || dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            string url = dt.Rows[0][0].ToString();
            // Returns the text after the last slash, so 'files/a/b.pdf' gives 'b.pdf'. A URL
            // without a slash is returned whole, because LastIndexOf gives -1 and the substring
            // then starts at 0.
            return url.Substring(url.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// 删除关联记录的附件记录
        /// </summary>
        public void DeleteRel(string relationKey, int type)
        {
            // Removes every attachment row of the record and type in one statement; this code
            // deletes rows only, not files.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM ATTACHMENT WHERE AT_RELATION_KEY = @AT_RELATION_KEY AND AT_TYPE = @AT_TYPE",
                Param("@AT_RELATION_KEY", relationKey), Param("@AT_TYPE", type));
        }

        /// <summary>
        /// 关联记录的附件 (AT_ID 为字符串主键，便于页面中加入尚未保存的附件；已保存的行 AT_STATUS 为 0，同 AttachmentBl.GetModelList)
        /// </summary>
        public DataTable GetItems(string relationKey, int type)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text,
                "SELECT AT_ID, AT_FILE_NAME, AT_FILE_URL, AT_RELATION_KEY, AT_TYPE, AT_STATUS, AT_UPLOAD_BY, AT_UPLOAD_DT FROM ATTACHMENT WHERE AT_RELATION_KEY = @AT_RELATION_KEY AND AT_TYPE = @AT_TYPE ORDER BY AT_ID",
                ref dt, Param("@AT_RELATION_KEY", relationKey), Param("@AT_TYPE", type));
            // Stored rows are copied into the string-keyed table instead of being returned
            // directly, so AT_ID becomes text and AT_STATUS is always 0, whatever value is stored.
            DataTable items = GetDocItemDataTable();
            foreach (DataRow row in dt.Rows)
            {
                // The values must follow the column order set in GetDocItemDataTable.
                items.Rows.Add(row["AT_ID"].ToString(), row["AT_FILE_NAME"], row["AT_FILE_URL"], row["AT_RELATION_KEY"], row["AT_TYPE"], 0, row["AT_UPLOAD_BY"], row["AT_UPLOAD_DT"]);
            }
            return items;
        }

        /// <summary>
        /// 附件列表的空表 (页面上传附件时先加入此表)
        /// </summary>
        public DataTable GetDocItemDataTable()
        {
            DataTable dt = new DataTable("ATTACHMENT");
            dt.Columns.Add("AT_ID", typeof(string));
            dt.Columns.Add("AT_FILE_NAME", typeof(string));
            dt.Columns.Add("AT_FILE_URL", typeof(string));
            dt.Columns.Add("AT_RELATION_KEY", typeof(string));
            dt.Columns.Add("AT_TYPE", typeof(int));
            dt.Columns.Add("AT_STATUS", typeof(int));
            dt.Columns.Add("AT_UPLOAD_BY", typeof(string));
            dt.Columns.Add("AT_UPLOAD_DT", typeof(DateTime));
            // The primary key lets callers find or remove a row by AT_ID with Rows.Find. It also
            // makes Rows.Add throw a ConstraintException for an AT_ID already in the table.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["AT_ID"] };
            return dt;
        }

        /// <summary>
        /// 保存电话录音
        /// </summary>
        public void AddRecording(RECORDING model)
        {
            // RE_TYPE is taken from CallType; the dates and the file path are saved as given, with
            // no defaults.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO RECORDING (RE_PHONE, RE_CALL_TIME, RE_EMP_NO, RE_CUST_KEY, RE_CCM_KEY, RE_FILE_PATH, RE_TYPE, RE_CREATE_BY, RE_CREATE_DT, RE_UPDATE_BY, RE_UPDATE_DT)
 VALUES (@RE_PHONE, @RE_CALL_TIME, @RE_EMP_NO, @RE_CUST_KEY, @RE_CCM_KEY, @RE_FILE_PATH, @RE_TYPE, @RE_CREATE_BY, @RE_CREATE_DT, @RE_UPDATE_BY, @RE_UPDATE_DT)",
                Param("@RE_PHONE", model.RE_PHONE), Param("@RE_CALL_TIME", model.RE_CALL_TIME), Param("@RE_EMP_NO", model.RE_EMP_NO),
                Param("@RE_CUST_KEY", model.RE_CUST_KEY), Param("@RE_CCM_KEY", model.RE_CCM_KEY), Param("@RE_FILE_PATH", model.RE_FILE_PATH),
                Param("@RE_TYPE", model.CallType), Param("@RE_CREATE_BY", model.RE_CREATE_BY), Param("@RE_CREATE_DT", model.RE_CREATE_DT),
                Param("@RE_UPDATE_BY", model.RE_UPDATE_BY), Param("@RE_UPDATE_DT", model.RE_UPDATE_DT));
        }

        /// <summary>
        /// 电话录音列表 (第 pageIndex 页)，conditions 为调用方拼好的条件 (" AND ...")
        /// </summary>
        public DataTable GetRecordList(int pageSize, int pageIndex, string sortExp, string empNo, string conditions, ref int totalCount)
        {
            // The query is built as text because Pagination takes it as a string, and the employee
            // number is embedded with its quotes doubled. CUST_REL is 1 when that employee has a
            // CUST_EMP_REL row for the recording's customer, and 0 otherwise. The call type name
            // comes from the RECORDING_CALLTYPE codes and is null when there is none. 'WHERE 1 =
            // 1' lets conditions start with AND or be empty.
            string query = @"SELECT a.RE_KEY, a.RE_PHONE, a.RE_TYPE, a.RE_CALL_TIME, a.RE_FILE_PATH, a.RE_MULTI_FG, a.RE_CUST_KEY, a.RE_CCM_KEY,
 c.CUS_NM_LINE, m.CCM_NAME, d.EMP_NAME, t.CDE_CODE_DESCR AS RE_TYPE_NAME,
 CASE WHEN EXISTS (SELECT 1 FROM CUST_EMP_REL r WHERE r.CER_CUST_KEY = a.RE_CUST_KEY AND r.CER_EMP_NO = N'" + empNo.Replace("'", "''") + @"') THEN 1 ELSE 0 END AS CUST_REL
 FROM RECORDING a LEFT JOIN CUST c ON c.CUST_KEY = a.RE_CUST_KEY LEFT JOIN CUST_CONTACTMAN m ON m.CCM_KEY = a.RE_CCM_KEY
 LEFT JOIN EMPLOYEE d ON d.EMP_EMP_NO = a.RE_EMP_NO LEFT JOIN CODE_DESCR t ON t.CDE_INT_TYP_CD = 'RECORDING_CALLTYPE' AND t.CDE_CODE = CAST(a.RE_TYPE AS nvarchar(10))
 WHERE 1 = 1 " + conditions;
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
            // With no sort given, the latest calls come first.
            param[5].Value = string.IsNullOrEmpty(sortExp) ? "RE_CALL_TIME DESC" : sortExp;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // totalCount takes the @RecordsCount output, which Pagination must set to an int.
            totalCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 删除电话录音
        /// </summary>
        public bool DeleteRecording(int key)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM RECORDING WHERE RE_KEY = @RE_KEY", Param("@RE_KEY", key)) > 0;
        }

        /// <summary>
        /// 电话录音
        /// </summary>
        public RECORDING GetRecording(int key)
        {
            DataTable dt = null;
            // The joins bring in the customer, contact and employee names that FillRecording
            // reads. The LEFT JOINs keep a recording whose links are missing or cleared, and those
            // names then come out as empty strings.
            database.LoadData(CommandType.Text, @"SELECT R.*, C.CUS_NM_LINE, M.CCM_NAME, E.EMP_NAME FROM RECORDING R LEFT JOIN CUST C ON C.CUST_KEY = R.RE_CUST_KEY
 LEFT JOIN CUST_CONTACTMAN M ON M.CCM_KEY = R.RE_CCM_KEY LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.RE_EMP_NO WHERE R.RE_KEY = @RE_KEY", ref dt, Param("@RE_KEY", key));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            RECORDING model = new RECORDING();
            model.RE_KEY = Convert.ToInt32(dr["RE_KEY"]);
            model.RE_PHONE = dr["RE_PHONE"].ToString();
            model.RE_FILE_PATH = dr["RE_FILE_PATH"].ToString();
            model.RE_CUST_KEY = dr["RE_CUST_KEY"].ToString();
            model.RE_CCM_KEY = dr["RE_CCM_KEY"].ToString();
            model.RE_EMP_NO = dr["RE_EMP_NO"].ToString();
            // The key, phone, path and link fields are set here and the rest by FillRecording;
            // GetRecordingsByCustKey splits the work the same way.
            FillRecording(model, dr);
            return model;
        }
            /// <summary>
        /// 按 AT_ID 取一个附件，没有时返回null
        /// </summary>
        public ATTACHMENT GetAttachment(int atId)
        {
            DataTable dt;
            // Only the id, name, URL and relation key are read. AT_ID is set from the argument,
            // and the other fields keep their defaults.
            database.LoadData(CommandType.Text, "SELECT AT_ID, AT_FILE_NAME, AT_FILE_URL, AT_RELATION_KEY FROM ATTACHMENT WHERE AT_ID = @AT_ID", out dt, Param("@AT_ID", atId));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            ATTACHMENT model = new ATTACHMENT();
            model.AT_ID = atId;
            model.AT_FILE_NAME = Method.FixToString(dt.Rows[0]["AT_FILE_NAME"]);
            model.AT_FILE_URL = Method.FixToString(dt.Rows[0]["AT_FILE_URL"]);
            model.AT_RELATION_KEY = Method.FixToString(dt.Rows[0]["AT_RELATION_KEY"]);
            return model;
        }

        /// <summary>
        /// 录音的呼叫时间、类型与客户、联系人、负责人的名称 (dr 带 CUS_NM_LINE, CCM_NAME, EMP_NAME)
        /// </summary>
        private static void FillRecording(RECORDING model, DataRow dr)
        {
            // A NULL call time leaves RE_CALL_TIME at the model's existing value. The names use
            // ToString, so a DBNull from an empty join gives an empty string.
            if (dr["RE_CALL_TIME"] != DBNull.Value) model.RE_CALL_TIME = Convert.ToDateTime(dr["RE_CALL_TIME"]);
            model.CallType = Method.FixToInt(dr["RE_TYPE"]);
            model.Re_cust_name = dr["CUS_NM_LINE"].ToString();
            model.Re_link_name = dr["CCM_NAME"].ToString();
            model.Re_emp_name = dr["EMP_NAME"].ToString();
        }

        /// <summary>
        /// 客户的录音 (strTop 如 "TOP 3")，新的在前
        /// </summary>
        public System.Collections.Generic.List<RECORDING> GetRecordingsByCustKey(string strTop, string custKey)
        {
            DataTable dt;
            // strTop goes straight into the select, so 'TOP 3' gives the latest three calls and an
            // empty strTop returns them all. No matching rows gives an empty list, not null.
            database.LoadData(CommandType.Text, "SELECT " + strTop + @" R.*, C.CUS_NM_LINE, M.CCM_NAME, E.EMP_NAME FROM RECORDING R LEFT JOIN CUST C ON C.CUST_KEY = R.RE_CUST_KEY
 LEFT JOIN CUST_CONTACTMAN M ON M.CCM_KEY = R.RE_CCM_KEY LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = R.RE_EMP_NO WHERE R.RE_CUST_KEY = @RE_CUST_KEY ORDER BY R.RE_CALL_TIME DESC", out dt,
                Param("@RE_CUST_KEY", custKey));
            System.Collections.Generic.List<RECORDING> list = new System.Collections.Generic.List<RECORDING>();
            foreach (DataRow dr in dt.Rows)
            {
                RECORDING model = new RECORDING();
                model.RE_KEY = Convert.ToInt32(dr["RE_KEY"]);
                model.RE_PHONE = dr["RE_PHONE"].ToString();
                model.RE_FILE_PATH = dr["RE_FILE_PATH"].ToString();
                model.RE_CUST_KEY = dr["RE_CUST_KEY"].ToString();
                model.RE_CCM_KEY = dr["RE_CCM_KEY"].ToString();
                model.RE_EMP_NO = dr["RE_EMP_NO"].ToString();
                FillRecording(model, dr);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 录音不再关联客户与联系人
        /// </summary>
        public bool ClearCustMan(int key)
        {
            // After clearing, GetRecording and the lists show empty customer and contact names
            // because the joins find nothing. Returns true when the recording exists.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE RECORDING SET RE_CUST_KEY = NULL, RE_CCM_KEY = NULL WHERE RE_KEY = @RE_KEY", Param("@RE_KEY", key)) > 0;
        }

        /// <summary>
        /// 修改录音的号码、时间、客户、联系人与修改人
        /// </summary>
        public bool UpdateRecording(RECORDING model)
        {
            // Changes the phone, call time, links, owner and updater; RE_TYPE, the file path and
            // the creation fields stay as stored. Returns true when a row with RE_KEY was changed.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE RECORDING SET RE_PHONE = @RE_PHONE, RE_CALL_TIME = @RE_CALL_TIME, RE_CUST_KEY = @RE_CUST_KEY,
 RE_CCM_KEY = @RE_CCM_KEY, RE_EMP_NO = @RE_EMP_NO, RE_UPDATE_BY = @RE_UPDATE_BY, RE_UPDATE_DT = @RE_UPDATE_DT WHERE RE_KEY = @RE_KEY",
                Param("@RE_PHONE", model.RE_PHONE), Param("@RE_CALL_TIME", model.RE_CALL_TIME), Param("@RE_CUST_KEY", model.RE_CUST_KEY), Param("@RE_CCM_KEY", model.RE_CCM_KEY),
                Param("@RE_EMP_NO", model.RE_EMP_NO), Param("@RE_UPDATE_BY", model.RE_UPDATE_BY), Param("@RE_UPDATE_DT", model.RE_UPDATE_DT), Param("@RE_KEY", model.RE_KEY)) > 0;
        }
    }
}
