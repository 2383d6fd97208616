/*
 * Entry page for sales workflows. On the first load, each "create" link is wired by
 * ShowModalDialog2 to open its form in a modal dialog when the user has Write rights on the
 * matching function, and is disabled otherwise. Browse links are disabled when the user lacks
 * Query rights. Their click handlers check the same right again before telling the client to load
 * the target into the main page. Enabled is kept in view state, so these checks run once and their
 * results hold across postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Resources;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerData;

public class flow : PageBase
{
    protected LinkButton lbtnCreateCust;
    protected LinkButton lbtnCreateNewSale;
    protected LinkButton lbtnCreateTrack;
    protected LinkButton lbtnTrackManager;
    protected LinkButton lbtnCreateCustDemand;
    protected LinkButton LinkButton1;
    protected LinkButton LinkButton2;
    protected LinkButton LinkButton5;
    protected LinkButton lbtnSalesCost;
    protected LinkButton lbtnCreateSalesCost;
    protected LinkButton lbtnCreateQuto;
    protected LinkButton lbtnCreateOrder;
    protected LinkButton lbtnCreateCont;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Each grant pairs a button with a title, a target URL and two numbers, for example
            // 830 and 500 for the customer form. Some titles are resource-style keys such as
            // CUST_CREATE, while others are literal text.
            if (Authorization.Validate(User_ID, Function.F_CreateCustomer, Operate.O_Write))
            {
                ShowModalDialog2(lbtnCreateCust, "CUST_CREATE", "CustomerResource/CustomerManage/CreateCustomer.aspx", 830, 500, true);
            }
            else
            {
                lbtnCreateCust.Enabled = false;
            }
            if (Authorization.Validate(User_ID, Function.F_AutoSeller, Operate.O_Write))
            {
                ShowModalDialog2(lbtnCreateNewSale, "SB_NEW_SALESCHANCE", "SalesBehavior/SalesChance/CreateNewSale.aspx", 520, 530, true);
            }
            else
            {
                lbtnCreateNewSale.Enabled = false;
            }
            if (Authorization.Validate(User_ID, Function.F_Demand, Operate.O_Write))
            {
                ShowModalDialog2(lbtnCreateCustDemand, "新建客户需求", "SalesBehavior/CustomerDemand/AddCustomerDemand.aspx", 700, 400, true);
            }
            else
            {
                lbtnCreateCustDemand.Enabled = false;
            }
            if (Authorization.Validate(User_ID, Function.F_Track, Operate.O_Write))
            {
                // The operate=Create query value travels with the URL to the track page.
                ShowModalDialog2(lbtnCreateTrack, "SB_NEW_TRACK", "SalesBehavior/Track/TrackInfo.aspx?operate=Create", 700, 500, true);
            }
            else
            {
                lbtnCreateTrack.Enabled = false;
            }
            if (Authorization.Validate(User_ID, Function.F_XsQuoProduct, Operate.O_Write))
            {
                // Opens the generic CommonPage.aspx, and the Val query value names the user
                // control it should host.
                ShowModalDialog2(lbtnCreateQuto, "QUOTATION_ADD_PRODUCT", "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx", 800, 600, true);
            }
            else
            {
                lbtnCreateQuto.Enabled = false;
            }
            if (Authorization.Validate(User_ID, Function.F_OrderInterface, Operate.O_Write))
            {
                ShowModalDialog2(lbtnCreateOrder, "ORDER_CREATE", "MarketingManagement/Orders/CreateOrder.aspx", 800, 600, true);
            }
            else
            {
                lbtnCreateOrder.Enabled = false;
            }
            if (Authorization.Validate(User_ID, Function.F_ContractManage, Operate.O_Write))
            {
                // The contract form also goes through CommonPage.aspx, with both the control path
                // and a PageTitle passed in the query string.
                ShowModalDialog2(lbtnCreateCont, "新建合同", "CommonPage.aspx?Val=MarketingManagement/Usercontrols/NewContract.ascx&PageTitle=新建合同", 800, 600, true);
            }
            else
            {
                lbtnCreateCont.Enabled = false;
            }
            if (Authorization.Validate(User_ID, Function.F_SalesCost, Operate.O_Write))
            {
                ShowModalDialog2(lbtnCreateSalesCost, "新建销售费用", "SalesBehavior/SalesCost/AddSalesCost.aspx", 670, 500, true);
            }
            else
            {
                lbtnCreateSalesCost.Enabled = false;
            }
            // Browse links need only the Query right; they are not wired to a dialog here, and
            // their click handlers navigate instead.
            if (!Authorization.Validate(User_ID, Function.F_Track, Operate.O_Query))
            {
                lbtnTrackManager.Enabled = false;
            }
            if (!Authorization.Validate(User_ID, Function.F_SalesCost, Operate.O_Query))
            {
                lbtnSalesCost.Enabled = false;
            }
            // LinkButton1 depends on the customer-management Query right.
            if (!Authorization.Validate(User_ID, Function.F_CustManagementInfo, Operate.O_Query))
            {
                LinkButton1.Enabled = false;
            }
            // LinkButton2 is disabled for every user, whatever rights they hold.
            LinkButton2.Enabled = false;
           
        }
    }
    protected void lbtnTrackManager_Click(object sender, EventArgs e)
    {
        // The right is checked again at click time, so a postback raised for this button by a user
        // without Query rights does nothing.
        if (Authorization.Validate(User_ID, Function.F_Track, Operate.O_Query))
        {
            // The main page is loaded through client script rather than a server redirect.
            ExecuteClientFunction("loadMainPage('SalesBehavior/Track/TrackManager.aspx')");
        }
    }
    protected void lbtnSalesCost_Click(object sender, EventArgs e)
    {
        // Same re-check as the track handler, here for the sales-cost Query right.
        if (Authorization.Validate(User_ID, Function.F_SalesCost, Operate.O_Query))
        {
            ExecuteClientFunction("loadMainPage('SalesBehavior/SalesCost/SalesCostGeneral.aspx')");
        }
    }
}
