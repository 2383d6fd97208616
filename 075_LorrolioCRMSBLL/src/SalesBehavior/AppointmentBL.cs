using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 AppointmentBL (预约 SALES_APPOINTMENT)
    /// </summary>
    public class AppointmentBL
    {
        private readonly TrackContactDA dal = new TrackContactDA();

        public void Add(AppointmentData model)
        {
            dal.AddAppointment(model);
        }
    
        /// <summary>
        /// 客户的联系人 (CCM_KEY, CCM_NAME, CCM_TEL, CCM_CHIEFLY_FG ...)，主联系人在前
        /// </summary>
        public System.Data.DataTable ContactList(string custKey)
        {
            return new Lorrolio.CRMS.BLL.CustomerResource.CustContactManBLL().GetList(custKey);
        }
}
}
