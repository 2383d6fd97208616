using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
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
        /// 客户未删除的联系人 (CCM_KEY、CCM_NAME、CCM_TEL、CCM_CHIEFLY_FG ...)，主要联系人在前
        /// </summary>
        public DataTable ContactList(string custKey)
        {
            return new CustContactManDAL().GetList(custKey);
        }
    }
}
