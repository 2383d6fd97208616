/*
 * Page deriving from PageBase with an empty Page_Load, so it adds no server-side behavior of its
 * own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;

/// <summary>
/// 访问客户关怀平台自动跳转至这个页面
/// </summary>
public partial class _Default : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
