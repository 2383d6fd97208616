using Lorrolio.CRMS.DAL.Protection;
using Lorrolio.CRMS.Entities.Protection;

namespace Lorrolio.CRMS.BLL.Protection
{
    /// <summary>
    /// 业务逻辑类 LockBA (用户加密锁)
    /// </summary>
    public class LockBA
    {
        private readonly LockDA dal = new LockDA();

        public Lock GetLock(string idHeight, string idLow)
        {
            return dal.GetLock(idHeight, idLow);
        }
    }
}
