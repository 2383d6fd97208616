/*
 * Defines the integer-backed codes for product kinds, reminder kinds, mail template kinds and one
 * system setting, nested inside Enums so callers write Enums.RemindType and the like.
 */
using System.Web.SessionState;

namespace CRMService
{
    public class Enums
    {
        /// <summary>
        /// 产品类型
        /// </summary>
        public enum ProdType
        {
            CRMSService =1,//CRM网络版
            CRMOnline =2   //CRM网站版
        }
        /// <summary>
        /// 提醒类型
        /// </summary>
        public enum RemindType
        {
            /// <summary>
            /// Values are explicit and not contiguous, so a cast from any other int yields an
            /// unnamed value rather than an error.
            /// </summary>
            CustBirthday = 1,//客户生日提前提醒
            Gathering_Cust = 2,//提前提醒 客户收款
            Gathering_Saler= 3,//提前提醒 销售收款提醒
            CustAppointment = 12,//客户预约提取提前提醒
            CBNotifiesEmployee =15,//客户生日提前通知销售
            Memo = 13,//备忘录提前提醒
            Contactperiod = 14,//联系客户(导购)时间周期提前提醒
            SO_Order_NotifySales = 17,//订单到货提前通知销售人员
            SO_Order_NotifyCust = 18,//订单到货提前通知客户
            Activity =19

        }

        /// <summary>
        /// Only 1, 12-15, 17 and 18 match the like-named RemindType numbers; an int cast between
        /// the two enums keeps meaning only for those.
        /// </summary>
        public enum MailTemplateLanguage
        {
            CustBirthday = 1,
            LocationCust = 2,
            LocationAsign = 3,
            DealWith = 4,
            OrderAudit = 5,
            OrderApproved = 6,
            GatheringCust = 7,
            GatheringEMP = 8,
            CustBirthdayNotifiesEmployee = 15,//客户生日提前通知销售
            CustAppointment =12,//客户预约提取提前提醒
            Memo =13,//备忘录提前提醒
            Contactperiod = 14,//联系客户(导购)时间周期提前提醒
            SO_ORDER_Service_ForSales = 17,//订单到货提前通知销售
            SO_ORDER_Service_ForCust = 18,//订单到货提前通知客户
            Activity =37//活动提前通知客户
        }

        public enum SysConfig
        {
            SendMailInterval=24
        }
    }
}
