using System;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 日期范围的截止日期
    /// </summary>
    public class MaxDate : DatePicker
    {
    }
}
