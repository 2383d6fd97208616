/*
 * Derives straight from System.Web.UI.Page rather than PageBase, and its Page_Load is empty, so
 * serving it runs no server logic of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using System.Data.SqlClient;
using Lorrolio.CRMS.Entities.SystemSetting;

public class CustomerResource_ViewEmailHtml : System.Web.UI.Page
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
