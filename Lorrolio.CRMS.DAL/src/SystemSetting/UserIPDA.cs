/*
 * Reads and writes USER_IP rows and maps a row to the UserIP entity by hand. A lookup by user
 * returns a raw table; a lookup by IP_ID returns a filled entity or null. Add and Update replace
 * unset maintenance dates with the current time, and Update never touches the owner or creation
 * fields.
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
    /// 数据访问类 USER_IP (用户允许登录的IP)
    /// </summary>
    public class UserIPDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 取用户的登录IP设置
        /// </summary>
        public DataTable Get(string userId)
        {
            // Built by hand as NVarChar(20) so that a null userId is sent as DBNull; IP_USER_ID =
            // NULL matches nothing, so that call returns an empty table. SqlClient trims a value
            // longer than the declared size to 20 characters before sending it.
            SqlParameter[] pms = { new SqlParameter("@IP_USER_ID", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)userId ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM USER_IP WHERE IP_USER_ID = @IP_USER_ID ORDER BY IP_ID", ref dt, pms);
            return dt;
        }

        /// <summary>
        /// 按编号取一条设置，没有时返回null
        /// </summary>
        public UserIP Get(int id)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT * FROM USER_IP WHERE IP_ID = @IP_ID", ref dt, Param("@IP_ID", id));
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            // Each indexer below throws if the row lacks that column, so the table must keep all
            // of these columns under these names.
            DataRow row = dt.Rows[0];
            UserIP model = new UserIP();
            model.IP_ID = Method.FixToInt(row["IP_ID"]);
            model.IP_USER_ID = Method.FixToString(row["IP_USER_ID"]);
            model.IP_TYPE_CD = Method.FixToShort(row["IP_TYPE_CD"]);
            model.IP_VAL_START = Method.FixToString(row["IP_VAL_START"]);
            model.IP_VAL_END = Method.FixToString(row["IP_VAL_END"]);
            model.IP_CREATE_BY = Method.FixToString(row["IP_CREATE_BY"]);
            model.IP_CREATE_DT = Method.FixToDateTime(row["IP_CREATE_DT"]);
            model.IP_LAST_MAINT_BY = Method.FixToString(row["IP_LAST_MAINT_BY"]);
            model.IP_LAST_MAINT_DT = Method.FixToDateTime(row["IP_LAST_MAINT_DT"]);
            return model;
        }

        /// <summary>
        /// COUNT(1) always returns one row, so reading Rows[0][0] needs no empty check.
        /// </summary>
        public bool Exist(int id)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM USER_IP WHERE IP_ID = @IP_ID", ref dt, Param("@IP_ID", id));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// DateTime.MinValue marks an unset date; each such date gets its own DateTime.Now. IP_ID
        /// is not sent. The result is true when a row was inserted.
        /// </summary>
        public bool Add(UserIP model)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO USER_IP (IP_USER_ID, IP_TYPE_CD, IP_VAL_START, IP_VAL_END, IP_CREATE_BY, IP_CREATE_DT, IP_LAST_MAINT_BY, IP_LAST_MAINT_DT)
 VALUES (@IP_USER_ID, @IP_TYPE_CD, @IP_VAL_START, @IP_VAL_END, @IP_CREATE_BY, @IP_CREATE_DT, @IP_LAST_MAINT_BY, @IP_LAST_MAINT_DT)",
                Param("@IP_USER_ID", model.IP_USER_ID), Param("@IP_TYPE_CD", model.IP_TYPE_CD), Param("@IP_VAL_START", model.IP_VAL_START), Param("@IP_VAL_END", model.IP_VAL_END),
                Param("@IP_CREATE_BY", model.IP_CREATE_BY), Param("@IP_CREATE_DT", model.IP_CREATE_DT == DateTime.MinValue ? DateTime.Now : model.IP_CREATE_DT),
                Param("@IP_LAST_MAINT_BY", model.IP_LAST_MAINT_BY), Param("@IP_LAST_MAINT_DT", model.IP_LAST_MAINT_DT == DateTime.MinValue ? DateTime.Now : model.IP_LAST_MAINT_DT)) > 0;
        }

        /// <summary>
        /// The SET list leaves out IP_USER_ID and both creation fields, so only the type, the range
        /// and the maintenance fields change. The result is false when IP_ID matches no row.
        /// </summary>
        public bool Update(UserIP model)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"UPDATE USER_IP SET IP_TYPE_CD = @IP_TYPE_CD, IP_VAL_START = @IP_VAL_START, IP_VAL_END = @IP_VAL_END,
 IP_LAST_MAINT_BY = @IP_LAST_MAINT_BY, IP_LAST_MAINT_DT = @IP_LAST_MAINT_DT WHERE IP_ID = @IP_ID",
                Param("@IP_TYPE_CD", model.IP_TYPE_CD), Param("@IP_VAL_START", model.IP_VAL_START), Param("@IP_VAL_END", model.IP_VAL_END),
                Param("@IP_LAST_MAINT_BY", model.IP_LAST_MAINT_BY), Param("@IP_LAST_MAINT_DT", model.IP_LAST_MAINT_DT == DateTime.MinValue ? DateTime.Now : model.IP_LAST_MAINT_DT),
                Param("@IP_ID", model.IP_ID)) > 0;
        }

        /// <summary>
        /// Only model.IP_ID is read; the other fields play no part.
        /// </summary>
        public bool Delete(UserIP model)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_IP WHERE IP_ID = @IP_ID", Param("@IP_ID", model.IP_ID)) > 0;
        }
    }
}
