/*
 * Reads, inserts and updates the superior's opinions on an activity in table ACTIVITY_OPINIONS
 * through the shared SqlHelper. GetModel maps one row found by AO_KEY into an ActivityOpinions
 * entity. GetListArray first selects only the keys of one activity's opinions, in creation order,
 * and then loads each full row through GetModel. Add and Update report success as more than zero
 * affected rows.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL
{
    /// <summary>
    /// 数据访问类 ACTIVITY_OPINIONS (活动的上级意见)
    /// </summary>
    public class ActivityOpinionsDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        public ActivityOpinions GetModel(int key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT * FROM ACTIVITY_OPINIONS WHERE AO_KEY = @KEY", out dt, Param("@KEY", key));
            // A key that matches no row yields null rather than an empty entity, so callers must
            // check the result before using it.
            if (dt == null || dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            ActivityOpinions m = new ActivityOpinions();
            m.AoKey = Method.FixToInt(r["AO_KEY"]);
            m.AoActKey = Method.FixToString(r["AO_ACT_KEY"]);
            m.AoContent = Method.FixToString(r["AO_CONTENT"]);
            m.AoCreateBy = Method.FixToString(r["AO_CREATE_BY"]);
            m.AoCreateDt = Method.FixToDateTime(r["AO_CREATE_DT"]);
            m.AoLstUpdateBy = Method.FixToString(r["AO_LST_UPDATE_BY"]);
            m.AoLstUpdateDt = Method.FixToDateTime(r["AO_LST_UPDATE_DT"]);
            return m;
        }

        public bool Add(ActivityOpinions m)
        {
            // AO_KEY is not supplied, so the database assigns it; the new key is not read back,
            // and m.AoKey keeps whatever value it had.
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO ACTIVITY_OPINIONS (AO_ACT_KEY, AO_CONTENT, AO_CREATE_BY, AO_CREATE_DT, AO_LST_UPDATE_BY, AO_LST_UPDATE_DT)
 VALUES (@ACT, @CONTENT, @CBY, @CDT, @UBY, @UDT)", Param("@ACT", m.AoActKey), Param("@CONTENT", m.AoContent), Param("@CBY", m.AoCreateBy),
                Param("@CDT", m.AoCreateDt), Param("@UBY", m.AoLstUpdateBy), Param("@UDT", m.AoLstUpdateDt)) > 0;
        }

        /// <summary>
        /// 更新意见的内容 (建立人、建立时间不变)
        /// </summary>
        public bool Update(ActivityOpinions m)
        {
            // Only the content and last-update fields change; AO_ACT_KEY and the creation fields
            // keep their stored values, and a key that matches no row returns false.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE ACTIVITY_OPINIONS SET AO_CONTENT = @CONTENT, AO_LST_UPDATE_BY = @UBY, AO_LST_UPDATE_DT = @UDT WHERE AO_KEY = @KEY",
                Param("@CONTENT", m.AoContent), Param("@UBY", m.AoLstUpdateBy), Param("@UDT", m.AoLstUpdateDt), Param("@KEY", m.AoKey)) > 0;
        }

        /// <summary>
        /// 活动的上级意见，按建立时间
        /// </summary>
        public System.Collections.Generic.List<ActivityOpinions> GetListArray(string actKey)
        {
            DataTable dt;
            // A null actKey is sent as an empty string. Ordering by AO_KEY after AO_CREATE_DT
            // keeps opinions with equal creation times in a stable order.
            database.LoadData(CommandType.Text, "SELECT AO_KEY FROM ACTIVITY_OPINIONS WHERE AO_ACT_KEY = @ACT ORDER BY AO_CREATE_DT, AO_KEY", out dt, Param("@ACT", actKey ?? ""));
            System.Collections.Generic.List<ActivityOpinions> list = new System.Collections.Generic.List<ActivityOpinions>();
            foreach (DataRow r in dt.Rows)
            {
                // Each key costs one more query. A row deleted between the two queries would put a
                // null entry in the list.
                list.Add(GetModel(Method.FixToInt(r["AO_KEY"])));
            }
            return list;
        }
    }
}
