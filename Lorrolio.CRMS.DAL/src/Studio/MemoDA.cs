/*
 * Keeps notes in MEMO and their reminder times in REMIND, where rows for notes carry type 2.
 * SetRemind replaces a note's reminder by deleting and then inserting. Delete calls SetRemind with
 * no time before removing the note, so no reminder row is left behind. GetList reads all matching
 * notes and returns one page cut in memory.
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
    /// 数据访问类：记事本 (MEMO；提醒时间记在 REMIND，RMD_RELATE_TYP_CD 2)
    /// </summary>
    public class MemoDA
    {
        /// <summary>
        /// The RMD_RELATE_TYP_CD value that marks REMIND rows as belonging to notes; every REMIND
        /// statement here filters on it or writes it.
        /// </summary>
        private const int REMIND_TYPE_MEMO = 2;
        /// <summary>
        /// One SqlHelper from SqlHelper.GetInstance, shared by every method of this class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Loads one note by key, or returns null when there is none; nullable columns map to null
        /// properties, and MEMO_REMIND_FG is converted to bool.
        /// </summary>
        public Memo GetModel(string key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT * FROM MEMO WHERE MEMO_KEY = @MEMO_KEY", out dt, Param("@MEMO_KEY", key));
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            Memo model = new Memo();
            model.MEMO_KEY = dr["MEMO_KEY"].ToString();
            model.MEMO_TITLE = dr["MEMO_TITLE"].ToString();
            model.MEMO_DT = dr["MEMO_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["MEMO_DT"]);
            model.MEMO_CONTENT = dr["MEMO_CONTENT"].ToString();
            model.MEMO_RemindFg = Convert.ToBoolean(dr["MEMO_REMIND_FG"]);
            model.MEMO_RemindTime = dr["MEMO_REMINDTIME"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["MEMO_REMINDTIME"]);
            model.MEMO_RemindType = dr["MEMO_REMINDTYPE"] == DBNull.Value ? (short?)null : Convert.ToInt16(dr["MEMO_REMINDTYPE"]);
            model.MEMO_CREATE_BY = dr["MEMO_CREATE_BY"].ToString();
            model.MEMO_LST_MAINT_BY = dr["MEMO_LST_MAINT_BY"].ToString();
            return model;
        }

        public bool Add(Memo model)
        {
            // All values, creation and maintenance times included, come from the caller; returns
            // true when a row was inserted.
            int n = database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO MEMO (MEMO_KEY, MEMO_TITLE, MEMO_DT, MEMO_CONTENT, MEMO_REMIND_FG, MEMO_REMINDTIME, MEMO_REMINDTYPE, MEMO_CREATE_BY, MEMO_CREATE_DT, MEMO_LST_MAINT_BY, MEMO_LST_MAINT_DT)
 VALUES (@MEMO_KEY, @MEMO_TITLE, @MEMO_DT, @MEMO_CONTENT, @MEMO_REMIND_FG, @MEMO_REMINDTIME, @MEMO_REMINDTYPE, @MEMO_CREATE_BY, @MEMO_CREATE_DT, @MEMO_LST_MAINT_BY, @MEMO_LST_MAINT_DT)",
                Param("@MEMO_KEY", model.MEMO_KEY), Param("@MEMO_TITLE", model.MEMO_TITLE), Param("@MEMO_DT", model.MEMO_DT), Param("@MEMO_CONTENT", model.MEMO_CONTENT),
                Param("@MEMO_REMIND_FG", model.MEMO_RemindFg), Param("@MEMO_REMINDTIME", model.MEMO_RemindTime), Param("@MEMO_REMINDTYPE", model.MEMO_RemindType),
                Param("@MEMO_CREATE_BY", model.MEMO_CREATE_BY), Param("@MEMO_CREATE_DT", model.MEMO_CREATE_DT),
                Param("@MEMO_LST_MAINT_BY", model.MEMO_LST_MAINT_BY), Param("@MEMO_LST_MAINT_DT", model.MEMO_LST_MAINT_DT));
            return n > 0;
        }

        /// <summary>
        /// 修改标题、时间、内容与提醒 (创建人与创建时间不变；未给修改时间时记当前时间)
        /// </summary>
        public bool Update(Memo model)
        {
            // DateTime.MinValue is swapped for the current time before sending, because a SQL
            // Server datetime cannot hold it.
            int n = database.ExecuteNonqueryWithParam(CommandType.Text,
                @"UPDATE MEMO SET MEMO_TITLE = @MEMO_TITLE, MEMO_DT = @MEMO_DT, MEMO_CONTENT = @MEMO_CONTENT, MEMO_REMIND_FG = @MEMO_REMIND_FG,
 MEMO_REMINDTIME = @MEMO_REMINDTIME, MEMO_REMINDTYPE = @MEMO_REMINDTYPE, MEMO_LST_MAINT_BY = @MEMO_LST_MAINT_BY, MEMO_LST_MAINT_DT = ISNULL(@MEMO_LST_MAINT_DT, MEMO_LST_MAINT_DT)
 WHERE MEMO_KEY = @MEMO_KEY",
                Param("@MEMO_KEY", model.MEMO_KEY), Param("@MEMO_TITLE", model.MEMO_TITLE), Param("@MEMO_DT", model.MEMO_DT), Param("@MEMO_CONTENT", model.MEMO_CONTENT),
                Param("@MEMO_REMIND_FG", model.MEMO_RemindFg), Param("@MEMO_REMINDTIME", model.MEMO_RemindTime), Param("@MEMO_REMINDTYPE", model.MEMO_RemindType),
                Param("@MEMO_LST_MAINT_BY", model.MEMO_LST_MAINT_BY),
                Param("@MEMO_LST_MAINT_DT", model.MEMO_LST_MAINT_DT == DateTime.MinValue ? DateTime.Now : model.MEMO_LST_MAINT_DT));
            return n > 0;
        }

        /// <summary>
        /// 记事的提醒时间：先删后写 (remindTime 为空时只删)
        /// </summary>
        public void SetRemind(string key, DateTime? remindTime)
        {
            // The delete always runs first, so this method leaves at most one reminder per note,
            // and passing null only removes it.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM REMIND WHERE RMD_RELATE_KEY = @KEY AND RMD_RELATE_TYP_CD = @TYP",
                Param("@KEY", key), Param("@TYP", REMIND_TYPE_MEMO));
            if (remindTime.HasValue)
            {
                // The REMIND row carries only the note key, type 2 and the time.
                database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO REMIND (RMD_RELATE_KEY, RMD_RELATE_TYP_CD, RMD_RMIND_TIME) VALUES (@KEY, @TYP, @TIME)",
                    Param("@KEY", key), Param("@TYP", REMIND_TYPE_MEMO), Param("@TIME", remindTime.Value));
            }
        }

        public void Delete(string key)
        {
            // The reminder is removed before the note itself.
            SetRemind(key, null);
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM MEMO WHERE MEMO_KEY = @MEMO_KEY", Param("@MEMO_KEY", key));
        }

        /// <summary>
        /// 一页记事 (pageIndex 从 1 起)；strWhere 以 " AND ..." 接在条件后，strSort 为空时按记事时间
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strWhere, string strSort, out int totalCount)
        {
            DataTable dt;
            // strWhere is appended straight after WHERE 1 = 1 and strSort after ORDER BY, both
            // unchanged, so strWhere must be empty or begin with AND.
            database.LoadData(CommandType.Text, "SELECT * FROM MEMO WHERE 1 = 1 " + strWhere
                + " ORDER BY " + (string.IsNullOrEmpty(strSort) ? "MEMO_DT DESC" : strSort), out dt);
            // totalCount counts every match; the page then starts at (pageIndex - 1) * pageSize,
            // so pageIndex 2 with pageSize 15 copies rows 15 to 29.
            totalCount = dt.Rows.Count;
            DataTable page = dt.Clone();
            int start = Math.Max(pageIndex - 1, 0) * pageSize;
            for (int i = start; i < dt.Rows.Count && i < start + pageSize; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }
    }
}
