using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustOwnerBL (客户负责人)
    /// </summary>
    public class CustOwnerBL
    {
        private readonly CustOwnerDAL dal = new CustOwnerDAL();

        /// <summary>
        /// 客户的负责员工 (CER_EMP_NO, CER_EMP_NAME)
        /// </summary>
        public List<CustOwner> GetCustOwnerEmpInfoList(string custKey)
        {
            List<CustOwner> list = new List<CustOwner>();
            foreach (DataRow dr in dal.GetCustOwnerEmpInfoList(custKey).Rows)
            {
                CustOwner model = new CustOwner();
                model.CER_CUST_KEY = custKey;
                model.CER_EMP_NO = dr["CER_EMP_NO"].ToString();
                model.CER_EMP_NAME = dr["CER_EMP_NAME"].ToString();
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 客户的负责员工与关系类型
        /// </summary>
        public List<CustOwner> GetCustOwnerList(string custKey)
        {
            List<CustOwner> list = new List<CustOwner>();
            foreach (DataRow dr in dal.GetCustOwnerList(custKey).Rows)
            {
                CustOwner model = new CustOwner();
                model.CER_CUST_KEY = dr["CER_CUST_KEY"].ToString();
                model.CER_EMP_NO = dr["CER_EMP_NO"].ToString();
                model.CER_EMP_NAME = dr["CER_EMP_NAME"].ToString();
                model.CER_REL_CD = Method.FixToInt(dr["CER_REL_CD"]);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 员工是否已是客户的负责人
        /// </summary>
        public bool CheckExists(CustOwner model)
        {
            return dal.CheckExists(model.CER_CUST_KEY, model.CER_EMP_NO);
        }

        /// <summary>
        /// 新增客户负责人
        /// </summary>
        public bool AddCustOwner(CustOwner model)
        {
            return dal.Add(model) > 0;
        }

        /// <summary>
        /// 负责人在该客户上是否还有进行中的销售机会
        /// </summary>
        public bool CustOwnerExistsOpp(CustOwner model)
        {
            return dal.ExistsOpenOpportunity(model.CER_CUST_KEY, model.CER_EMP_NO);
        }

        /// <summary>
        /// 删除客户负责人
        /// </summary>
        public bool DeleteCustOwner(CustOwner model)
        {
            return dal.Delete(model.CER_CUST_KEY, model.CER_EMP_NO) > 0;
        }
    }
}
