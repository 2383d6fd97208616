/*
 * Serves two bulletin stores. GetErrandBulltins reads MY_AFFICHE, with its recipients in
 * MY_AFFICHE_READER_REL. GetModel, Add, Update, Delete and GetList work on BULLETIN, with named
 * recipients in MULTI_SELECT under class 'BULLETIN'. Both sides take read marks from
 * BULLETIN_READED, matching BR_MA_KEY against MA_KEY or BUL_KEY. BulletinReaded adds a mark at
 * most once per key and employee, DeleteBulletinReaded clears every mark for a key, and GetList
 * loads all matching rows before cutting the requested page in memory.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.Studio
{
    /// <summary>
    /// 数据访问类：公告 (MY_AFFICHE, 接收人 MY_AFFICHE_READER_REL, 已读 BULLETIN_READED；公告画面的 BULLETIN，接收人 MULTI_SELECT 'BULLETIN')
    /// </summary>
    public class BulletinDA
    {
        /// <summary>
        /// One SqlHelper from SqlHelper.GetInstance, shared by every method of this class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 员工应阅读的有效公告，新发布的在前 (MA_KEY, MA_TITLE, MA_ISSUE_DT, EMP_NAME, IS_READ)
        /// </summary>
        public DataTable GetErrandBulltins(string empNo)
        {
            // Only status 1 bulletins whose MA_EFF_DT is empty or not before today are listed, and
            // the employee must appear in MY_AFFICHE_READER_REL. @TODAY is midnight of the current
            // date, so a bulletin whose effective date is today shows for the whole day.
            string sql = @"SELECT A.MA_KEY, A.MA_TITLE, A.MA_ISSUE_DT, E.EMP_NAME,
 CASE WHEN EXISTS (SELECT 1 FROM BULLETIN_READED B WHERE B.BR_MA_KEY = A.MA_KEY AND B.BR_EMP_NO = @EMP_NO) THEN 1 ELSE 0 END AS IS_READ
 FROM MY_AFFICHE A LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = A.MA_CREATE_BY
 WHERE A.MA_STATUS_CD = 1 AND (A.MA_EFF_DT IS NULL OR A.MA_EFF_DT >= @TODAY)
 AND EXISTS (SELECT 1 FROM MY_AFFICHE_READER_REL R WHERE R.MARR_MA_KEY = A.MA_KEY AND R.MARR_EMP_NO = @EMP_NO)
 ORDER BY A.MA_ISSUE_DT DESC";
            SqlParameter[] pms = { new SqlParameter("@EMP_NO", SqlDbType.NVarChar, 20), new SqlParameter("@TODAY", SqlDbType.DateTime) };
            // A null empNo becomes DBNull, which no reader row equals, so the list comes back
            // empty.
            pms[0].Value = (object)empNo ?? DBNull.Value;
            pms[1].Value = DateTime.Now.Date;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }

        /// <summary>
        /// Loads one BULLETIN row together with its creator's name, or returns null when the key is
        /// unknown.
        /// </summary>
        public Bulletin GetModel(string key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT B.*, E.EMP_NAME FROM BULLETIN B LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = B.BUL_CREATE_BY WHERE B.BUL_KEY = @BUL_KEY",
                out dt, Param("@BUL_KEY", key));
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            Bulletin model = new Bulletin();
            model.BUL_KEY = dr["BUL_KEY"].ToString();
            model.BUL_TITLE = dr["BUL_TITLE"].ToString();
            model.BUL_CONTENT = dr["BUL_CONTENT"].ToString();
            // A NULL send type is read as 1, the value GetList treats as sent to every employee.
            model.BUL_SEND_TYPE = dr["BUL_SEND_TYPE"] == DBNull.Value ? 1 : Convert.ToInt32(dr["BUL_SEND_TYPE"]);
            model.BUL_STATUS_CD = Convert.ToInt32(dr["BUL_STATUS_CD"]);
            // The release date stays null for a bulletin that has not been released.
            model.BUL_RELEASE_DT = dr["BUL_RELEASE_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["BUL_RELEASE_DT"]);
            model.BUL_CREATE_BY = dr["BUL_CREATE_BY"].ToString();
            model.BUL_Create_Name = dr["EMP_NAME"].ToString();
            return model;
        }

        public bool Add(Bulletin model)
        {
            // Creation and last-maintenance times get the same @NOW; returns true when a row was
            // inserted.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO BULLETIN (BUL_KEY, BUL_TITLE, BUL_CONTENT, BUL_SEND_TYPE, BUL_STATUS_CD, BUL_RELEASE_DT, BUL_CREATE_BY, BUL_CREATE_DT, BUL_LST_MAINT_BY, BUL_LST_MAINT_DT)
 VALUES (@BUL_KEY, @BUL_TITLE, @BUL_CONTENT, @BUL_SEND_TYPE, @BUL_STATUS_CD, @BUL_RELEASE_DT, @BUL_CREATE_BY, @NOW, @BUL_LST_MAINT_BY, @NOW)",
                Param("@BUL_KEY", model.BUL_KEY), Param("@BUL_TITLE", model.BUL_TITLE), Param("@BUL_CONTENT", model.BUL_CONTENT), Param("@BUL_SEND_TYPE", model.BUL_SEND_TYPE),
                Param("@BUL_STATUS_CD", model.BUL_STATUS_CD), Param("@BUL_RELEASE_DT", model.BUL_RELEASE_DT), Param("@BUL_CREATE_BY", model.BUL_CREATE_BY),
                Param("@BUL_LST_MAINT_BY", model.BUL_LST_MAINT_BY), Param("@NOW", DateTime.Now)) > 0;
        }

        /// <summary>
        /// 修改公告；发布时间只在首次发布时记下
        /// </summary>
        public bool Update(Bulletin model)
        {
            // Worked case: a bulletin released at T1 and saved again with status 1 and T2 keeps
            // T1. Saved with status 0, its release date becomes NULL, and a later release then
            // takes the new @BUL_RELEASE_DT. Creator and creation time are not in the SET list.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"UPDATE BULLETIN SET BUL_TITLE = @BUL_TITLE, BUL_CONTENT = @BUL_CONTENT, BUL_SEND_TYPE = @BUL_SEND_TYPE, BUL_STATUS_CD = @BUL_STATUS_CD,
 BUL_RELEASE_DT = CASE WHEN @BUL_STATUS_CD = 1 THEN ISNULL(BUL_RELEASE_DT, @BUL_RELEASE_DT) ELSE NULL END, BUL_LST_MAINT_BY = @BUL_LST_MAINT_BY, BUL_LST_MAINT_DT = @NOW
 WHERE BUL_KEY = @BUL_KEY",
                Param("@BUL_KEY", model.BUL_KEY), Param("@BUL_TITLE", model.BUL_TITLE), Param("@BUL_CONTENT", model.BUL_CONTENT), Param("@BUL_SEND_TYPE", model.BUL_SEND_TYPE),
                Param("@BUL_STATUS_CD", model.BUL_STATUS_CD), Param("@BUL_RELEASE_DT", model.BUL_RELEASE_DT), Param("@BUL_LST_MAINT_BY", model.BUL_LST_MAINT_BY),
                Param("@NOW", DateTime.Now)) > 0;
        }

        /// <summary>
        /// Removes only the BULLETIN row; read marks are cleared by DeleteBulletinReaded, and
        /// MULTI_SELECT rows are left as they are.
        /// </summary>
        public void Delete(string key)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM BULLETIN WHERE BUL_KEY = @BUL_KEY", Param("@BUL_KEY", key));
        }

        public void BulletinReaded(string key, string empNo)
        {
            // The NOT EXISTS guard makes a repeat call for the same key and employee insert
            // nothing, so the mark keeps its first read time.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO BULLETIN_READED (BR_MA_KEY, BR_EMP_NO, BR_READ_DT) SELECT @KEY, @EMP_NO, @NOW
 WHERE NOT EXISTS (SELECT 1 FROM BULLETIN_READED WHERE BR_MA_KEY = @KEY AND BR_EMP_NO = @EMP_NO)",
                Param("@KEY", key), Param("@EMP_NO", empNo), Param("@NOW", DateTime.Now));
        }

        public void DeleteBulletinReaded(string key)
        {
            // Clears the read marks of every employee for this key.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM BULLETIN_READED WHERE BR_MA_KEY = @KEY", Param("@KEY", key));
        }

        /// <summary>
        /// 一页公告：本人发布的，及已发布给全部员工或指定了本人的 (B 公告，M 本人的接收记录)；
        /// parm 为标题、状态、起止日期 (发布日期，未发布的按创建日期；止日期不含)；errand 时只列发给本人的已发布公告，remind 时只列未读的。
        /// 发布人姓名 BUL_Create_Name，是否已读 IS_READED (1/0)
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string[] parm, string strSort, string empNo, bool errand, bool remind, out int rowCount)
        {
            // M is joined only on rows whose MS_SELECT_KEY is this employee, so M.MS_SELECT_KEY =
            // @EMP_NO in the WHERE means the employee is a named recipient. The title matches
            // anywhere in BUL_TITLE and the status is compared as text, and an empty value skips
            // either test. parm must hold four entries: title, status, start and end. strSort is
            // used in ORDER BY unchanged.
            string sql = @"SELECT B.BUL_KEY, B.BUL_TITLE, B.BUL_STATUS_CD, B.BUL_RELEASE_DT, B.BUL_CREATE_BY, B.BUL_CREATE_DT, E.EMP_NAME AS BUL_Create_Name,
 CASE WHEN EXISTS (SELECT 1 FROM BULLETIN_READED R WHERE R.BR_MA_KEY = B.BUL_KEY AND R.BR_EMP_NO = @EMP_NO) THEN 1 ELSE 0 END AS IS_READED
 FROM BULLETIN B LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = B.BUL_CREATE_BY
 LEFT JOIN MULTI_SELECT M ON M.MS_RALATION_CLASS = N'BULLETIN' AND M.MS_RALATION_KEY = B.BUL_KEY AND M.MS_SELECT_KEY = @EMP_NO
 WHERE " + (errand ? "B.BUL_STATUS_CD = 1 AND (B.BUL_SEND_TYPE = 1 OR M.MS_SELECT_KEY = @EMP_NO)"
                : "(B.BUL_CREATE_BY = @EMP_NO OR (B.BUL_STATUS_CD = 1 AND (B.BUL_SEND_TYPE = 1 OR M.MS_SELECT_KEY = @EMP_NO)))")
                + (remind ? " AND NOT EXISTS (SELECT 1 FROM BULLETIN_READED R WHERE R.BR_MA_KEY = B.BUL_KEY AND R.BR_EMP_NO = @EMP_NO)" : "")
                + " AND (@TITLE = N'' OR B.BUL_TITLE LIKE N'%' + @TITLE + N'%') AND (@STATUS = N'' OR CAST(B.BUL_STATUS_CD AS nvarchar(10)) = @STATUS)"
                + (string.IsNullOrEmpty(parm[2]) ? "" : " AND ISNULL(B.BUL_RELEASE_DT, B.BUL_CREATE_DT) >= @START")
                + (string.IsNullOrEmpty(parm[3]) ? "" : " AND ISNULL(B.BUL_RELEASE_DT, B.BUL_CREATE_DT) < @END")
                + " ORDER BY " + (string.IsNullOrEmpty(strSort) ? "ISNULL(B.BUL_RELEASE_DT, B.BUL_CREATE_DT) DESC" : strSort);
            DataTable dt;
            // @START and @END are always sent, as DBNull when their date is empty, while the
            // clauses using them are added only for a given date; Convert.ToDateTime parses with
            // the current culture.
            database.LoadData(CommandType.Text, sql, out dt, Param("@EMP_NO", empNo), Param("@TITLE", parm[0] ?? ""), Param("@STATUS", parm[1] ?? ""),
                Param("@START", string.IsNullOrEmpty(parm[2]) ? (object)DBNull.Value : Convert.ToDateTime(parm[2])),
                Param("@END", string.IsNullOrEmpty(parm[3]) ? (object)DBNull.Value : Convert.ToDateTime(parm[3])));
            // rowCount is the full match count, taken before paging.
            rowCount = dt.Rows.Count;
            // Clone copies only the columns, and ImportRow then copies the chosen rows into them.
            DataTable page = dt.Clone();
            // Page numbers start at 1, and anything lower counts as 1. With pageIndex 3, pageSize
            // 10 and 25 rows, start is 20 and rows 20 to 24 are copied, so that last page holds 5.
            int start = Math.Max(pageIndex - 1, 0) * pageSize;
            for (int i = start; i < dt.Rows.Count && i < start + pageSize; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }
    }
}
