using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 按钮
    /// </summary>
    public class KYButton : Button
    {
    }
}
