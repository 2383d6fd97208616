using System.Data;
using Lorrolio.CRMS.DAL.CustomerService;

namespace Lorrolio.CRMS.BLL.CustomerService
{
    /// <summary>
    /// 业务逻辑类 ComplainBL (投诉)
    /// </summary>
    public class ComplainBL
    {
        private readonly ComplainDA dal = new ComplainDA();

        /// <summary>
        /// 投诉对象(部门)名称列表 (DEPT_ID, LAN_ID, LAN_VALUE)
        /// </summary>
        /// <param name="strWhere">以 " AND ..." 起首、对 L.LAN_ID / L.LAN_VALUE 的条件</param>
        public DataTable GetObjList(string strWhere)
        {
            return dal.GetObjList(strWhere);
        }
    }
}
