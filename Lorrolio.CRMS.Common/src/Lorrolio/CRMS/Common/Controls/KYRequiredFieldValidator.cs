using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 必填验证控件
    /// </summary>
    public class KYRequiredFieldValidator : RequiredFieldValidator
    {
    }
}
