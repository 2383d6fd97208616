using System;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls
{
    /// <summary>
    /// 超链接
    /// </summary>
    public class KYHyperLink : HyperLink
    {
    }
}
