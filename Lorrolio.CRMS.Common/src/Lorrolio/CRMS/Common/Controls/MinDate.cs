using System;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 日期范围的起始日期
    /// </summary>
    public class MinDate : DatePicker
    {
    }
}
