/*
 * Shows a paged, sortable list of the valid flows of one flow type, taken from the integer "ty"
 * query-string value, with localized headers and a link on each row to the flow's detail dialog.
 * First load and paging bind through BindGrid with the default sort. Sorting calls BaseBindGrid
 * with the clicked column and a direction toggled in a hidden field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Entities.FlowAudit;
using ValraLix;
using Lorrolio.CRMS.DAOFactory.FlowAudit;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;

public class FlowAudit_ViewFlow : PageBase
{
    protected KYGridView gvFlow;
    protected AspNetPager pager;
    protected HiddenField hfSortDirection;
    protected HtmlForm form1;

    FlowBLL flowBll = new FlowBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            InitMuti();
            BindGrid(1);
        }
    }
    private void BindGrid(int pageIndex)
    {
        BaseBindGrid(pageIndex, null, null);
    }

    private void BaseBindGrid(int PageIndex, string field, string order)
    {
        int intType = -1;
        // If "ty" is missing or is not an integer, nothing is bound and the grid and pager keep
        // their empty state.
        if (int.TryParse(Request.QueryString["ty"], out intType))
        {
            int rowsSize;
            // The page size is fixed at 20 here rather than taken from UIHelper. Without a field
            // or order, the list sorts by FLOW_KEY descending.
            int pageSize = 20;
            field = string.IsNullOrEmpty(field) ? "FLOW_KEY" : field;
            order = string.IsNullOrEmpty(order) ? "DESC" : order;
            // Only rows with FLOW_IS_VALID=1 and the requested type are returned, and rowsSize
            // receives the total count for the pager.
            DataTable dt = flowBll.GetList(pageSize, PageIndex, " and FLOW_IS_VALID=1 and FLOW_TYP_CD=" + intType + "", field, order, out rowsSize);
            gvFlow.DataSource = dt;
            gvFlow.DataBind();
            this.pager.PageSize = pageSize;
            this.pager.RecordCount = rowsSize;
            this.pager.CurrentPageIndex = PageIndex;

        }
    }

    private void InitMuti()
    {
        this.gvFlow.Columns[0].HeaderText = GetMutillanguage("FlowAudit_FlowName");//流程标题
        this.gvFlow.Columns[1].HeaderText = GetMutillanguage("FlowAudit_FlowType"); //流程类别
        this.gvFlow.Columns[2].HeaderText = GetMutillanguage("FlowAudit_FlowCreator");//流程制作人
        this.gvFlow.Columns[3].HeaderText = GetMutillanguage("FlowAudit_FlowCreateDate");//制作日期
        this.gvFlow.Columns[4].HeaderText = GetMutillanguage("FlowAudit_FlowRemark"); //备注
    }

    protected void pager_PageChanged(object src, PageChangedEventArgs e)
    {
        this.pager.CurrentPageIndex = e.NewPageIndex;
        // Goes through BindGrid, so pages shown after a sort use FLOW_KEY DESC rather than the
        // last sort chosen.
        BindGrid(this.pager.CurrentPageIndex);
    }
    protected void gvFlow_Sorting(object sender, GridViewSortEventArgs e)
    {
        string order = "";
        // A stored "0" means this sort is ascending, and the value is then flipped so that clicks
        // alternate between asc and desc. Any other value, including empty on the first click,
        // sorts descending and stores "0".
        if (this.hfSortDirection.Value == "0")
        {
            order = "asc";
        }
        else
        {
            order = "desc";
        }
        hfSortDirection.Value = (hfSortDirection.Value == "0" ? "1" : "0");
        BaseBindGrid(1, e.SortExpression, order);
    }

    protected void gvFlow_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HiddenField hf = e.Row.FindControl("hfCCKey") as HiddenField;
            LinkButton lbtnTitle = e.Row.Cells[2].FindControl("lbtnTitle") as LinkButton;
            // The row's hfCCKey value is the flow key passed to FlowInfo.aspx, which is opened
            // with op=0.
            ShowModalDialog2(lbtnTitle, "FlowAudit_AddFlow", "FlowAudit/FlowInfo.aspx?op=0&key=" + hf.Value, 660, 600, true);
        }
    }
}
