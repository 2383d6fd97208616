/*
 * Every load, postbacks included, wires Button3 to open the CustomerGeneral search in an 800 by
 * 600 dialog; Button3_Click then shows the CustList and NameList session values in two labels.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class CustomerResource_CustomerManage_Test : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;


        LinkMan linkman = new LinkMan();

        string url = "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search&more=more";

        ShowModalDialog(Button3, "", url, 800, 600, true);
    }

    protected void Button3_Click(object sender, EventArgs e)
    {
        // Both session values must be present, or ToString throws.
        Label1.Text = SessionState["CustList"].ToString();
        Label2.Text = SessionState["NameList"].ToString();
    }

}
