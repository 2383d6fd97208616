/*
 * On the first request only, hands the CustId query value to AddressProperty1 as its customer id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class CustomerResource_CustomerManage_AddressInfo : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // An Expires value of -1 makes browsers treat the page as already stale, so it is
            // fetched again.
            this.Response.Expires = -1;
            if (!string.IsNullOrEmpty(Request.QueryString["CustId"] ))
            {
                AddressProperty1.CustomerId =Request.QueryString["CustId"];
            }
        }
    }
}
