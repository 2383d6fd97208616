/*
 * Hosts five product report controls in a multiview driven by a navigation menu whose item values
 * are view indexes, after checking access for the product report function on first load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;

public partial class MarketAnalysis_Reports_ProductAnalysis : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            AuthorizationReview(Function.MA_PRODUCT_REPORT);
            mvMain.ActiveViewIndex = 0;
            menuNav.Items[0].Selected = true;
        }
    }
    protected void menuNav_MenuItemClick(object sender, MenuEventArgs e)
    {
        // Reselecting the active view returns early, so no report control is touched.
        if (mvMain.ActiveViewIndex == Convert.ToInt32(e.Item.Value))
            return;

        mvMain.ActiveViewIndex = Convert.ToInt32(e.Item.Value);
        // HiddenShowDataButton is called only on the report in the newly shown view; a value with
        // no matching case just switches the view.
        switch (e.Item.Value)
        {
            case "0":
                RptProductSalesQuantity.HiddenShowDataButton();
                break;
            case "1":
                RptProductSaleroom.HiddenShowDataButton();
                break;
            case "2":
                RptProductComplaint.HiddenShowDataButton();
                break;
            case "3":
                RptSingleProductSalesQuantity.HiddenShowDataButton();
                break;
            case "4":
                RptSingleProductSaleroom.HiddenShowDataButton();
                break;
        }
    }
    
}
