using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustNameIlgAnalysisBL (客户名称查重时忽略的关键字)
    /// </summary>
    public class CustNameIlgAnalysisBL
    {
        private readonly CustNameIlgAnalysisDAL dal = new CustNameIlgAnalysisDAL();

        /// <summary>
        /// 全部关键字 (CNIA_NAME_KEY)
        /// </summary>
        public DataTable GetList()
        {
            return dal.GetList();
        }

        /// <summary>
        /// 除编号为 cniaKey 的记录外，是否已有此关键字
        /// </summary>
        public bool Exist(int cniaKey, string nameKey)
        {
            return dal.Exist(cniaKey, nameKey);
        }
    }
}
