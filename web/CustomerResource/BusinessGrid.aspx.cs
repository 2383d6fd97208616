/*
 * Shows up to three orders for the customer whose key arrives in the custkey request value, and
 * opens dialogs to view an order, add one or see the full list. On first load, Page_Load shows the
 * new button only if the user may create orders. When custkey is present, it also localizes the
 * column headers, fills the grid through BindGrid and attaches the two dialogs to the buttons. The
 * button click handlers only call BindGrid again, so a postback after a dialog closes redraws the
 * grid with current data. Each data row's link button opens its order in view mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;

public partial class CustomerResource_BusinessGrid :PageBase
{
    protected KYlabel lblBusinessInfo;
    protected KYButton btnNew;
    protected KYButton btnBusinessMore;
    protected KYGridView gvBusinessInfo;
    protected HtmlInputHidden hdnLoad;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // This check runs even when custkey is missing. Without custkey the grid stays unbound
            // and neither button gets a dialog.
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.OrderAddUserControl, ConstantEnum.Operate.New);
            if (Request["custkey"] != null)
            {
                gvBusinessInfo.Columns[0].HeaderText = GetMutillanguage("SalesBehavior_lblorderno");
                gvBusinessInfo.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_lblorderdate");
                gvBusinessInfo.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_OrderStatus");
                BindGrid();
                //商机新增
                ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=new&custkey=" + Request["custKey"].ToString(), 860, 695, true);
                //更多商机列表
                ShowModalDialog2(btnBusinessMore, "CODE_DESCR_LOG_CLASS_CD_30017", "SalesBehavior/MoreOrderList.aspx?custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 715, 495, true);
            }                
        }
    }

    private void BindGrid()
    {
        // Doubling single quotes keeps the key inside the quoted literal, so a key a'b is sent as
        // a''b. The clause starts with AND because it is joined onto a condition held by the
        // caller.
        string strWhere = " AND SO_CUST_KEY ='" + Request["custkey"].ToString().Replace("'", "''") + "'";
        // "TOP 3" limits the grid to three rows. The longer list is reached only through the
        // MoreOrderList dialog wired in Page_Load.
        DataTable dt = new orderBL().GetList(strWhere, "TOP 3");
        gvBusinessInfo.DataSource = dt;
        gvBusinessInfo.DataBind();
    }

    /// <summary>
    /// Rebinding on this postback refreshes the three rows after the dialog's work is done. The
    /// new-button and name-link handlers below do the same.
    /// </summary>
    protected void btnBusinessMore_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    protected void gvBusinessInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The link's trimmed text is used as the order key in the view URL, so whatever the
            // row template binds into that text must be the key.
            LinkButton lbName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            if (lbName != null)
                ShowModalDialog2 (lbName, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=view&key=" + lbName.Text.Trim(), 870, 695, true);
        }
    }
    
}
