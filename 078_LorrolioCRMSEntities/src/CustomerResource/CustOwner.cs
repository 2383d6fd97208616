using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_EMP_REL (客户的负责员工)
    /// </summary>
    [Serializable]
    public class CustOwner
    {
        public string CER_CUST_KEY { get; set; }
        public string CER_EMP_NO { get; set; }
        /// <summary>
        /// 关系类型 (CER_REL_CD)
        /// </summary>
        public int CER_REL_CD { get; set; }
        public string CER_LST_MAINT_BY { get; set; }
        /// <summary>
        /// 员工姓名
        /// </summary>
        public string CER_EMP_NAME { get; set; }
    }
}
