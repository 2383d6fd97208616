/*
 * A page with an empty load handler; it derives directly from System.Web.UI.Page, not from
 * PageBase like the other pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class PostData : System.Web.UI.Page
{
    #region 事件

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    #endregion
}
