/*
 * Business wrapper that sends SMS notifications for consultations, complaints, assignments and
 * promotions through the SendSMS overloads of SMSFunctions. The consultation and complaint
 * variants turn the returned recipient text into a confirmation message and hide every failure
 * behind an empty string. The other three methods pass results and exceptions through unchanged.
 */
using Lorrolio.CRMS.DAL.SMSService;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;

namespace Lorrolio.CRMS.BLL.SMSService
{
    public class SMSServiceBLL
    {
        /// <summary>
        /// One SMSFunctions instance per SMSServiceBLL, shared by every send method.
        /// </summary>
        SMSFunctions sfun = new SMSFunctions();

        /// <summary>
        /// 客服__拨入 发送消息，回复消息格式
        /// </summary>
        public string ConsultationSend(CustConsultationData model, string userID)
        {
            string sendto = "";
            try
            {
                sendto = sfun.SendSMS(model, userID);
                // A non-empty recipient string is appended to the "sent to" text and padded with a
                // space on each side; an empty string means nobody was messaged.
                if (sendto != "")
                {
                    return " 消息已发送至:" + sendto + " ";
                }
                else
                    return "";
            }
            catch
            {
                // Send exceptions are swallowed here, so the caller sees the same empty string for
                // a failure as for no recipients.
                return "";
            }
        }

        /// <summary>
        /// 客服__客户报怨发送消息，回复消息格式
        /// </summary>
        public string ComplainSend(CustComplaintData model, string userID)
        {
            string sendto = "";
            try
            {
                sendto = sfun.SendSMS(model, userID);
                if (sendto != "")
                {
                    return " 消息已发送至:" + sendto + " ";
                }
                else
                    return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 发送消息通知
        /// </summary>
        /// <param name="isExecute">是否通知执行人</param>
        /// <param name="procBy">通知处理人</param>
        /// <param name="userID">当前登陆用户</param>
        /// <param name="type">发送消息类型</param>
        /// <param name="object_Id">指派内容编号</param>
        /// <param name="emp_Id">被指派人</param>
        public void ProcessSendSMS(string isExecute, string procBy, string userID, string type, string object_Id, string emp_Id)
        {
            // Any result of this overload is discarded, and with no catch here its errors reach
            // the caller.
            sfun.SendSMS(isExecute, procBy, userID, type, object_Id, emp_Id);
        }

        /// <summary>
        /// 信息发布 客户接收指派是否发送短信
        /// </summary>
        public string AssignSendsfun(string customerWhere, string empId, string userID, string from)
        {
            return sfun.SendSMS(customerWhere, empId, userID, from);
        }

        /// <summary>
        /// 信息发布 优惠活动发送
        /// </summary>
        public bool PromotionSend(int promoId, int custGroupKey, string promoStartDT, string promoEndDT, string userId)
        {
            return sfun.SendSMS(promoId, custGroupKey, promoStartDT, promoEndDT, userId);
        }
    }
}
