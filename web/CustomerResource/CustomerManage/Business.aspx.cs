/*
 * Shows one customer's business information. CustKey and Status come from the query string and are
 * kept in view state, then passed to CustBusinessInfo1. On the first request, IsShowXsell decides
 * whether to register a startup script that opens PromoXSell.aspx for this customer in a modeless
 * dialog. It also records the customer in session so the dialog is not opened again for the same
 * customer. On every request the four master-page menu links are pointed at sibling pages that
 * carry the same key and status.
 */
using System;

using System.Web;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketAnalysis.Promotion;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerData;

public partial class CustomerResource_CustomerManage_Business : PageBase
{
    /// <summary>
    /// Used by IsShowXsell to load the customer record and compare its assigned employee with the
    /// current user.
    /// </summary>
    Lorrolio.CRMS.BLL.Customer custBAL = new Lorrolio.CRMS.BLL.Customer();
    /// <summary>
    /// Its FindXsell result is the first gate on whether the cross-sell dialog may appear at all.
    /// </summary>
    Lorrolio.CRMS.BLL.MarketAnalysis.Promotion.Promotion promo = new Lorrolio.CRMS.BLL.MarketAnalysis.Promotion.Promotion();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser asks for a fresh
        // copy instead of showing a cached one.
        this.Page.Response.Expires = -1;

        // When the query string is empty, the key and status already held in view state are kept
        // unchanged.
        if (Request.QueryString.Count > 0)
        {
            MCustKey = Request.QueryString["CustKey"];
            MStatus = Request.QueryString["Status"];
            CustBusinessInfo1.CustKey = MCustKey;
            CustBusinessInfo1.Status = MStatus;
        }

        if (!IsPostBack)
        {
            // This must run after MCustKey is assigned above, because IsShowXsell reads it.
            if (IsShowXsell())
            {
                // The key is stored before the script is emitted, so a later first load of the
                // same customer fails the session check in IsShowXsell and the dialog is not shown
                // twice.
                Session["XsellCustKey"] = MCustKey;
                string url = "../../MarketAnalysis/Promotion/PromoXSell.aspx?CustKey={0}";
                // The key is placed inside a single-quoted JavaScript string, so it goes through
                // both URL and script escaping.
                url = string.Format(url, ScriptUrlValue(MCustKey));
                string openScript = "<script language='javascript' type='text/jscript'>";
                openScript += "window.showModelessDialog('" + url + "','','dialogWidth:820px;dialogLeft:400px');";
                openScript += "</script>";
                if (!this.Page.ClientScript.IsClientScriptBlockRegistered("ShowXSell"))
                {
                    Page.ClientScript.RegisterStartupScript(typeof(string), "ShowXSell", openScript);
                }
            }
        }


        //绑定客户信息菜单
        HyperLink lbtnCustInfo = Master.FindControl("lbtnCustInfo") as HyperLink;//客户信息菜单
        lbtnCustInfo.Attributes["onClick"] = "document.location.href='CustomerInfoNew.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "&CustType=1'";


        HyperLink lnkCustomerLinkMan = Master.FindControl("lbtnLinkMan") as HyperLink;//联系人菜单
        lnkCustomerLinkMan.Attributes["onClick"] = "document.location.href='CustomerLinkMan.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";


        HyperLink lbtnService = Master.FindControl("lbtnService") as HyperLink;//客户服务菜单
        lbtnService.Attributes["onClick"] = "document.location.href='ServiceInfo.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";


        HyperLink lbtnBusiness = Master.FindControl("lbtnBusiness") as HyperLink;//营销记录菜单
        lbtnBusiness.Attributes["onClick"] = "document.location.href='SalesInfo.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";


        lbtnCustInfo.CssClass = "CustomerMenu";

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

            // If no customer has yet triggered the dialog this session, it is shown when the user
            // is a sales manager or the customer's own consultant.
            if (object.Equals(Session["XsellCustKey"], null))
            {
                //判断用户是否为店长身份
                if (Authorization.VaildateSalesManager(UserInfo.UserID))
                    return true;
                //判断用户是否为此客户销售顾问
                CustData custData = custBAL.SearchCustomerByKey(MCustKey);
                // The consultant check compares the customer's CusEmpId with the logged-in user's
                // EmployeeID.
                if (custData.CusEmpId.Equals(UserInfo.EmployeeID))
                    return true;

                return false;
            }
            else
            {
                // If session holds "A" and the customer shown is "B", the same two permission
                // checks run. If the customer shown is "A" again, the result is false.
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
        // Customers without cross-sell never reach the permission checks, and session is left as
        // it is.
        return false;
    }

    private static string ScriptUrlValue(string value)
    {
        // URL-encoding runs first, so "a b&c" becomes "a+b%26c". JavaScript escaping then handles
        // quotes and backslashes, so the value cannot end the surrounding quoted string.
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }

    public string MCustKey
    {
        get
        {
            // Backed by view state so the key survives postbacks. Returns an empty string when
            // nothing has been stored.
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
            // The status is held under view state key "SATUS_M". CustomerLinkMan.aspx uses
            // "Status_M", so the stored values are separate per page.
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
