using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 数字输入框
    /// </summary>
    public class KYNumberBox : TextBox
    {
    }
}
