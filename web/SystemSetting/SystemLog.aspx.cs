/*
 * An empty code-behind: the page derives directly from Page, not PageBase, and runs no code on
 * load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;

public partial class SystemSetting_SystemLog : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
