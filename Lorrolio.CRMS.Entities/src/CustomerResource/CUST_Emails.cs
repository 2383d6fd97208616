/*
 * Records one extra email address of a customer, tied to it through CE_CUST_KEY, with audit stamps
 * for creation and the last change.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_EMAILS (客户其他Email)
    /// </summary>
    [Serializable]
    public class CUST_Emails
    {
        public int CE_Key { get; set; }
        public string CE_CUST_KEY { get; set; }
        public string CE_EmailAddress { get; set; }
        public string CE_CREATE_BY { get; set; }
        /// <summary>
        /// Both stamps are non-nullable, so one that was never set reads DateTime.MinValue.
        /// </summary>
        public DateTime CE_CREATE_DT { get; set; }
        public string CE_LST_MAINT_BY { get; set; }
        public DateTime CE_LST_MAINT_DT { get; set; }
    }
}
