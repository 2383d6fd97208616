/*
 * Holds one outside customer visit as a data record: who visited, the contact met, the address,
 * the joining participants as MultiSelect entries, and audit and status codes. It only carries
 * values between layers and runs no checks.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.Entities.Studio
{
    /// <summary>
    /// 实体类 TRACK_CONTACT_OUT (外出拜访客户)
    /// </summary>
    [Serializable]
    public class TrackContactOut
    {
        public string SLO_KEY { get; set; }
        /// <summary>
        /// Not nullable, so an unset visit date reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime SLO_LEAD_DT { get; set; }
        public string SLO_CCM_NAME { get; set; }
        /// <summary>拜访人姓名 (EMPLOYEE.EMP_NAME)</summary>
        public string SLO_EMP_NAME { get; set; }
        public string SLO_CUST_KEY { get; set; }
        public string SLO_CCM_PHONE { get; set; }
        public string SLO_ADDRESS { get; set; }
        /// <summary>参与人 (MULTI_SELECT 'TrackContactOutJoin')</summary>
        public List<MultiSelect> SLO_JOIN { get; set; }
        public string SLO_EMP_NO { get; set; }
        public string SLO_SUBJECT { get; set; }
        public string SLO_REMARK { get; set; }
        public string SLO_CREATE_BY { get; set; }
        public DateTime SLO_CREATE_DT { get; set; }
        public string SLO_LST_MAINT_BY { get; set; }
        public DateTime SLO_LST_MAINT_DT { get; set; }
        /// <summary>审批状态 (Audit_SeriesAuditStatus_CD：0 未提交，1 通过，2 审核中，3 未通过)</summary>
        public int SLO_AUDIT_STATUS { get; set; }
        /// <summary>状态 (SLO_STATUS：0 未生效，1 已生效)</summary>
        public int SLO_STATUS { get; set; }
    }
}
