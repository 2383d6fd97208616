namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 订单状态 (SALES_ORDER.SO_ORDER_STATUS: 3 已完成, 4 已关闭)
    /// </summary>
    public enum OrderStatus
    {
        New,
        Completed = 3,
        ExportStopCompleted = 4
    }
}
