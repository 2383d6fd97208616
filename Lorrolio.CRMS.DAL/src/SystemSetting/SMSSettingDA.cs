/*
 * Stores group emails for later sending and manages the SMS gateway account in SMS_SETTING.
 * StoreMail inserts one HTML Email row and returns its new key. StoreMailPerson then adds a
 * recipient row under that key for one contact, so StoreMail must run before it. The remaining
 * methods check whether an enabled SMS account exists, read every account, and save one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 群发邮件的存储 (Email、EmailRelation，由 SendMail_Crm 发出)
    /// </summary>
    public class SMSSettingDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 存一封 HTML 群发邮件，返回 Email_Key
        /// </summary>
        public int StoreMail(string subject, string body, string attachs, string from, string empNo, DateTime sendTime)
        {
            DataTable dt = null;
            // Both statements run in one batch, so SCOPE_IDENTITY returns the identity created by
            // this INSERT, not one made by a trigger or another session. Its single value becomes
            // the only cell of dt. @EmpNo fills both Email_EmpNo and Email_Create_By, and the
            // creation time comes from the server's GETDATE().
            database.LoadData(CommandType.Text,
                @"INSERT INTO Email (Email_Subject, Email_Body, Email_BodyFormat, Email_EmpNo, Email_Create_By, Email_Create_DT, Email_from, Email_Send_Time, Email_Status)
 VALUES (@Subject, @Body, 1, @EmpNo, @EmpNo, GETDATE(), @From, @SendTime, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
                ref dt, SqlHelperExtensions.Param("@Subject", subject), SqlHelperExtensions.Param("@Body", body), SqlHelperExtensions.Param("@EmpNo", empNo),
                SqlHelperExtensions.Param("@From", from), SqlHelperExtensions.Param("@SendTime", sendTime));
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// 联系人 (其客户、姓名、邮箱) 作为收件人 (ER_EmailType 1)
        /// </summary>
        public void StoreMailPerson(int emailKey, string contactKey)
        {
            // INSERT ... SELECT adds one row per matching contact, and none, without error, when
            // no contact has that CCM_KEY. The LEFT JOIN keeps a contact whose customer row is
            // missing, leaving ER_Cust_Name NULL. The affected count is ignored.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO EmailRelation (ER_Email_Key, ER_EmailType, ER_EmailAddress, ER_Cust_Key, ER_CustCCM_Key, ER_Cust_Name, ER_CCM_Name)
 SELECT @Email_Key, 1, m.CCM_EMAIL, m.CCM_CUST_KEY, m.CCM_KEY, c.CUS_NM_LINE, m.CCM_NAME FROM CUST_CONTACTMAN m LEFT JOIN CUST c ON c.CUST_KEY = m.CCM_CUST_KEY WHERE m.CCM_KEY = @CCM_KEY",
                SqlHelperExtensions.Param("@Email_Key", emailKey), SqlHelperExtensions.Param("@CCM_KEY", contactKey));
        }

        /// <summary>
        /// 是否有启用的短信帐号设定
        /// </summary>
        public bool ExistsEnabledSetting()
        {
            // COUNT(1) counts the enabled accounts, so any number from 1 up returns true.
            return Convert.ToInt32(database.ExecuteScalar("SELECT COUNT(1) FROM SMS_SETTING WHERE SMS_ENABLE = 1")) > 0;
        }

        /// <summary>
        /// 短信帐号设定
        /// </summary>
        public System.Data.SqlClient.SqlDataReader GetSetting()
        {
            // Returns all accounts, enabled or not, as a reader the caller consumes row by row.
            return database.ExecuteReader("SELECT SMS_LOGINID, SMS_LOGINPWD, SMS_TYPE, SMS_ENABLE FROM SMS_SETTING");
        }

        /// <summary>
        /// 保存短信帐号：已有启用的帐号时改写它，没有时新增一个启用的帐号；length 为一次发送的号码数，split 为号码的分隔符
        /// </summary>
        public bool AddOrUpdate(string loginId, string pwd, int type, int length, string split)
        {
            SqlParameter[] pms = { SqlHelperExtensions.Param("@ID", loginId), SqlHelperExtensions.Param("@PWD", pwd), SqlHelperExtensions.Param("@TYPE", type),
                SqlHelperExtensions.Param("@LEN", length), SqlHelperExtensions.Param("@SPLIT", split) };
            // Rewrites every enabled account. Only when none is enabled does it insert a new
            // enabled row. For example, a table holding a single disabled row gets 0 from this
            // UPDATE, so a second, enabled row is added and the disabled one stays.
            if (database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SMS_SETTING SET SMS_LOGINID = @ID, SMS_LOGINPWD = @PWD, SMS_TYPE = @TYPE, SMS_BATCH_LENGTH = @LEN, SMS_SPLIT = @SPLIT WHERE SMS_ENABLE = 1", pms) > 0)
            {
                return true;
            }
            return database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO SMS_SETTING (SMS_LOGINID, SMS_LOGINPWD, SMS_TYPE, SMS_ENABLE, SMS_BATCH_LENGTH, SMS_SPLIT) VALUES (@ID, @PWD, @TYPE, 1, @LEN, @SPLIT)",
                SqlHelperExtensions.Param("@ID", loginId), SqlHelperExtensions.Param("@PWD", pwd), SqlHelperExtensions.Param("@TYPE", type),
                SqlHelperExtensions.Param("@LEN", length), SqlHelperExtensions.Param("@SPLIT", split)) > 0;
        }
    }
}
