using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.Studio
{
    /// <summary>
    /// 数据访问类 MEMO (备忘)
    /// </summary>
    public class MemoDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        public Memo GetModel(string key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT * FROM MEMO WHERE MEMO_KEY = @KEY", out dt, Param("@KEY", key));
            if (dt == null || dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            Memo m = new Memo();
            m.MEMO_KEY = Method.FixToString(r["MEMO_KEY"]);
            m.MEMO_TITLE = Method.FixToString(r["MEMO_TITLE"]);
            m.MEMO_DT = Method.FixToDateTime(r["MEMO_DT"]);
            m.MEMO_CONTENT = Method.FixToString(r["MEMO_CONTENT"]);
            m.MEMO_RemindFg = r["MEMO_REMIND_FG"] != DBNull.Value && Convert.ToBoolean(r["MEMO_REMIND_FG"]);
            m.MEMO_RemindTime = Method.FixToInt(r["MEMO_REMINDTIME"]);
            m.MEMO_RemindType = Method.FixToInt(r["MEMO_REMINDTYPE"]);
            return m;
        }

        public bool Update(Memo m)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE MEMO SET MEMO_TITLE = @TITLE, MEMO_DT = @DT, MEMO_CONTENT = @CONTENT,
 MEMO_REMIND_FG = @REMIND, MEMO_REMINDTIME = @TIME, MEMO_REMINDTYPE = @TYPE, MEMO_LST_MAINT_BY = ISNULL(@BY, MEMO_LST_MAINT_BY),
 MEMO_LST_MAINT_DT = GETDATE() WHERE MEMO_KEY = @KEY",
                Param("@TITLE", m.MEMO_TITLE), Param("@DT", m.MEMO_DT == DateTime.MinValue ? (object)DBNull.Value : m.MEMO_DT), Param("@CONTENT", m.MEMO_CONTENT),
                Param("@REMIND", m.MEMO_RemindFg), Param("@TIME", m.MEMO_RemindTime), Param("@TYPE", m.MEMO_RemindType),
                Param("@BY", m.MEMO_LST_MAINT_BY), Param("@KEY", m.MEMO_KEY)) > 0;
        }
    }
}
