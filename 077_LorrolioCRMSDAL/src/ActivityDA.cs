using System;
using System.Data;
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
    }
}
