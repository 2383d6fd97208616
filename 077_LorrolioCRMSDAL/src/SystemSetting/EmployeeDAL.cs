using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 EMPLOYEE / USERS
    /// </summary>
    public class EmployeeDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        private const string SELECT_MODEL = @"SELECT E.*, U.USER_ID, U.USER_PASSWORD, U.USER_GRP_ID, U.USER_STATE_CD, U.USER_KEY_LOGIN, U.USER_ROLE_ID,
 G.UG_GROUP_NAME, D.DEPT_NAME, R.UR_DESC
 FROM EMPLOYEE E INNER JOIN USERS U ON U.USER_EMP_KEY = E.EMP_EMP_NO
 LEFT JOIN USER_GROUP G ON G.UG_ID = U.USER_GRP_ID
 LEFT JOIN DEPT D ON D.DEPT_ID = E.EMP_DEPT_NO
 LEFT JOIN user_role R ON R.UR_ID = U.USER_ROLE_ID ";

        /// <summary>
        /// 按登录帐号取用户(含员工资料)
        /// </summary>
        public EMPLOYEE GetModelByUser(string userId)
        {
            SqlParameter[] pms = { new SqlParameter("@USER_ID", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, SELECT_MODEL + " WHERE U.USER_ID = @USER_ID AND U.USER_DEL_FG = 0", ref dt, pms);
            return DataRowToModel(dt);
        }

        /// <summary>
        /// 按员工编号取用户(含员工资料)
        /// </summary>
        public EMPLOYEE GetModel(string empNo)
        {
            SqlParameter[] pms = { new SqlParameter("@EMP_EMP_NO", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, SELECT_MODEL + " WHERE E.EMP_EMP_NO = @EMP_EMP_NO", ref dt, pms);
            return DataRowToModel(dt);
        }

        private static EMPLOYEE DataRowToModel(DataTable dt)
        {
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            EMPLOYEE model = new EMPLOYEE();
            model.USER_ID = Method.FixToString(row["USER_ID"]);
            model.USER_PASSWORD = Method.FixToString(row["USER_PASSWORD"]);
            model.USER_GRP_ID = Method.FixToInt(row["USER_GRP_ID"]);
            model.USER_GRP_NAME = Method.FixToString(row["UG_GROUP_NAME"]);
            model.USER_STATE_CD = Method.FixToInt(row["USER_STATE_CD"]);
            model.RoleID = Method.FixToString(row["USER_ROLE_ID"]);
            model.RoleName = Method.FixToString(row["UR_DESC"]);
            model.USER_KEY_LOGIN = row["USER_KEY_LOGIN"] != DBNull.Value && Convert.ToBoolean(row["USER_KEY_LOGIN"]);
            model.EMP_EMP_NO = Method.FixToString(row["EMP_EMP_NO"]);
            model.EMP_NAME = Method.FixToString(row["EMP_NAME"]);
            model.EMP_DEPT_NO = Method.FixToInt(row["EMP_DEPT_NO"]);
            model.EMP_DEPT_TEXT = Method.FixToString(row["DEPT_NAME"]);
            model.EMP_JOB_CD = Method.FixToInt(row["EMP_JOB_CD"]);
            model.EMP_SEX_CD = Method.FixToInt(row["EMP_SEX_CD"]);
            model.EMP_ETHNIC_IND_CD = Method.FixToInt(row["EMP_ETHNIC_IND_CD"]);
            model.EMP_DOB = Method.FixToDateTime(row["EMP_DOB"]);
            model.EMP_ADDR = Method.FixToString(row["EMP_ADDR"]);
            model.EMP_PHONE_NO = Method.FixToString(row["EMP_PHONE_NO"]);
            model.EMP_PHONE_EXT = Method.FixToString(row["EMP_PHONE_EXT"]);
            model.EMP_MOBILE_PHONE_NO = Method.FixToString(row["EMP_MOBILE_PHONE_NO"]);
            model.EMP_EMAIL = Method.FixToString(row["EMP_EMAIL"]);
            model.EMP_STATUS_CD = Method.FixToInt(row["EMP_STATUS_CD"]);
            model.EMP_HOMEPAGE_STYLE_CD = Method.FixToInt(row["EMP_HOMEPAGE_STYLE_CD"]);
            model.EMP_REMARK = Method.FixToString(row["EMP_REMARK"]);
            model.EMP_CREATE_BY = Method.FixToString(row["EMP_CREATE_BY"]);
            model.EMP_LST_MAINT_BY = Method.FixToString(row["EMP_LST_MAINT_BY"]);
            return model;
        }
    }
}
