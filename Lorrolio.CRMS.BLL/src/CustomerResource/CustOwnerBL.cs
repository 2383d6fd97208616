/*
 * Manages which employees are responsible for a customer. It turns the DataTables from one shared
 * CustOwnerDAL into CustOwner objects and reduces the DAL's counts and affected-row numbers to
 * booleans. GetCustOwner is the single source for the existence checks. The per-salesperson
 * customer limit is read from system setting 15 through SysInfoBL on every call.
 */
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustOwnerBL (客户负责人)
    /// </summary>
    public class CustOwnerBL
    {
        private readonly CustOwnerDAL dal = new CustOwnerDAL();

        public List<CustOwner> GetCustOwnerEmpInfoList(string custKey)
        {
            List<CustOwner> list = new List<CustOwner>();
            foreach (DataRow dr in dal.GetCustOwnerEmpInfoList(custKey).Rows)
            {
                // Only the customer key, employee number and name are filled in. CER_REL_CD keeps
                // its default here, unlike the rows built by GetCustOwnerList.
                list.Add(new CustOwner { CER_CUST_KEY = custKey, CER_EMP_NO = dr["CER_EMP_NO"].ToString(), CER_EMP_NAME = dr["CER_EMP_NAME"].ToString() });
            }
            return list;
        }

        /// <summary>
        /// 员工对客户的负责关系；没有时返回null
        /// </summary>
        public CustOwner GetCustOwner(string custKey, string empNo)
        {
            DataTable dt = dal.GetCustOwner(custKey, empNo);
            // A null table and an empty table both mean that no relation exists. CheckExists
            // depends on this null result.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Only the first row is read. The key and employee number come from the arguments, not
            // from the row.
            return new CustOwner { CER_CUST_KEY = custKey, CER_EMP_NO = empNo, CER_EMP_NAME = dt.Rows[0]["CER_EMP_NAME"].ToString(), CER_REL_CD = Method.FixToInt(dt.Rows[0]["CER_REL_CD"]) };
        }

        public bool CheckExists(CustOwner owner)
        {
            return CheckExists(owner.CER_CUST_KEY, owner.CER_EMP_NO);
        }

        public bool CheckExists(string custKey, string empNo)
        {
            // Existence is derived from GetCustOwner, so this runs the same query and builds a
            // model only to test it for null.
            return GetCustOwner(custKey, empNo) != null;
        }

        public bool AddCustOwner(CustOwner owner)
        {
            // Success means that the DAL reported at least one affected row. A result of 0 or less
            // gives false.
            return dal.AddCustOwner(owner.CER_CUST_KEY, owner.CER_EMP_NO, owner.CER_REL_CD, owner.CER_LST_MAINT_BY) > 0;
        }

        /// <summary>
        /// 员工负责的客户数已达每个业务员的客户上限 (SYS_INFO 15；空或 0 为不限)
        /// </summary>
        public bool SalesCustCountExceedingMaximum(string empNo)
        {
            SysInfo info = new SysInfoBL().Select(15);
            // A missing setting row, or a value that converts to 0, gives max = 0, which means no
            // limit.
            int max = info == null ? 0 : Method.FixToInt(info.Sys_Value);
            // The && short-circuits, so the employee's customers are counted only when a limit is
            // set. Example: Sys_Value "20" and an employee with 20 customers gives 20 >= 20, which
            // is true, so the limit is reached.
            return max > 0 && dal.GetCustCountOfEmp(empNo) >= max;
        }

        /// <summary>
        /// 客户是否为公共客户 (没有负责人)
        /// </summary>
        public bool CheckCustisPublic(string custKey)
        {
            // A customer counts as public only when it has exactly zero owner rows.
            return dal.GetOwnerCount(custKey) == 0;
        }

        /// <summary>
        /// 员工放弃负责客户 (设为公共客户)
        /// </summary>
        public bool SetCustToPublic(CustOwner owner)
        {
            // This uses DAL.DeleteCustOwner, while DeleteCustOwner below uses DAL.Delete. The two
            // removals go through different DAL methods, and each reports success when more than
            // zero rows are affected.
            return dal.DeleteCustOwner(owner.CER_CUST_KEY, owner.CER_EMP_NO) > 0;
        }

        /// <summary>
        /// 客户的负责员工与关系类型
        /// </summary>
        public List<CustOwner> GetCustOwnerList(string custKey)
        {
            List<CustOwner> list = new List<CustOwner>();
            // Unlike GetCustOwnerEmpInfoList, each model also reads the customer key and the
            // relation code from the row.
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
        /// 负责人在该客户上是否还有进行中的销售机会
        /// </summary>
        public bool CustOwnerExistsOpp(CustOwner model)
        {
            // The check is made for this one customer and employee pair only.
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
