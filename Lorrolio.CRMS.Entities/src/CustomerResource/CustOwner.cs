/*
 * Serializable holder linking a customer key to an employee number, with the employee's name and
 * an int relation code alongside.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_EMP_REL (客户负责人)
    /// </summary>
    [Serializable]
    public class CustOwner
    {
        public string CER_CUST_KEY { get; set; }
        public string CER_EMP_NO { get; set; }
        /// <summary>负责人姓名 (EMPLOYEE.EMP_NAME)</summary>
        public string CER_EMP_NAME { get; set; }
        public int CER_REL_CD { get; set; }
        public string CER_LST_MAINT_BY { get; set; }

    }
}
