using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 RecordingBL (电话录音)
    /// </summary>
    public class RecordingBL
    {
        private readonly OutlookDA dal = new OutlookDA();

        public void SendRecording(RECORDING model)
        {
            dal.AddRecording(model);
        }
    }
}
