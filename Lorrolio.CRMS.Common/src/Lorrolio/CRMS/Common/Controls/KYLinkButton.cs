using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 链接按钮
    /// </summary>
    public class KYLinkButton : LinkButton
    {
    }
}
