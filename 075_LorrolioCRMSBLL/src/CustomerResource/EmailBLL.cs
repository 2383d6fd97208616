using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 EmailBLL (邮件；群发的接收人：type 1 邮件，2 短信)
    /// </summary>
    public class EmailBLL
    {
        private readonly EmailDAL dal = new EmailDAL();

        /// <summary>
        /// 员工该类接收人的第 pageIndex 页，totalCount 为全部行数
        /// </summary>
        public DataTable GetReceiverList(int pageSize, int pageIndex, string empNo, int type, out int totalCount)
        {
            return dal.GetReceiverList(pageSize, pageIndex, empNo, type, out totalCount);
        }

        /// <summary>
        /// 删除员工的一个接收人
        /// </summary>
        public void DeleteSingleReceiver(string empNo, string custKey, string contactKey, int type)
        {
            dal.DeleteSingleReceiver(empNo, custKey, contactKey, type);
        }

        /// <summary>
        /// 删除员工该类的全部接收人
        /// </summary>
        public void DeleteAllReceiver(string empNo, int type)
        {
            dal.DeleteAllReceiver(empNo, type);
        }

        /// <summary>
        /// 加一个接收人 (客户、联系人、地址与是否接收)
        /// </summary>
        public void InsertReceiver(string empNo, string custKey, string custName, string contactKey, string contactName, int type, string address, string acceptType, string remark)
        {
            dal.InsertReceiver(empNo, custKey, custName, contactKey, contactName, type, address, acceptType, remark);
        }

        /// <summary>
        /// 把查询条件下有地址的全部群发对象 (sendObject 1 客户，2 联系人) 加为接收人
        /// </summary>
        public void SaveAllReceiver(SelectCondition condition, int type, int sendObject)
        {
            dal.SaveAllReceiver(condition, type, sendObject);
        }
    }
}
