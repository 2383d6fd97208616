using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 自定义验证控件
    /// </summary>
    public class KYCustomValidator : CustomValidator
    {
    }
}
