/*
 * Code-behind page class whose load handler is empty and runs no server-side logic.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class SystemSetting_CompanyInfoList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
