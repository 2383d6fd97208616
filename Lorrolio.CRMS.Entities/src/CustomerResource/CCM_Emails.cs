/*
 * Records one extra email address of a contact, tied to it through CCE_CCM_KEY, with audit stamps
 * for creation and the last change.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CCM_EMAILS (联系人其他Email)
    /// </summary>
    [Serializable]
    public class CCM_Emails
    {
        public int CCE_Key { get; set; }
        public string CCE_CCM_KEY { get; set; }
        public string CCE_EmailAddress { get; set; }
        public string CCE_CREATE_BY { get; set; }
        /// <summary>
        /// Both stamps are non-nullable, so a record that was never stamped reads
        /// DateTime.MinValue.
        /// </summary>
        public DateTime CCE_CREATE_DT { get; set; }
        public string CCE_LST_MAINT_BY { get; set; }
        public DateTime CCE_LST_MAINT_DT { get; set; }
    }
}
