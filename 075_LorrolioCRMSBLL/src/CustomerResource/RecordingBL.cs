using System.Data;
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

        public DataTable GetRecordList(int pageSize, int pageIndex, string sortExp, string empNo, string conditions, ref int totalCount)
        {
            return dal.GetRecordList(pageSize, pageIndex, sortExp, empNo, conditions, ref totalCount);
        }

        public bool Delete(int key)
        {
            return dal.DeleteRecording(key);
        }

        public RECORDING GetModel(int key)
        {
            return dal.GetRecording(key);
        }
    }
}
