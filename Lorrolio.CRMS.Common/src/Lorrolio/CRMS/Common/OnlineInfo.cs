/*
 * Reads and updates the online registration row in ONLINE_REG and appends visit entries to
 * ONLINE_REG_HISTORY. Both lookups go through GetModel, which maps the first matching row to an
 * OnlineReg or returns null. The update and insert methods each send a single parameterized
 * statement through the shared SqlHelper instance. ApplyRegister rewrites only the company,
 * contact and admin-account columns of the row matching the model's access index.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// 在线版注册信息（ONLINE_REG）与访问记录（ONLINE_REG_HISTORY）
    /// </summary>
    public class OnlineInfo
    {
        /// <summary>
        /// The {0} slot receives the column name chosen by GetModel's callers; only the value
        /// travels as a parameter.
        /// </summary>
        private const string SELECT_SQL = "SELECT * FROM ONLINE_REG WHERE {0} = @Value";
        private const string LOGIN_SQL = "UPDATE ONLINE_REG SET OR_LAST_LOGIN_DT = @OR_LAST_LOGIN_DT WHERE OR_ACCESS_INDEX = @OR_ACCESS_INDEX";
        private const string HISTORY_SQL = "INSERT INTO ONLINE_REG_HISTORY (OR_ACCESS_INDEX, ORH_TYPE, ORH_DT) VALUES (@OR_ACCESS_INDEX, @ORH_TYPE, @ORH_DT)";
        // 申请注册只提交公司资料，版本、状态、到期日不变
        private const string APPLY_SQL = "UPDATE ONLINE_REG SET OR_COMPANY_NM = @OR_COMPANY_NM, OR_CONTACT = @OR_CONTACT, OR_TEL = @OR_TEL, OR_FAX = @OR_FAX, "
            + "OR_ZIP = @OR_ZIP, OR_EMAIL = @OR_EMAIL, OR_HOMEPAGE = @OR_HOMEPAGE, OR_ADDR = @OR_ADDR, OR_REG_INIT_FG = @OR_REG_INIT_FG, "
            + "OR_LOGIN_NM = @OR_LOGIN_NM, OR_LOGIN_PWD = @OR_LOGIN_PWD, OR_APPLY_DT = @OR_APPLY_DT WHERE OR_ACCESS_INDEX = @OR_ACCESS_INDEX";

        /// <summary>
        /// 按访问标识取注册信息，没有则返回 null
        /// </summary>
        public static OnlineReg GetOnlineRegInfo(string accessIndex)
        {
            return GetModel("OR_ACCESS_INDEX", accessIndex);
        }

        /// <summary>
        /// 按电子邮件取注册信息，没有则返回 null
        /// </summary>
        public static OnlineReg GetOnlineRegInfoByEmail(string email)
        {
            return GetModel("OR_EMAIL", email);
        }

        /// <summary>
        /// 记下登录时间
        /// </summary>
        public static void UpdateLoginInfo(string accessIndex, DateTime loginTime)
        {
            // A null index is sent as DBNull because a SqlParameter whose Value is null counts as
            // not supplied, and the command fails.
            SqlHelper.GetInstance().ExecuteNonqueryWithParam(LOGIN_SQL,
                new SqlParameter("@OR_LAST_LOGIN_DT", loginTime), new SqlParameter("@OR_ACCESS_INDEX", (object)accessIndex ?? DBNull.Value));
        }

        /// <summary>
        /// 记一笔访问记录（type 6 为访问系统）
        /// </summary>
        public static void InsertOnlineRegisterHistory(string accessIndex, int type)
        {
            // ORH_DT comes from the web server's local clock, not the database clock.
            SqlHelper.GetInstance().ExecuteNonqueryWithParam(HISTORY_SQL,
                new SqlParameter("@OR_ACCESS_INDEX", (object)accessIndex ?? DBNull.Value), new SqlParameter("@ORH_TYPE", type), new SqlParameter("@ORH_DT", DateTime.Now));
        }

        /// <summary>
        /// 提交注册申请（公司资料、是否清空数据、管理员帐号）
        /// </summary>
        public static bool ApplyRegister(OnlineReg model)
        {
            // Returns true when at least one row was updated. An access index that matches no row
            // gives false without an error.
            return SqlHelper.GetInstance().ExecuteNonqueryWithParam(APPLY_SQL,
                Param("@OR_COMPANY_NM", model.OR_COMPANY_NM), Param("@OR_CONTACT", model.OR_CONTACT), Param("@OR_TEL", model.OR_TEL),
                Param("@OR_FAX", model.OR_FAX), Param("@OR_ZIP", model.OR_ZIP), Param("@OR_EMAIL", model.OR_EMAIL),
                Param("@OR_HOMEPAGE", model.OR_HOMEPAGE), Param("@OR_ADDR", model.OR_ADDR), Param("@OR_REG_INIT_FG", model.OR_REG_INIT_FG),
                Param("@OR_LOGIN_NM", model.OR_LOGIN_NM), Param("@OR_LOGIN_PWD", model.OR_LOGIN_PWD), Param("@OR_APPLY_DT", DateTime.Now),
                Param("@OR_ACCESS_INDEX", model.OR_ACCESS_INDEX)) > 0;
        }

        private static OnlineReg GetModel(string column, string value)
        {
            // A null or empty value returns null without a query.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            DataSet ds = new DataSet();
            SqlHelper.GetInstance().LoadDataWithParam(string.Format(SELECT_SQL, column), ds, "ONLINE_REG", new SqlParameter("@Value", value));
            // No match gives null. With several matches, such as two registrations sharing an
            // email, only the first row returned is used, and the query has no ORDER BY.
            if (ds.Tables["ONLINE_REG"].Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = ds.Tables["ONLINE_REG"].Rows[0];
            OnlineReg model = new OnlineReg();
            model.OR_ACCESS_INDEX = dr["OR_ACCESS_INDEX"].ToString();
            // Convert.ToInt32 throws InvalidCastException on DBNull, so OR_VER_CD, OR_STATUS_CD
            // and OR_EMAIL_ActiveStatus must be non-null. The nullable columns below are checked
            // first.
            model.OR_VER_CD = Convert.ToInt32(dr["OR_VER_CD"]);
            model.OR_STATUS_CD = Convert.ToInt32(dr["OR_STATUS_CD"]);
            // DBNull.ToString() is the empty string, so NULL text columns map to "".
            model.OR_COMPANY_NM = dr["OR_COMPANY_NM"].ToString();
            model.OR_USER_COUNT = dr["OR_USER_COUNT"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["OR_USER_COUNT"]);
            model.OR_EXPIRY = dr["OR_EXPIRY"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["OR_EXPIRY"]);
            model.OR_EMAIL_ActiveStatus = Convert.ToInt32(dr["OR_EMAIL_ActiveStatus"]);
            model.OR_CONTACT = dr["OR_CONTACT"].ToString();
            model.OR_TEL = dr["OR_TEL"].ToString();
            model.OR_FAX = dr["OR_FAX"].ToString();
            model.OR_ZIP = dr["OR_ZIP"].ToString();
            model.OR_EMAIL = dr["OR_EMAIL"].ToString();
            model.OR_HOMEPAGE = dr["OR_HOMEPAGE"].ToString();
            model.OR_ADDR = dr["OR_ADDR"].ToString();
            // A NULL flag maps to false.
            model.OR_REG_INIT_FG = dr["OR_REG_INIT_FG"] != DBNull.Value && Convert.ToBoolean(dr["OR_REG_INIT_FG"]);
            model.OR_LOGIN_NM = dr["OR_LOGIN_NM"].ToString();
            model.OR_LOGIN_PWD = dr["OR_LOGIN_PWD"].ToString();
            return model;
        }
    }
}
