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
