/*
 * Stores and looks up USER_LOCK rows. Each row is identified by a high and low ID pair and bound
 * to a user name, and carries read and write password halves and an active flag. Every read joins
 * USERS and EMPLOYEE so the lock also carries the bound user's employee name, and ToModel maps all
 * reads the same way. Add, Update and Delete report whether a row was affected, and GetLocks pages
 * in memory over the full ordered list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Protection;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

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
            // Both LEFT JOINs keep locks whose user or employee row is missing; EMP_NAME is then
            // null.
            string sql = @"SELECT L.*, E.EMP_NAME FROM USER_LOCK L LEFT JOIN USERS U ON U.USER_ID = L.UL_USER_NAME
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = U.USER_EMP_KEY WHERE L.UL_ID_HEIGHT = @UL_ID_HEIGHT AND L.UL_ID_LOW = @UL_ID_LOW";
            // The ID halves are typed as nvarchar(8) here, unlike the other lookups that use the
            // generic Param helper. A null half is sent as NULL, which matches no row under an
            // equality comparison with the usual ANSI NULL setting.
            SqlParameter[] pms = { new SqlParameter("@UL_ID_HEIGHT", SqlDbType.NVarChar, 8), new SqlParameter("@UL_ID_LOW", SqlDbType.NVarChar, 8) };
            pms[0].Value = (object)idHeight ?? DBNull.Value;
            pms[1].Value = (object)idLow ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // When several rows match, only the first one is mapped.
            return ToModel(dt.Rows[0]);
        }

        /// <summary>
        /// 用户绑定的加密锁，没有时返回null
        /// </summary>
        public Lock GetLock(string userName)
        {
            string sql = @"SELECT L.*, E.EMP_NAME FROM USER_LOCK L LEFT JOIN USERS U ON U.USER_ID = L.UL_USER_NAME
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = U.USER_EMP_KEY WHERE L.UL_USER_NAME = @UL_USER_NAME";
            DataTable dt = null;
            // Looks up by the bound user name. If several locks name the same user, the first row
            // returned wins.
            database.LoadData(CommandType.Text, sql, ref dt, Param("@UL_USER_NAME", userName));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            return ToModel(dt.Rows[0]);
        }

        /// <summary>
        /// UL_USER_PASSWORD is never read here, so a Lock loaded by any GetLock call carries no
        /// UserPassword.
        /// </summary>
        private static Lock ToModel(DataRow row)
        {
            Lock model = new Lock();
            model.IdHeight = Method.FixToString(row["UL_ID_HEIGHT"]);
            model.IdLow = Method.FixToString(row["UL_ID_LOW"]);
            model.UserName = Method.FixToString(row["UL_USER_NAME"]);
            model.UserEmployeeName = Method.FixToString(row["EMP_NAME"]);
            model.ReadPasswordHeight = Method.FixToString(row["UL_READ_PWD_HEIGHT"]);
            model.ReadPasswordLow = Method.FixToString(row["UL_READ_PWD_LOW"]);
            model.WritePasswordHeight = Method.FixToString(row["UL_WRITE_PWD_HEIGHT"]);
            model.WritePasswordLow = Method.FixToString(row["UL_WRITE_PWD_LOW"]);
            // A NULL active flag reads as false.
            model.IsActive = row["UL_ACTIVE_FG"] != DBNull.Value && Convert.ToBoolean(row["UL_ACTIVE_FG"]);
            return model;
        }

        /// <summary>
        /// Parameter set shared by AddLock and UpdateLock; binding is by name, so each statement
        /// uses only the names it needs.
        /// </summary>
        private static SqlParameter[] Params(Lock model)
        {
            return new SqlParameter[] {
                Param("@UL_ID_HEIGHT", model.IdHeight), Param("@UL_ID_LOW", model.IdLow), Param("@UL_USER_NAME", model.UserName),
                Param("@UL_USER_PASSWORD", model.UserPassword), Param("@UL_READ_PWD_HEIGHT", model.ReadPasswordHeight), Param("@UL_READ_PWD_LOW", model.ReadPasswordLow),
                Param("@UL_WRITE_PWD_HEIGHT", model.WritePasswordHeight), Param("@UL_WRITE_PWD_LOW", model.WritePasswordLow), Param("@UL_ACTIVE_FG", model.IsActive) };
        }

        public bool AddLock(Lock model)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO USER_LOCK (UL_ID_HEIGHT, UL_ID_LOW, UL_USER_NAME, UL_USER_PASSWORD, UL_READ_PWD_HEIGHT, UL_READ_PWD_LOW, UL_WRITE_PWD_HEIGHT, UL_WRITE_PWD_LOW, UL_ACTIVE_FG)
 VALUES (@UL_ID_HEIGHT, @UL_ID_LOW, @UL_USER_NAME, @UL_USER_PASSWORD, @UL_READ_PWD_HEIGHT, @UL_READ_PWD_LOW, @UL_WRITE_PWD_HEIGHT, @UL_WRITE_PWD_LOW, @UL_ACTIVE_FG)",
                Params(model)) > 0;
        }

        public bool UpdateLock(Lock model)
        {
            // The ID pair only selects the row and cannot be changed here. When @UL_USER_PASSWORD
            // arrives as NULL, ISNULL keeps the stored password, so a Lock read back from GetLock,
            // which has no password, can be saved without clearing it.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"UPDATE USER_LOCK SET UL_USER_NAME = @UL_USER_NAME, UL_USER_PASSWORD = ISNULL(@UL_USER_PASSWORD, UL_USER_PASSWORD),
 UL_READ_PWD_HEIGHT = @UL_READ_PWD_HEIGHT, UL_READ_PWD_LOW = @UL_READ_PWD_LOW, UL_WRITE_PWD_HEIGHT = @UL_WRITE_PWD_HEIGHT,
 UL_WRITE_PWD_LOW = @UL_WRITE_PWD_LOW, UL_ACTIVE_FG = @UL_ACTIVE_FG WHERE UL_ID_HEIGHT = @UL_ID_HEIGHT AND UL_ID_LOW = @UL_ID_LOW",
                Params(model)) > 0;
        }

        public bool DeleteLock(Lock model)
        {
            // Only the ID pair of model is used; its other fields are ignored.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM USER_LOCK WHERE UL_ID_HEIGHT = @UL_ID_HEIGHT AND UL_ID_LOW = @UL_ID_LOW",
                Param("@UL_ID_HEIGHT", model.IdHeight), Param("@UL_ID_LOW", model.IdLow)) > 0;
        }

        /// <summary>
        /// 一页加密锁 (pageIndex 从 1 起)，count 为总数
        /// </summary>
        public IList<Lock> GetLocks(int pageSize, int pageIndex, out int count)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, @"SELECT L.*, E.EMP_NAME FROM USER_LOCK L LEFT JOIN USERS U ON U.USER_ID = L.UL_USER_NAME
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = U.USER_EMP_KEY ORDER BY L.UL_ID_HEIGHT, L.UL_ID_LOW", ref dt);
            // count is the total number of locks, not the number on the returned page.
            count = dt.Rows.Count;
            List<Lock> list = new List<Lock>();
            // Pages count from 1, and a pageIndex of 0 or less is treated as page 1. For example,
            // pageSize 10 and pageIndex 3 give start 20, so rows 20 to 29 are returned, or fewer
            // on the last page.
            int start = Math.Max(pageIndex - 1, 0) * pageSize;
            for (int i = start; i < dt.Rows.Count && i < start + pageSize; i++)
            {
                list.Add(ToModel(dt.Rows[i]));
            }
            return list;
        }
    }
}
