using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_NAME_ILG_ANALYSIS (客户名称查重时忽略的关键字)
    /// </summary>
    [Serializable]
    public class CustNameIlgAnalysis
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int CNIA_KEY { get; set; }

        /// <summary>
        /// 关键字
        /// </summary>
        public string CNIA_NAME_KEY { get; set; }
    }
}
