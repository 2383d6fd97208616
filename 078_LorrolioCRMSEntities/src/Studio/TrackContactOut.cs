using System;

namespace Lorrolio.CRMS.Entities.Studio
{
    /// <summary>
    /// 实体类 TRACK_CONTACT_OUT (外出拜访客户)
    /// </summary>
    [Serializable]
    public class TrackContactOut
    {
        public string SLO_KEY { get; set; }
        public DateTime SLO_LEAD_DT { get; set; }
        public string SLO_CCM_NAME { get; set; }
        /// <summary>拜访人姓名 (EMPLOYEE.EMP_NAME)</summary>
        public string SLO_EMP_NAME { get; set; }
    }
}
