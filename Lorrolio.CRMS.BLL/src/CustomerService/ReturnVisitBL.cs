using System.Data;
using Lorrolio.CRMS.DAL.CustomerService;
using Lorrolio.CRMS.Entities.CustomerService;

namespace Lorrolio.CRMS.BLL.CustomerService
{
    /// <summary>
    /// 业务逻辑类 ReturnVisitBL (咨询、投诉的处理与回访记录)
    /// </summary>
    public class ReturnVisitBL
    {
        private readonly ReturnVisitDA dal = new ReturnVisitDA();

        /// <summary>
        /// 处理记录
        /// </summary>
        /// <param name="strWhere">以 " AND ..." 起首的条件，如 " AND REV_TYPE=2 AND REV_ADV_CLP_KEY=N'...'"</param>
        public DataTable GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 新增一笔处理记录
        /// </summary>
        public void Add(ReturnVisit model)
        {
            dal.Add(model);
        }
    }
}
