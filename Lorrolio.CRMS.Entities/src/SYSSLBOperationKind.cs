namespace CommonUI
{
    /// <summary>
    /// 业务种类 (the module id the order search pages with, as SelectOrder's ModuleID).
    /// </summary>
    public static class SYSSLBOperationKind
    {
        public const int 订单 = 30070;
    }
}
