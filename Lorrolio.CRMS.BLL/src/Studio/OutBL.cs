/*
 * Builds the out-visit statistics report. Visit rows come from TrackContactOutDA, and a JOINERS
 * column is added holding each visit's participant names. The names are read from MULTI_SELECT
 * under JOIN_CLASS and the row's SLO_KEY, the same pair TrackContactOutBL writes participants
 * under.
 */
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.Studio
{
    /// <summary>
    /// 业务逻辑类 OutBL (外出统计报表)
    /// </summary>
    public class OutBL
    {
        /// <summary>
        /// 拜访单参与人的多选类别 (MULTI_SELECT)
        /// </summary>
        private const string JOIN_CLASS = "TrackContactOutJoin";

        private readonly TrackContactOutDA dal = new TrackContactOutDA();
        private readonly MultiSelectDA msDal = new MultiSelectDA();

        /// <summary>
        /// 外出统计 (Reports/OutStatistics)：各拜访单及其参与人姓名 JOINERS (以 ";" 相连)
        /// </summary>
        public DataTable GetOutStatistics(string strWhere, string strOrder)
        {
            DataTable dt = dal.GetOutStatistics(strWhere, strOrder);
            dt.Columns.Add("JOINERS", typeof(string));
            // SetOrdinal(3) moves the new column to fourth place, so the query result needs at
            // least three columns of its own.
            dt.Columns["JOINERS"].SetOrdinal(3);
            foreach (DataRow row in dt.Rows)
            {
                List<string> names = new List<string>();
                // Participants are looked up once per row. A visit with none gets an empty string
                // from the join.
                foreach (MultiSelect ms in msDal.GetModels(JOIN_CLASS, row["SLO_KEY"].ToString(), 0))
                {
                    names.Add(ms.MS_SELECT_NM);
                }
                row["JOINERS"] = string.Join(";", names.ToArray());
            }
            return dt;
        }
    }
}
