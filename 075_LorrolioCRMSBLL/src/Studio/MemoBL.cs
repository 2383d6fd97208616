using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.Entities.Studio;

namespace Lorrolio.CRMS.BLL.Studio
{
    /// <summary>
    /// 业务逻辑类 MemoBL (备忘 MEMO)
    /// </summary>
    public class MemoBL
    {
        private readonly MemoDA dal = new MemoDA();

        /// <summary>
        /// 按编号取备忘，没有时返回null
        /// </summary>
        public Memo GetModel(string key)
        {
            return dal.GetModel(key);
        }

        public bool Update(Memo model)
        {
            return dal.Update(model);
        }
    }
}
