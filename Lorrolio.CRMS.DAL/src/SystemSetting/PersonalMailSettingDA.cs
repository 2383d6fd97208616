/*
 * Keeps one mail-server setting per employee in PERSONAL_MAIL_SETTING, keyed by EMP_EMP_NO.
 * GetMailSetting maps a row to PersonalMailSetting and ExistMailSetting reuses it, while insert
 * and update share one parameter builder, so both send the same seven named values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 PERSONAL_MAIL_SETTING (员工个人的发信服务器)
    /// </summary>
    public class PersonalMailSettingDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 某员工的发信服务器，没有时返回null
        /// </summary>
        public PersonalMailSetting GetMailSetting(string empNo)
        {
            DataTable dt = null;
            // If several rows share the employee number, only the first is used.
            database.LoadData(CommandType.Text, "SELECT EMP_EMP_NO, DISPLAYNAME, HOST, PORT, LOGIN, PASSOWORD, REPLYADDRESS FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = @EMP_EMP_NO",
                ref dt, SqlHelperExtensions.Param("@EMP_EMP_NO", empNo));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            PersonalMailSetting model = new PersonalMailSetting();
            model.EmployeeNo = Method.FixToString(row["EMP_EMP_NO"]);
            model.DISPLAYNAME = Method.FixToString(row["DISPLAYNAME"]);
            model.HOST = Method.FixToString(row["HOST"]);
            model.PORT = Method.FixToInt(row["PORT"]);
            model.LOGIN = Method.FixToString(row["LOGIN"]);
            model.PASSOWORD = Method.FixToString(row["PASSOWORD"]);
            model.REPLYADDRESS = Method.FixToString(row["REPLYADDRESS"]);
            return model;
        }

        /// <summary>
        /// Runs the full select and is true when a row exists for empNo.
        /// </summary>
        public bool ExistMailSetting(string empNo)
        {
            return GetMailSetting(empNo) != null;
        }

        /// <summary>
        /// Nothing here looks for an existing row; ExistMailSetting gives that test, and
        /// UpdateMailSetting changes an existing row. True when a row was inserted.
        /// </summary>
        public bool AddMailSetting(PersonalMailSetting model)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO PERSONAL_MAIL_SETTING (EMP_EMP_NO, DISPLAYNAME, HOST, PORT, LOGIN, PASSOWORD, REPLYADDRESS)
 VALUES (@EMP_EMP_NO, @DISPLAYNAME, @HOST, @PORT, @LOGIN, @PASSOWORD, @REPLYADDRESS)", Params(model)) > 0;
        }

        /// <summary>
        /// EMP_EMP_NO is only the key in WHERE and is never changed; false when no row has that
        /// employee number.
        /// </summary>
        public bool UpdateMailSetting(PersonalMailSetting model)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE PERSONAL_MAIL_SETTING SET DISPLAYNAME = @DISPLAYNAME, HOST = @HOST, PORT = @PORT, LOGIN = @LOGIN,
 PASSOWORD = @PASSOWORD, REPLYADDRESS = @REPLYADDRESS WHERE EMP_EMP_NO = @EMP_EMP_NO", Params(model)) > 0;
        }

        /// <summary>
        /// Only model.EmployeeNo is used.
        /// </summary>
        public bool DeleteMailSetting(PersonalMailSetting model)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM PERSONAL_MAIL_SETTING WHERE EMP_EMP_NO = @EMP_EMP_NO",
                SqlHelperExtensions.Param("@EMP_EMP_NO", model.EmployeeNo)) > 0;
        }

        /// <summary>
        /// Every name here appears in both the insert and the update statement;
        /// SqlHelperExtensions.Param builds each SqlParameter.
        /// </summary>
        private static SqlParameter[] Params(PersonalMailSetting model)
        {
            return new SqlParameter[] { SqlHelperExtensions.Param("@EMP_EMP_NO", model.EmployeeNo), SqlHelperExtensions.Param("@DISPLAYNAME", model.DISPLAYNAME),
                SqlHelperExtensions.Param("@HOST", model.HOST), SqlHelperExtensions.Param("@PORT", model.PORT), SqlHelperExtensions.Param("@LOGIN", model.LOGIN),
                SqlHelperExtensions.Param("@PASSOWORD", model.PASSOWORD), SqlHelperExtensions.Param("@REPLYADDRESS", model.REPLYADDRESS) };
        }
    }
}
