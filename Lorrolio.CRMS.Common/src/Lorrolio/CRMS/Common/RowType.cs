namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// Values equal the count of items per row, so they can be used directly as numbers.
    /// </summary>
    public enum RowType : int
    {
        OneRow = 1,
        TwoRow = 2,
        FourRow = 4,
        /// <summary>客户资料 (EditCustInfo) 的建立、修改信息；GetRowType 读回时按 FourRow 排列</summary>
        Cust = 3
    }
}
