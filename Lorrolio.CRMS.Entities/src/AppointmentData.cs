/*
 * Serves both as one SALES_APPOINTMENT row and as a paged list request. The SA_ fields map the
 * table and CUS_NM_LINE is filled on read. where, PageIndex and PageSize carry the list query in,
 * and RecordCount carries the total back.
 */
using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 SALES_APPOINTMENT (与客户联系人的预约)
    /// </summary>
    [Serializable]
    public class AppointmentData
    {
        public string SA_KEY { get; set; }
        public string SA_SRF_KEY { get; set; }
        public string SA_CUST_KEY { get; set; }
        public string SA_CCM_KEY { get; set; }
        /// <summary>
        /// SA_CONTACT_TYPE is a plain int and the two flags are plain bool, so none of them can
        /// hold "no value": unset they read 0 and false.
        /// </summary>
        public int SA_CONTACT_TYPE { get; set; }
        public string SA_CONTACT_TITLE { get; set; }
        public string SA_CONTACT_CONTENT { get; set; }
        public DateTime SA_CONTACT_DT { get; set; }
        public bool SA_REMIND_FG { get; set; }
        public bool SA_STATUS { get; set; }
        public string SA_EMP_NO { get; set; }
        public string SA_CREATE_BY { get; set; }
        public DateTime SA_CREATE_DT { get; set; }
        public string SA_LST_MAINT_BY { get; set; }
        public DateTime SA_LST_MAINT_DT { get; set; }
        /// <summary>客户名称 (读出时)</summary>
        public string CUS_NM_LINE { get; set; }
        /// <summary>列表查询：条件 (以 " where " 起首)、页次、每页笔数、总笔数</summary>
        public string where { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int RecordCount { get; set; }
    }
}
