using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_COSTS (费用清单)
    /// </summary>
    [Serializable]
    public class CostModel
    {
        public string SCS_KEY { get; set; }
        public string SCS_EMP_NO { get; set; }
        public DateTime SCS_CREATE_DT { get; set; }
    }
}
