using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.Studio
{
    /// <summary>
    /// 数据访问类：公告 (MY_AFFICHE, 接收人 MY_AFFICHE_READER_REL, 已读 BULLETIN_READED)
    /// </summary>
    public class BulletinDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 员工应阅读的有效公告，新发布的在前 (MA_KEY, MA_TITLE, MA_ISSUE_DT, EMP_NAME, IS_READ)
        /// </summary>
        public DataTable GetErrandBulltins(string empNo)
        {
            string sql = @"SELECT A.MA_KEY, A.MA_TITLE, A.MA_ISSUE_DT, E.EMP_NAME,
 CASE WHEN EXISTS (SELECT 1 FROM BULLETIN_READED B WHERE B.BR_MA_KEY = A.MA_KEY AND B.BR_EMP_NO = @EMP_NO) THEN 1 ELSE 0 END AS IS_READ
 FROM MY_AFFICHE A LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = A.MA_CREATE_BY
 WHERE A.MA_STATUS_CD = 1 AND (A.MA_EFF_DT IS NULL OR A.MA_EFF_DT >= @TODAY)
 AND EXISTS (SELECT 1 FROM MY_AFFICHE_READER_REL R WHERE R.MARR_MA_KEY = A.MA_KEY AND R.MARR_EMP_NO = @EMP_NO)
 ORDER BY A.MA_ISSUE_DT DESC";
            SqlParameter[] pms = { new SqlParameter("@EMP_NO", SqlDbType.NVarChar, 20), new SqlParameter("@TODAY", SqlDbType.DateTime) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            pms[1].Value = DateTime.Now.Date;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }
    }
}
