namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 订单状态
    /// </summary>
    public enum OrderStatus
    {
        New,
        Completed,
        ExportStopCompleted
    }
}
