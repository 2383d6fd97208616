/*
 * Tracks login sessions in the USER_ONLINE table by building SQL text that embeds the current
 * local time as yyyy-MM-dd HH:mm:ss. Each user has one row holding a last-active time, a session
 * GUID and a logout flag. Login deletes any old row and inserts a new one, activity refreshes the
 * timestamp, and a forced exit sets the flag to 1. A user counts as online when the flag is 0 and
 * the seconds since last activity are at most TimeoutSpan. All instances share the static database
 * helper, while each instance keeps its own timeout.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 用户在线操作类
    /// </summary>
    public class OnlineManagerDA
    {
        /// <summary>
        /// Static, so every OnlineManagerDA instance issues its queries through this one helper.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Fills a fresh table passed by ref, so each call returns a new DataTable that shares no
        /// rows with earlier results.
        /// </summary>
        private DataTable GetDataTable(string strSQL)
        {
            DataTable tbl = new DataTable();
            database.LoadData(strSQL, ref tbl);
            return tbl;
        }

        /// <summary>
        /// Instance field with a default of 60 seconds; the queries read it directly rather than
        /// through the property.
        /// </summary>
        private int _TimeoutSpan = 60;		// 用户操作超时检测时长，以秒计算

        /// <summary>
        /// 用户操作超时检测时长，最低为60秒
        /// </summary>
        public int TimeoutSpan
        {
            get { return this._TimeoutSpan; }
            set
            {
                // Clamps to a floor of 60: setting 30 stores 60, while setting 90 stores 90.
                if (value < 60) this._TimeoutSpan = 60;
                else    this._TimeoutSpan = value;
            }
        }

        /// <summary>
        /// 获取当前已登录系统的用户计数
        /// </summary>
        /// <returns>已登录系统的用户计数</returns>
        public int GetLoginedCount()
        {
            // Cleanup runs first, so rows idle longer than the timeout are deleted whatever their
            // logout flag, including force-exited ones.
            this.RemoveUselessUser();		// 先清理无用用户

            int cnt = 0;
            // DateDiff(ss, last, now) gives the idle seconds: with the default 60, a user last
            // active 45 s ago is counted and one idle 61 s is not. A Count query always yields one
            // row, so Rows[0] exists.
            string strSQL = "Select Count(User_ID) as LoginedCnt From USER_ONLINE Where USER_ISLOGOUT=0 And DateDiff(ss,USER_LastActiveTime,'"
                + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')<=" + this._TimeoutSpan.ToString();		// Oracle该函数有区别
            DataTable tbl = GetDataTable(strSQL);
            DataRow row = tbl.Rows[0];
            cnt = Convert.ToInt32(row["LoginedCnt"]);
            return cnt;
        }

        /// <summary>
        /// 判断指定用户是否已登录系统
        /// </summary>
        /// <param name="UserID">用户帐号</param>
        /// <returns>true:已登录，false:未登录(可能是超时，或之前没登录过)</returns>
        public bool IsLogined(string UserID)
        {
            string strSQL = "Select * From USER_ONLINE Where USER_ISLOGOUT=0 And USER_ID='{0}' And DateDiff(ss,USER_LastActiveTime,'"
                + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')<=" + this._TimeoutSpan.ToString();		// Oracle该函数有区别
            // Doubling quotes turns O'Neil into O''Neil, and Trim makes " bob " match bob. Because
            // this runs after the time was concatenated, only {0} is left for Format to fill.
            UserID = UserID.Replace("'", "''").Trim();		// 防止SQL注入式攻击
            strSQL = string.Format(strSQL, UserID);
            DataTable tbl = GetDataTable(strSQL);
            if (tbl.Rows.Count > 0) return true;
            else return false;
        }

        /// <summary>
        /// 插入登录状态信息
        /// </summary>
        /// <param name="UserID">用户帐号</param>
        /// <returns>新生成的登录会话ID</returns>
        public string InsertLoginedStatus(string UserID)
        {
            // Passes the raw id, because RemoveLoginedUser does its own quote doubling. Deleting
            // first keeps at most one row per user, so GetLoginGuid returns this new GUID.
            this.RemoveLoginedUser(UserID);
            string strSQL = "Insert USER_ONLINE (User_ID,USER_LastActiveTime,USER_GUID) values('{0}','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','{1}')";
            UserID = UserID.Replace("'", "''").Trim();		// 防止SQL注入式攻击
            string guid = Guid.NewGuid().ToString();		// 生成GUID
            strSQL = string.Format(strSQL, UserID, guid);
            database.ExecuteNonquery(strSQL);
            return guid;
        }

        /// <summary>
        /// 用户登录时获取该用户的登录会话GUID
        /// </summary>
        /// <param name="UserID">用户帐号</param>
        /// <returns>该用户的登录会话GUID字串，若为String.Empty则表示不存在</returns>
        public string GetLoginGuid(string UserID)
        {
            string strSQL = "Select USER_GUID From USER_ONLINE Where USER_ID='{0}'";
            UserID = UserID.Replace("'", "''").Trim();		// 防止SQL注入式攻击
            strSQL = string.Format(strSQL, UserID);

            DataTable tbl = GetDataTable(strSQL);
            // Has no filter on the flag or the time, so a force-exited or timed-out row still
            // yields its GUID until that row is deleted.
            if (tbl.Rows.Count > 0)
            {
                DataRow row = tbl.Rows[0];
                return row["USER_GUID"].ToString();
            }
            else return string.Empty;
        }

        /// <summary>
        /// 刷新用户在线状态
        /// </summary>
        /// <param name="UserID">用户帐号</param>
        /// <returns>true:操作成功；false:操作失败</returns>
        public bool RefreshLoginedStatus(string UserID)
        {
            // Only rows with flag 0 are touched, so a force-exited session is not revived. Returns
            // true even when no row matches, and exceptions propagate to the caller.
            string strSQL = "Update USER_ONLINE Set USER_LastActiveTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                + "' Where USER_ISLOGOUT=0 And USER_ID='{0}'";
            UserID = UserID.Replace("'", "''").Trim();		// 防止SQL注入式攻击
            strSQL = string.Format(strSQL, UserID);
            database.ExecuteNonquery(strSQL);
            return true;
        }

        /// <summary>
        /// 获取当前已登录系统的用户列表
        /// </summary>
        /// <returns>当前已登录系统的用户列表(包括超时用户)</returns>
        public DataTable GetLoginedUsers()
        {
            // Applies no time filter, so idle users stay listed until RemoveUselessUser deletes
            // them.
            string strSQL = "Select User_ID,USER_LastActiveTime from USER_ONLINE Where USER_ISLOGOUT=0";
            return GetDataTable(strSQL);
        }

        /// <summary>
        /// 从在线用户列表中删除指定用户
        /// </summary>
        /// <param name="UserID">用户帐号</param>
        /// <returns>true:操作成功，false:操作失败</returns>
        public bool RemoveLoginedUser(string UserID)
        {
            string strSQL = "Delete From USER_ONLINE Where USER_ID='{0}'";
            UserID = UserID.Replace("'", "''").Trim();		// 防止SQL注入式攻击
            strSQL = string.Format(strSQL, UserID);
            database.ExecuteNonquery(strSQL);
            return true;
        }

        /// <summary>
        /// 强制指定用户退出
        /// </summary>
        /// <param name="UserID">用户帐号</param>
        /// <returns>true:操作成功，false:操作失败</returns>
        public bool ForceExitLoginedUser(string UserID)
        {
            // Any database exception is swallowed and reported as false.
            try
            {
                string strSQL = "Update USER_ONLINE Set USER_ISLOGOUT=1 Where USER_ID='{0}'";
                UserID = UserID.Replace("'", "''").Trim();		// 防止SQL注入式攻击
                strSQL = string.Format(strSQL, UserID);
                database.ExecuteNonquery(strSQL);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// 强制指定用户退出
        /// </summary>
        /// <param name="UserID">用户帐号</param>
        /// <param name="KeepGuid">登录会话GUID(未使用)</param>
        /// <returns>true:操作成功，false:操作失败</returns>
        public bool ForceExitLoginedUser(string UserID, string KeepGuid)
        {
            try
            {
                // Behaves the same as the single-argument overload: every row of this user is
                // flagged, whatever the GUID.
                string strSQL = "Update USER_ONLINE Set USER_ISLOGOUT=1 Where USER_ID='{0}'";
                UserID = UserID.Replace("'", "''").Trim();		// 防止SQL注入式攻击
                strSQL = string.Format(strSQL, UserID);
                database.ExecuteNonquery(strSQL);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// 用户是否被强制退出
        /// </summary>
        /// <param name="UserID">用户帐号</param>
        /// <returns>true:已被强制退出，false:未被强制退出或查询失败</returns>
        public bool IsForcedExit(string UserID)
        {
            try
            {
                // The flagged row lasts until the user logs in again, which deletes the row, or
                // until cleanup removes it once it has been idle longer than the timeout.
                string strSQL = "Select USER_LastActiveTime From USER_ONLINE Where USER_ID='{0}' And USER_ISLOGOUT=1";
                UserID = UserID.Replace("'", "''").Trim();		// 防止SQL注入式攻击
                strSQL = string.Format(strSQL, UserID);
                DataTable tbl = GetDataTable(strSQL);
                if (tbl.Rows.Count > 0) return true;
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// 清除所有无用的登录用户
        /// </summary>
        private void RemoveUselessUser()
        {
            try
            {
                // Deletes idle rows regardless of the logout flag. Failures are ignored so that
                // GetLoginedCount still runs its count.
                string strSQL = "Delete From USER_ONLINE Where DateDiff(ss,USER_LastActiveTime,'"
                    + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')>" + this._TimeoutSpan.ToString();		// Oracle该函数有区别
                database.ExecuteNonquery(strSQL);
            }
            catch
            { ; }
        }
    }
}
