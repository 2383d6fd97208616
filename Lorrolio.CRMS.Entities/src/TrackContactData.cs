/*
 * Carries one sales contact record: title, linked opportunity key, employee and visited person,
 * contact method and next action codes with their dates, content, customer needs, remarks and
 * audit fields. It holds values only and runs no checks.
 */
using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 SALES_LEAD (销售接触记录)
    /// </summary>
    [Serializable]
    public class TrackContactData
    {
        public string SL_KEY { get; set; }
        public string SL_LEAD_TITLE { get; set; }
        /// <summary>所属商机 (SALES_REFERRL.SRF_KEY)</summary>
        public string SL_REF_KEY { get; set; }
        public string SL_EMP_NAME { get; set; }
        public string SL_VISIT_PERSON { get; set; }
        /// <summary>联系方式 (CODE_DESCR 'SL_LEAD_TYPE_CD')</summary>
        public int SL_LEAD_TYPE_CD { get; set; }
        public string SL_CUST_KEY { get; set; }
        public DateTime SL_LEAD_DT { get; set; }
        /// <summary>下次行动 (CODE_DESCR 'SL_NEXT_ACT_TYP')</summary>
        public int SL_NEXT_ACT_TYP { get; set; }
        /// <summary>下次行动时间 (DateTime.MinValue 为未定)</summary>
        public DateTime SL_NEXT_ACT_DT { get; set; }
        public string SL_LEAD_CONTENT { get; set; }
        public string SL_CUST_REQ { get; set; }
        public string SL_REMARK { get; set; }
        public string SL_DEFAULT { get; set; }
        public string SL_CCM_KEY { get; set; }
        public DateTime SL_CREATE_DT { get; set; }
        public string SL_CREATE_BY { get; set; }
        public DateTime SL_LST_MAINT_DT { get; set; }
        public string SL_LST_MAINT_BY { get; set; }
    }
}
