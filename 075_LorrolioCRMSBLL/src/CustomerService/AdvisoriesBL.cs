using Lorrolio.CRMS.DAL.CustomerService;
using Lorrolio.CRMS.Entities.CustomerService;

namespace Lorrolio.CRMS.BLL.CustomerService
{
    /// <summary>
    /// 业务逻辑类 AdvisoriesBL (客户咨询)
    /// </summary>
    public class AdvisoriesBL
    {
        private readonly AdvisoriesDA dal = new AdvisoriesDA();

        /// <summary>
        /// 按编号取咨询，没有时返回null
        /// </summary>
        public Advisories GetModel(string advKey)
        {
            return dal.GetModel(advKey);
        }
    }
}
