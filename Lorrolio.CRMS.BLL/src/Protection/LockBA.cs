/*
 * Business layer for user lock records that hands every call unchanged to one LockDA created with
 * the object, so lookups, paging counts, null results and failures are exactly what the data layer
 * produces.
 */
using System.Collections.Generic;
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

        public Lock GetLock(string userName)
        {
            return dal.GetLock(userName);
        }

        public bool AddLock(Lock model)
        {
            return dal.AddLock(model);
        }

        public bool UpdateLock(Lock model)
        {
            return dal.UpdateLock(model);
        }

        public bool DeleteLock(Lock model)
        {
            return dal.DeleteLock(model);
        }

        /// <summary>
        /// pageSize, pageIndex and the filling of count are all left to LockDA.GetLocks.
        /// </summary>
        public IList<Lock> GetLocks(int pageSize, int pageIndex, out int count)
        {
            return dal.GetLocks(pageSize, pageIndex, out count);
        }
    }
}
