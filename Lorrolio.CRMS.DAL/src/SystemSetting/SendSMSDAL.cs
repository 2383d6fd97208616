/*
 * Supports sending SMS messages. GetSMSSetting supplies the enabled gateway account. After a send,
 * AddRecord stores the message with its outcome status, and AddLog stores the gateway's reply
 * text. Both writes ignore the affected row count and return nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类：短信帐号 (SMS_SETTING)、短信记录 (SMS_RECORD)、短信日志 (SMS_LOG)
    /// </summary>
    public class SendSMSDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 取启用的短信帐号 (SMS_LOGINID, SMS_LOGINPWD, SMS_TYPE)，没有时返回null
        /// </summary>
        public DataRow GetSMSSetting()
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT TOP 1 SMS_LOGINID, SMS_LOGINPWD, SMS_TYPE FROM SMS_SETTING WHERE SMS_ENABLE = 1", ref dt);
            // If several accounts are enabled, TOP 1 without ORDER BY returns whichever one the
            // server reads first; if none is enabled, the result is null.
            return dt == null || dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        /// <summary>
        /// 记录一条短信 (SMS_STATUS_CD 1 已发送，0 发送失败)
        /// </summary>
        public void AddRecord(SMSRecord model, int status)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO SMS_RECORD (SMS_TO, SMS_CONTENT, SMS_CCM_KEY, SMS_CUST_KEY, SMS_CREATE_DATE, SMS_SEND_DT, SMS_CREATOR, SMS_STATUS_CD)
 VALUES (@SMS_TO, @SMS_CONTENT, @SMS_CCM_KEY, @SMS_CUST_KEY, @SMS_CREATE_DATE, @SMS_SEND_DT, @SMS_CREATOR, @SMS_STATUS_CD)",
                Param("@SMS_TO", model.SMS_TO), Param("@SMS_CONTENT", model.SMS_CONTENT), Param("@SMS_CCM_KEY", model.SMS_CCM_KEY),
                Param("@SMS_CUST_KEY", model.SMS_CUST_KEY), Param("@SMS_CREATE_DATE", model.SMS_CREATE_DATE == DateTime.MinValue ? (object)DBNull.Value : model.SMS_CREATE_DATE),
                Param("@SMS_SEND_DT", model.SMS_SEND_DT == DateTime.MinValue ? (object)DBNull.Value : model.SMS_SEND_DT), Param("@SMS_CREATOR", model.SMS_CREATOR), Param("@SMS_STATUS_CD", status));
        }

        /// <summary>
        /// 记录短信网关的应答
        /// </summary>
        public void AddLog(string phoneNo, string content, string empNo, string result)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text,
                "INSERT INTO SMS_LOG (SMS_PHONE_NO, SMS_CONTENT, SMS_SEND_TIME, SMS_EMP_NO, SMS_RESULT) VALUES (@SMS_PHONE_NO, @SMS_CONTENT, @SMS_SEND_TIME, @SMS_EMP_NO, @SMS_RESULT)",
                Param("@SMS_PHONE_NO", phoneNo), Param("@SMS_CONTENT", content), Param("@SMS_SEND_TIME", DateTime.Now),
                Param("@SMS_EMP_NO", empNo), Param("@SMS_RESULT", result));
        }
    }
}
