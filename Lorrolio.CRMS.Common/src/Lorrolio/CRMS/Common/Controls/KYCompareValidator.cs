using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 比较验证控件
    /// </summary>
    public class KYCompareValidator : CompareValidator
    {
    }
}
