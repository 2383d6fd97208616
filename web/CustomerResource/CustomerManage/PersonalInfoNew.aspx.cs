/*
 * Shows one customer's personal information, passing CustKey and Status from the query string into
 * CustPersonalInfo1 and keeping them in view state across postbacks. On the first request, if the
 * customer has cross-sell and the user is a sales manager or the assigned consultant, a startup
 * script opens PromoXSell.aspx in a modeless dialog. The customer key is written to session so
 * repeated loads of the same customer do not reopen it. On every request, the four master-page
 * menu links are set to navigate to sibling pages with the same key and status.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketAnalysis.Promotion;
using Lorrolio.CRMS.Entities.CustomerData;

public partial class CustomerResource_CustomerManage_PersonalInfoNew :PageBase
{
    /// <summary>
    /// Supplies FindXsell, the first condition checked by IsShowXsell.
    /// </summary>
    Lorrolio.CRMS.BLL.MarketAnalysis.Promotion.Promotion promo = new Lorrolio.CRMS.BLL.MarketAnalysis.Promotion.Promotion();
    /// <summary>
    /// Used to load the customer record for the assigned-consultant check.
    /// </summary>
    Lorrolio.CRMS.BLL.Customer custBAL = new Lorrolio.CRMS.BLL.Customer();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Expiry of -1 makes the browser treat the page as stale and request it again.
        this.Page.Response.Expires = -1;

        // Only a non-empty query string replaces the key and status. Otherwise the view state
        // values from earlier requests remain.
        if (Request.QueryString.Count > 0)
        {
            MCustKey = Request.QueryString["CustKey"];
            MStatus = Request.QueryString["Status"];
            CustPersonalInfo1.Status = MStatus;
            CustPersonalInfo1.CustKey = MCustKey;
        }

        if (!IsPostBack)
        {
            
            // Depends on MCustKey having been set just above.
            if (IsShowXsell())
            {
                // Recording the key here means the next first load of this same customer returns
                // false from IsShowXsell.
                Session["XsellCustKey"] = MCustKey;
                string url = "../../MarketAnalysis/Promotion/PromoXSell.aspx?CustKey={0}";
                // The key ends up inside a quoted JavaScript string, so it is both URL-encoded and
                // script-escaped.
                url = string.Format(url, ScriptUrlValue(MCustKey));
                string openScript = "<script language='javascript' type='text/jscript'>";
                openScript += "window.showModelessDialog('" + url + "','','dialogWidth:820px;dialogLeft:400px');";
                openScript += "</script>";
                if (!this.Page.ClientScript .IsClientScriptBlockRegistered("ShowXSell"))
                {
                    // The dialog is opened by a startup script, so it runs as the page loads in
                    // the browser.
                    Page.ClientScript.RegisterStartupScript(typeof(string), "ShowXSell", openScript);
                }
            }
        }

        //绑定客户信息菜单
        HyperLink lbtnCustInfo = Master.FindControl("lbtnCustInfo") as HyperLink;//客户信息菜单
        // CustType=1 is appended only on the customer-info link.
        lbtnCustInfo.Attributes["onClick"] = "document.location.href='CustomerInfoNew.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "&CustType=1'";
        lbtnCustInfo.CssClass = "CustomerMenu";


        HyperLink lnkCustomerLinkMan = Master.FindControl("lbtnLinkMan") as HyperLink;//联系人菜单
        lnkCustomerLinkMan.Attributes["onClick"] = "document.location.href='CustomerLinkMan.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";

        HyperLink lbtnService = Master.FindControl("lbtnService") as HyperLink;//客户服务菜单
        lbtnService.Attributes["onClick"] = "document.location.href='ServiceInfo.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";

        HyperLink lbtnBusiness = Master.FindControl("lbtnBusiness") as HyperLink;//营销记录菜单
        lbtnBusiness.Attributes["onClick"] = "document.location.href='SalesInfo.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";
	
    }

    /// <summary>
    /// 判断当前用户是否有权限操作此客户
    /// </summary>
    /// <returns></returns>
    private bool IsShowXsell()
    {
        //判断此客户是否有交叉销售权限
        if (promo.FindXsell(MCustKey))
        {
            
            // With no cross-sell customer in session yet, a sales manager or the customer's
            // consultant gets the dialog, and anyone else does not.
            if (object.Equals(Session["XsellCustKey"], null))
            {
                //判断用户是否为店长身份
                if (Authorization.VaildateSalesManager(UserInfo.UserID))
                    return true;
                //判断用户是否为此客户销售顾问
                CustData custData = custBAL.SearchCustomerByKey(MCustKey);
                // Compares the customer's CusEmpId with the current user's EmployeeID.
                if (custData.CusEmpId.Equals(UserInfo.EmployeeID))
                    return true;

                return false;
            }
            else
            {
                // Only a different customer than the one last stored re-runs the permission
                // checks. Session "A" while viewing "A" gives false, while viewing "B" the checks
                // run.
                if (Session["XsellCustKey"].ToString() != MCustKey)
                {
                    //判断用户是否为店长身份
                    if (Authorization.VaildateSalesManager(UserInfo.UserID))
                        return true;
                    //判断用户是否为此客户销售顾问
                    CustData custData = custBAL.SearchCustomerByKey(MCustKey);
                    if (custData.CusEmpId.Equals(UserInfo.EmployeeID))
                        return true;

                    return false;
                }
                else
                    return false;
            }

        }
        // Reached when FindXsell is false, and session is then not touched.
        return false;
    }

    private static string ScriptUrlValue(string value)
    {
        // Example: "a b&c" becomes "a+b%26c" before JavaScript escaping is applied.
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }

    public string MCustKey
    {
        get
        {
            // Empty string when no key was stored, so string concatenation and comparisons never
            // see null.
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
            // View state key "SATUS_M", the same spelling Business.aspx uses.
            if (ViewState["SATUS_M"] != null)
                return ViewState["SATUS_M"].ToString();
            else
                return String.Empty;
        }
        set
        {
            ViewState["SATUS_M"] = value;
        }
    }


}
