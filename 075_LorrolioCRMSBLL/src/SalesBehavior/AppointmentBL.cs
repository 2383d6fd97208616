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
    }
}
