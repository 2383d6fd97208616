using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_ORDER_DETAIL (订单产品)；合同画面只建其实例
    /// </summary>
    [Serializable]
    public class OrderDetail
    {
    }
}
