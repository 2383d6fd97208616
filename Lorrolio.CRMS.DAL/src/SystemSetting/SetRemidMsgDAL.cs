/*
 * Reads reminder templates and per-class reminder flags from SET_REMID_MSG, and reads and saves
 * the company's outgoing mail server in Mail_Setting. Every read goes through Load, and each
 * getter treats a table that was not loaded the same as an empty one, returning null or 0. The
 * mail server is handled through enabled rows: reads take the first enabled row, updates rewrite
 * all enabled rows, and adding inserts another enabled row without disabling the existing ones.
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
    /// 数据访问类：提醒消息模板与开关 (SET_REMID_MSG)、公司发信服务器 (Mail_Setting)
    /// </summary>
    public class SetRemidMsgDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Passes the parameters straight to LoadData and returns dt as LoadData left it, possibly
        /// null.
        /// </summary>
        private static DataTable Load(string sql, params SqlParameter[] pms)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }

        /// <summary>
        /// 按模板类别取提醒消息模板，没有时返回null
        /// </summary>
        public SetRemidMsg GetMsgModel(int classId)
        {
            // TOP 1 means that if a class ID appears more than once, only one of its rows is
            // mapped.
            DataTable dt = Load("SELECT TOP 1 SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet FROM SET_REMID_MSG WHERE SS_Class_ID = @SS_Class_ID",
                Param("@SS_Class_ID", classId));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            SetRemidMsg model = new SetRemidMsg();
            model.SS_Mail_SubjectTemplet = Method.FixToString(row["SS_Mail_SubjectTemplet"]);
            model.SS_Mail_BodyTemplet = Method.FixToString(row["SS_Mail_BodyTemplet"]);
            model.SS_SMS_Templet = Method.FixToString(row["SS_SMS_Templet"]);
            return model;
        }

        /// <summary>
        /// 模板类别的邮件提醒标记 (1 提醒，0 不提醒，2 不支持)，没有该类别时为0
        /// </summary>
        public int GetMailFlag(int classId)
        {
            DataTable dt = Load("SELECT SS_Mail_FG FROM SET_REMID_MSG WHERE SS_Class_ID = @SS_Class_ID", Param("@SS_Class_ID", classId));
            // A class that does not exist returns 0, the same value as "do not remind", so callers
            // cannot tell the two apart.
            return dt == null || dt.Rows.Count == 0 ? 0 : Method.FixToInt(dt.Rows[0]["SS_Mail_FG"]);
        }

        /// <summary>
        /// 模板类别的短信提醒标记 (1 提醒，0 不提醒，2 不支持)，没有该类别时为0
        /// </summary>
        public int GetSMSFlag(int classId)
        {
            DataTable dt = Load("SELECT SS_SMS_FG FROM SET_REMID_MSG WHERE SS_Class_ID = @SS_Class_ID", Param("@SS_Class_ID", classId));
            return dt == null || dt.Rows.Count == 0 ? 0 : Method.FixToInt(dt.Rows[0]["SS_SMS_FG"]);
        }

        /// <summary>
        /// 取启用的公司发信服务器，没有时返回null
        /// </summary>
        public MailSetting GetMailSetting()
        {
            // MAILINFO_INTERVAL comes from a subquery on SYS_INFO with a fixed SYS_ID, so it is
            // NULL when that SYS_INFO row is missing.
            DataTable dt = Load("SELECT TOP 1 DISPLAYNAME, HOST, PORT, LOGIN, PASSOWORD, REPLYADDRESS, (SELECT TOP 1 SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 24) MAILINFO_INTERVAL FROM Mail_Setting WHERE ENABLE = 1");
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            MailSetting model = new MailSetting();
            model.DISPLAYNAME = Method.FixToString(row["DISPLAYNAME"]);
            model.HOST = Method.FixToString(row["HOST"]);
            model.PORT = Method.FixToInt(row["PORT"]);
            model.LOGIN = Method.FixToString(row["LOGIN"]);
            model.PASSOWORD = Method.FixToString(row["PASSOWORD"]);
            model.REPLYADDRESS = Method.FixToString(row["REPLYADDRESS"]);
            model.Interval = Method.FixToInt(row["MAILINFO_INTERVAL"]);
            return model;
        }
            /// <summary>
        /// 修改启用的公司发信服务器
        /// </summary>
        public bool UpdateMailSetting(MailSetting model)
        {
            // Changes only enabled rows; with none enabled it returns false and inserts nothing,
            // which is the case AddMailSetting covers.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE Mail_Setting SET DISPLAYNAME = @DISPLAYNAME, HOST = @HOST, PORT = @PORT,
 LOGIN = @LOGIN, PASSOWORD = @PASSOWORD, REPLYADDRESS = @REPLYADDRESS WHERE ENABLE = 1", MailParams(model)) > 0;
        }

        /// <summary>
        /// 新增公司发信服务器并启用
        /// </summary>
        public bool AddMailSetting(MailSetting model)
        {
            SqlParameter[] pms = MailParams(model);
            // Array.Resize copies the six shared parameters into a new array one slot longer, and
            // the last slot takes the key.
            Array.Resize(ref pms, pms.Length + 1);
            // The "N" format gives a GUID as 32 hex digits without hyphens; the first 18 of them
            // become the new MAILINFO_KEY.
            pms[pms.Length - 1] = Param("@MAILINFO_KEY", Guid.NewGuid().ToString("N").Substring(0, 18));
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO Mail_Setting (MAILINFO_KEY, DISPLAYNAME, HOST, PORT, LOGIN, PASSOWORD, ENABLE, REPLYADDRESS)
 VALUES (@MAILINFO_KEY, @DISPLAYNAME, @HOST, @PORT, @LOGIN, @PASSOWORD, 1, @REPLYADDRESS)", pms) > 0;
        }

        private static SqlParameter[] MailParams(MailSetting model)
        {
            // Builds a new array on every call, so growing it in AddMailSetting never affects
            // another command.
            return new SqlParameter[] { Param("@DISPLAYNAME", model.DISPLAYNAME), Param("@HOST", model.HOST), Param("@PORT", model.PORT),
                Param("@LOGIN", model.LOGIN), Param("@PASSOWORD", model.PASSOWORD), Param("@REPLYADDRESS", model.REPLYADDRESS) };
        }
            /// <summary>
        /// 全部提醒消息的邮件、短信提醒标记 (1 提醒，0 不提醒，2 不支持)
        /// </summary>
        public DataTable GetAllRemidMsg()
        {
            // The flag columns are returned as SS_MAIL_FG and SS_SMS_FG, the names UpdateRemidMsg
            // reads, so this table can be edited and passed straight back.
            return Load("SELECT SS_Class_ID, SS_Class_Name, SS_Mail_FG AS SS_MAIL_FG, SS_SMS_FG AS SS_SMS_FG FROM SET_REMID_MSG ORDER BY SS_Class_ID");
        }

        /// <summary>
        /// 逐行保存邮件、短信提醒标记
        /// </summary>
        public bool UpdateRemidMsg(DataTable dt)
        {
            // Every row is sent and each affected count ignored, so the method returns true even
            // when a class ID matches nothing. No transaction spans the loop.
            foreach (DataRow dr in dt.Rows)
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SET_REMID_MSG SET SS_Mail_FG = @MAIL, SS_SMS_FG = @SMS WHERE SS_Class_ID = @ID",
                    Param("@MAIL", dr["SS_MAIL_FG"]), Param("@SMS", dr["SS_SMS_FG"]), Param("@ID", dr["SS_Class_ID"]));
            }
            return true;
        }
    }
}
