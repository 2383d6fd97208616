using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Protection;

namespace Lorrolio.CRMS.DAL.Protection
{
    /// <summary>
    /// 数据访问类 USER_LOCK (用户加密锁)
    /// </summary>
    public class LockDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按加密锁ID取加密锁，没有时返回null
        /// </summary>
        public Lock GetLock(string idHeight, string idLow)
        {
            string sql = @"SELECT L.*, E.EMP_NAME FROM USER_LOCK L LEFT JOIN USERS U ON U.USER_ID = L.UL_USER_NAME
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = U.USER_EMP_KEY WHERE L.UL_ID_HEIGHT = @UL_ID_HEIGHT AND L.UL_ID_LOW = @UL_ID_LOW";
            SqlParameter[] pms = { new SqlParameter("@UL_ID_HEIGHT", SqlDbType.NVarChar, 8), new SqlParameter("@UL_ID_LOW", SqlDbType.NVarChar, 8) };
            pms[0].Value = (object)idHeight ?? DBNull.Value;
            pms[1].Value = (object)idLow ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            Lock model = new Lock();
            model.IdHeight = Method.FixToString(row["UL_ID_HEIGHT"]);
            model.IdLow = Method.FixToString(row["UL_ID_LOW"]);
            model.UserName = Method.FixToString(row["UL_USER_NAME"]);
            model.UserEmployeeName = Method.FixToString(row["EMP_NAME"]);
            model.ReadPasswordHeight = Method.FixToString(row["UL_READ_PWD_HEIGHT"]);
            model.ReadPasswordLow = Method.FixToString(row["UL_READ_PWD_LOW"]);
            model.WritePasswordHeight = Method.FixToString(row["UL_WRITE_PWD_HEIGHT"]);
            model.WritePasswordLow = Method.FixToString(row["UL_WRITE_PWD_LOW"]);
            model.IsActive = row["UL_ACTIVE_FG"] != DBNull.Value && Convert.ToBoolean(row["UL_ACTIVE_FG"]);
            return model;
        }
    }
}
