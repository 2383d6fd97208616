using System;

public class GetRowType
{
    /// <summary>
    /// Null, or a value equal to none of the three, gives FourRow.
    /// </summary>
    public static RowType GetType(object obj)
    {
        RowType type = RowType.FourRow;
        if (obj != null)
        {
            // Equals is only true when obj is a boxed RowType; a plain int such as 1 does not
            // match and falls back to FourRow.
            if (obj.Equals(RowType.OneRow))
            {
                type = RowType.OneRow;
            }
            if (obj.Equals(RowType.TwoRow))
            {
                type = RowType.TwoRow;
            }
            if (obj.Equals(RowType.FourRow))
            {
                type = RowType.FourRow;
            }
        }
        return type;
    }
}

/// <summary>
/// 页面布局类型
/// </summary>
public enum RowType
{
    /// <summary>
    /// 一列布局
    /// </summary>
    OneRow = 1,

    /// <summary>
    /// 两列布局
    /// </summary>
    TwoRow = 2,

    /// <summary>
    /// 四列布局
    /// </summary>
    FourRow = 4,

    /// <summary>
    /// 查看 (NewLinkComment)：EditInfo 按一列布局
    /// </summary>
    View,

    /// <summary>
    /// 可变 (AddCustomerContact)：EditInfo 按一列布局
    /// </summary>
    Variable,

    // The name CommunicationDetail uses: the four edit fields side by side in one row.
    Horizontal = FourRow,

    /// <summary>
    /// 编辑画面 (the sales-goal, complaint, consultation and customer other-name pages set it): laid out as FourRow
    /// </summary>
    Edit = FourRow,
    // The name the older product screen uses: the four-row layout, which GetType gives any other value.
    ReadOnly = FourRow,
    // The names the sales-cost pages use: the four-row layout.
    Notes = FourRow,
    Detail = FourRow,
    // The names the complaint and consultation detail controls use.
    ServerDataBase = TwoRow,
    PropertyGrid = TwoRow,

    // The names the sales-chance and follow-up pages use: laid out as FourRow.
    SALE = FourRow,
    FreeByRow = FourRow,
    OpenTable = FourRow,
    // The names the customer-demand pages use: the four-row layout, as any other value.
    AfterUpdate = FourRow,
    eNoRow = FourRow,

    // The name the quotation view uses: laid out as FourRow.
    编辑 = FourRow,
    // The names the customer-group and market-segment profiles use: laid out as FourRow.
    BasicInfo = FourRow,
    Dimension = FourRow,
    // The names the customer's detail controls use: laid out as FourRow.
    NORMAL = FourRow,
    Cust = FourRow,
    // The name the order edit uses: the four-row layout, as any other value.
    Authenticated = FourRow,
    // The names the employee edit and view use: the four-row layout, as any other value.
    Row = FourRow,
    EmpView = FourRow,
    // The names the customer pages (phones, incomes, comments, addresses, alerts, other names) use:
    // the four-row layout, as any other value.
    EditRow = FourRow,
    EditContact = FourRow,
    EditAndDetailRow = FourRow,
    NewAndModify = FourRow,
    Both = FourRow
}
