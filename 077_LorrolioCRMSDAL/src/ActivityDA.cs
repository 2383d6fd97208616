using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL
{
    /// <summary>
    /// 数据访问类 ACTIVITY (活动)
    /// </summary>
    public class ActivityDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        public Activity GetModel(string key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT * FROM ACTIVITY WHERE ACT_KEY = @KEY", out dt, Param("@KEY", key));
            if (dt == null || dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            Activity m = new Activity();
            m.ActKey = Method.FixToString(r["ACT_KEY"]);
            m.ActSubject = Method.FixToString(r["ACT_SUBJECT"]);
            m.ActCusKey = Method.FixToString(r["ACT_CUS_KEY"]);
            m.ActAssignTo = Method.FixToString(r["ACT_ASSIGN_TO"]);
            m.ActStatus = Method.FixToInt(r["ACT_STATUS"]);
            m.ActRemindFg = r["ACT_REMIND_FG"] != DBNull.Value && Convert.ToBoolean(r["ACT_REMIND_FG"]);
            m.ActPlanStartDt = Method.FixToDateTime(r["ACT_PLAN_START_DT"]);
            m.ActRelateModule = Method.FixToString(r["ACT_RELATE_MODULE"]);
            m.ActRelateKey = Method.FixToString(r["ACT_RELATE_KEY"]);
            return m;
        }

        public bool Update(Activity m)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE ACTIVITY SET ACT_SUBJECT = @SUBJECT, ACT_CUS_KEY = @CUS, ACT_ASSIGN_TO = @ASSIGN,
 ACT_STATUS = @STATUS, ACT_REMIND_FG = @REMIND, ACT_PLAN_START_DT = @PLAN, ACT_RELATE_MODULE = @MODULE, ACT_RELATE_KEY = @RELATE,
 ACT_UPDATE_BY = ISNULL(@BY, ACT_UPDATE_BY), ACT_UPDATE_DT = GETDATE() WHERE ACT_KEY = @KEY",
                Param("@SUBJECT", m.ActSubject), Param("@CUS", m.ActCusKey), Param("@ASSIGN", m.ActAssignTo), Param("@STATUS", m.ActStatus),
                Param("@REMIND", m.ActRemindFg), Param("@PLAN", m.ActPlanStartDt == DateTime.MinValue ? (object)DBNull.Value : m.ActPlanStartDt),
                Param("@MODULE", m.ActRelateModule), Param("@RELATE", m.ActRelateKey), Param("@BY", m.ActUpdateBy), Param("@KEY", m.ActKey)) > 0;
        }

        public bool Add(Activity model)
        {
            return database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO ACTIVITY (ACT_KEY, ACT_TYPE, ACT_SUBJECT, ACT_CUS_KEY, ACT_CCM_KEY, ACT_RELATE_KEY, ACT_CONTACT_DESC,
 ACT_STATUS, ACT_REMARKS, ACT_ASSIGN_TO, ACT_DESCRIPTION, ACT_CREATE_BY, ACT_CREATE_DT, ACT_UPDATE_BY, ACT_UPDATE_DT)
 VALUES (@KEY, @TYPE, @SUBJECT, @CUS, @CCM, @RELATE, @CONTACT, @STATUS, @REMARKS, @ASSIGN, @DESC, @CBY, @CDT, @UBY, @UDT)",
                Param("@KEY", model.ActKey), Param("@TYPE", model.ActType), Param("@SUBJECT", model.ActSubject), Param("@CUS", model.ActCusKey),
                Param("@CCM", model.ActCcmKey), Param("@RELATE", model.ActRelateKey), Param("@CONTACT", model.ActContactDesc), Param("@STATUS", model.ActStatus),
                Param("@REMARKS", model.ActRemarks), Param("@ASSIGN", model.ActAssignTo), Param("@DESC", model.ActDescription), Param("@CBY", model.ActCreateBy),
                Param("@CDT", model.ActCreateDt), Param("@UBY", model.ActUpdateBy), Param("@UDT", model.ActUpdateDt)) > 0;
        }

        /// <summary>
        /// 活动列表第 pageIndex 页：类型、关联模块、状态的说明 (字典 ActType_CD、Activity_RelateModule_CD、ActStatus_CD)，
        /// 客户与 empNo 的关系 CUST_REL，活动与 empNo 的关系 EMP_REL (负责、建立或为其成员)；strWhere 以 " and " 起首
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strSort, string empNo, string strWhere, out int recordCount)
        {
            string emp = (empNo ?? "").Replace("'", "''");
            string query = @"SELECT A.ACT_KEY, A.ACT_SUBJECT, A.ACT_CUS_KEY, C.CUS_NM_LINE, A.ACT_STATUS, A.ACT_PLAN_START_DT, A.ACT_PLAN_END_DT,
 A.ACT_REAL_START_DT, A.ACT_REAL_END_DT, A.ACT_CREATE_DT, A.ACT_ASSIGN_TO, T.CDE_CODE_DESCR AS ACT_TYPE_DESC, M.CDE_CODE_DESCR AS ACT_RELATE_MODULE_DESC,
 S.CDE_CODE_DESCR AS ACT_STATUS_DESC, R.RMD_RMIND_TIME, A.ACT_REMIND_FG, R.RMD_RELATE_TYP_CD, R.RMD_RELATE_KEY,
 CASE WHEN EXISTS (SELECT 1 FROM CUST_EMP_REL CER WHERE CER.CER_CUST_KEY = A.ACT_CUS_KEY AND CER.CER_EMP_NO = N'" + emp + @"') THEN 1 ELSE 0 END AS CUST_REL,
 CASE WHEN A.ACT_ASSIGN_TO = N'" + emp + "' OR A.ACT_CREATE_BY = N'" + emp + @"' OR EXISTS (SELECT 1 FROM MULTI_SELECT MS WHERE MS.MS_RALATION_CLASS = 'Activity'
 AND MS.MS_RALATION_KEY = A.ACT_KEY AND MS.MS_SELECT_KEY = N'" + emp + @"') THEN 1 ELSE 0 END AS EMP_REL
 FROM ACTIVITY A LEFT JOIN CUST C ON C.CUST_KEY = A.ACT_CUS_KEY
 LEFT JOIN REMIND R ON R.RMD_RELATE_KEY = A.ACT_KEY AND R.RMD_RELATE_TYP_CD = 1
 LEFT JOIN CODE_DESCR T ON T.CDE_INT_TYP_CD = N'ActType_CD' AND T.CDE_CODE = CAST(A.ACT_TYPE AS nvarchar(10))
 LEFT JOIN CODE_DESCR M ON M.CDE_INT_TYP_CD = N'Activity_RelateModule_CD' AND M.CDE_CODE = A.ACT_RELATE_MODULE
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'ActStatus_CD' AND S.CDE_CODE = CAST(A.ACT_STATUS AS nvarchar(10))
 WHERE 1 = 1 " + strWhere;
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            param[0].Value = query;
            param[1].Value = pageSize;
            param[2].Value = pageIndex;
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "ACT_CREATE_DT DESC, ACT_KEY DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 删除活动及其成员 (MULTI_SELECT 'Activity') 与提醒 (REMIND 类型 1)
        /// </summary>
        public bool Delete(string key)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM MULTI_SELECT WHERE MS_RALATION_CLASS = 'Activity' AND MS_RALATION_KEY = @KEY", Param("@KEY", key));
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM REMIND WHERE RMD_RELATE_TYP_CD = 1 AND RMD_RELATE_KEY = @KEY", Param("@KEY", key));
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM ACTIVITY WHERE ACT_KEY = @KEY", Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// 最新的三个活动 (条件以 " and " 起首)
        /// </summary>
        public DataTable GetTopList(string strWhere)
        {
            DataTable dt = null;
            database.LoadData("SELECT TOP 3 ACT_KEY, ACT_SUBJECT, ACT_PLAN_START_DT, ACT_CREATE_DT, ACT_CUS_KEY FROM ACTIVITY WHERE 1 = 1 " + strWhere + " ORDER BY ACT_CREATE_DT DESC", ref dt);
            return dt;
        }
    }
}
