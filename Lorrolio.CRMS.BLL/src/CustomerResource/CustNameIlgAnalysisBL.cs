using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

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

        /// <summary>
        /// 全部关键字，按 sortConditions (列 方向) 排序，为空时不排序
        /// </summary>
        public DataTable GetList(string sortConditions)
        {
            return dal.GetList(sortConditions);
        }

        /// <summary>
        /// 新增关键字，成功时 item.CNIA_KEY 为新编号
        /// </summary>
        public bool Add(CustNameIlgAnalysis item)
        {
            return dal.Add(item);
        }

        /// <summary>
        /// 修改关键字
        /// </summary>
        public bool Update(CustNameIlgAnalysis item)
        {
            return dal.Update(item);
        }

        /// <summary>
        /// 删除关键字
        /// </summary>
        public bool Delete(int cniaKey)
        {
            return dal.Delete(cniaKey);
        }

        /// <summary>
        /// 全部客户的编号与名称 (CUST_KEY, CUS_NM_LINE)
        /// </summary>
        public DataTable GetAllCustName()
        {
            return dal.GetAllCustName();
        }

        /// <summary>
        /// 在一个事务中执行重置客户名称关键字 (CUS_NAME_KEY) 的语句
        /// </summary>
        public bool ResetKeys(List<string> updateSqls)
        {
            return dal.ResetKeys(updateSqls);
        }
    

        /// <summary>
        /// 尚无名称关键字的客户名称 (CUS_NM_LINE)
        /// </summary>
        public DataTable GetCustName()
        {
            return dal.GetCustName();
        }
    }
}
