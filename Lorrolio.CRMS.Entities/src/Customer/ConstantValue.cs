/*
 * Holds the numeric event-type codes for to-do items as a nested enum whose explicit values run
 * from 1 to 15 without gaps, so stored codes map directly onto members.
 */
namespace Lorrolio.CRMS.Entities.Customer
{
    /// <summary>
    /// 常量值
    /// </summary>
    public class ConstantValue
    {
        /// <summary>
        /// 待办事项的类型 (首页“待办事项”列表的 EVENT_TYPE)
        /// </summary>
        public enum HandingEvent_EventType
        {
            /// <summary>
            /// A stored code of 0 or above 15 still casts to this enum without error but matches no
            /// named member, so use Enum.IsDefined where that matters.
            /// </summary>
            CONTACT_CUST = 1,
            APPOINTMENT = 2,
            CUST_PAID = 3,
            REQUEST = 4,
            COMPLAINT = 5,
            REQUIREMENT = 6,
            AUDIT_ORDER = 7,
            AUDIT_CONTRACT = 8,
            AUDIT_FEE = 9,
            AUDIT_LEADOUT = 10,
            AUDIT_QUOTATION = 11,
            MEMO = 12,
            AUDIT_MARKET = 13,
            CUST_BIRTHDAY = 14,
            ACTIVITY = 15
        }
    }
}
