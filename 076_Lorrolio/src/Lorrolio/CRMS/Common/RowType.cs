namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// Values equal the count of items per row, so they can be used directly as numbers.
    /// </summary>
    public enum RowType : int
    {
        OneRow = 1,
        TwoRow = 2,
        FourRow = 4
    }
}
