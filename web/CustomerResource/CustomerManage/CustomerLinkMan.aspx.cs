/*
 * Shows one customer's contact people. On the first request only, it copies CustKey and Status
 * from the query string into view state and passes them to CustomerLinkMan1. It then wires the
 * four master-page menu links to sibling pages with the same values and highlights the contacts
 * link. Postbacks skip all of this and rely on values kept from the first request.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

public partial class CustomerResource_CustomerManage_CustomerLinkMan : PageBase
{

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        // Everything, including the menu wiring, runs only on the initial GET.
        if (!Page.IsPostBack)
        {
            if (Request.QueryString.Count > 0)
            {
                MCustKey = Request.QueryString["CustKey"];
                CustomerLinkMan1.CustomerId = MCustKey;
                MStatus = Request.QueryString["Status"];
                CustomerLinkMan1.Status = MStatus;
            }
            //绑定客户信息菜单
            HyperLink lbtnCustInfo = Master.FindControl("lbtnCustInfo") as HyperLink;//客户信息菜单
            // No CustType parameter is appended for the customer-info link on this page.
            lbtnCustInfo.Attributes["onClick"] = "document.location.href='CustomerInfoNew.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";


            HyperLink lnkCustomerLinkMan = Master.FindControl("lbtnLinkMan") as HyperLink;//联系人菜单
            lnkCustomerLinkMan.Attributes["onClick"] = "document.location.href='CustomerLinkMan.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";


            HyperLink lbtnService = Master.FindControl("lbtnService") as HyperLink;//客户服务菜单
            lbtnService.Attributes["onClick"] = "document.location.href='ServiceInfo.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";


            HyperLink lbtnBusiness = Master.FindControl("lbtnBusiness") as HyperLink;//营销记录菜单
            lbtnBusiness.Attributes["onClick"] = "document.location.href='SalesInfo.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";


            // Marks the contacts link as the current menu entry.
            lnkCustomerLinkMan.CssClass = "CustomerMenu";
        }
    }

    private static string ScriptUrlValue(string value)
    {
        // URL-encodes then script-escapes the value, because it is embedded in a quoted JavaScript
        // navigation string.
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }
    public string MCustKey
    {
        get
        {
            // Returns an empty string rather than null when the query string gave no key.
            if (ViewState["CustKey_M"] != null)
                return ViewState["CustKey_M"].ToString();
            else
                return String.Empty;
        }
        set
        {
            ViewState["CustKey_M"] = value;
        }

    }
    public string MStatus
    {
        get
        {
            if (ViewState["Status_M"] != null)
                return ViewState["Status_M"].ToString();
            else
                return String.Empty;
        }
        set
        {
            ViewState["Status_M"] = value;
        }
    }
}
