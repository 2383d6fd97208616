using System.Data;
using Lorrolio.CRMS.DAL.Studio;

namespace Lorrolio.CRMS.BLL.Studio
{
    /// <summary>
    /// 业务逻辑类 TrackContactOutBL (外出拜访客户)
    /// </summary>
    public class TrackContactOutBL
    {
        private readonly TrackContactOutDA dal = new TrackContactOutDA();

        /// <summary>
        /// 按编号取拜访单 (一行，没有时为空表)
        /// </summary>
        public void DtInitValue(string key, ref DataTable dt)
        {
            dt = dal.GetDetail(key);
        }
    }
}
