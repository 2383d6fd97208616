/*
 * Lists marketing activities in a paged grid so one can be picked. The first load sets the date
 * defaults, may run the automatic close of activities, and shows page 1. BindGrid builds a SQL
 * filter fragment from the search controls and caches it in ViewState. Every later page change
 * reuses that cached filter, so paging keeps the last search's conditions even if the fields were
 * edited since. A search click drops the cache so the filter is rebuilt. Each row's link calls the
 * client-side returnVal, or is disabled unless the status is 5 or 6.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;

/// <summary>
/// 选择营销活动 (客户来源为市场活动时，NewCustInfo、EditCustInfo 打开)：与 MarketAnalysis/SelectMarketing 同一列表，
/// 点选的活动以 "编号|名称" 作为对话框的返回值
/// </summary>
public partial class MarketAnalysis_SelectMarketing_sub : PageBase
{
    /// <summary>
    /// Shared by Page_Load, which calls AutoEnd, and by BindGrid, which queries the list.
    /// </summary>
    private MarketingBL marketBl = new MarketingBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs before BindGrid because the dropdowns must be bound before BindGrid reads their
            // selected values.
            InitMuti();
            //开始时间
            txtStartDT.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
            //结束时间
            txtEndDT.Text = DateTime.Now.ToShortDateString();
            //自动关闭营销活动
            if (new PromotionSetBL().GetMarketingSet() == 1)
            {
                // Runs before the first query, so whatever it changes is already reflected in the
                // rows listed below.
                marketBl.AutoEnd();
            }
            BindGrid(1);
        }
    }
    private void InitMuti()
    {
        UIHelper.BindCodesToDdl(ddlStatus, "MKT_STATUS_CD", true);
        UIHelper.BindCodesToDdl(ddlType, "MKT_TYPE_CD", true);
        // Indices 0 to 5 must match the column order declared in the grid markup.
        gvList.Columns[0].HeaderText = GetMutillanguage("MarketAnalysis_MarketNo");
        gvList.Columns[1].HeaderText = GetMutillanguage("MarketAnalysis_MarketName");
        gvList.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_StartDate");
        gvList.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_EndDate");
        gvList.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_Principal");
        gvList.Columns[5].HeaderText = GetMutillanguage("MarketAnalysis_MarketStatus");
    }
    private void BindGrid(int pageIndex)
    {
        int totalCount = 0;
        StringBuilder strWhere = new StringBuilder();
        // A cached filter means this is a page change after a search, so the current field values
        // are ignored.
        if (ViewState["strWhere"] != null)
        {
            strWhere.Append(ViewState["strWhere"].ToString());
        }
        else
        {
            // An empty box appends only a space. Typed text goes through FilterSql before being
            // placed inside the N'%...%' literal.
            strWhere.Append(string.IsNullOrEmpty(txtMarketNo.Text.Trim()) ? " " : " AND MKT_KEY LIKE N'%" + FilterSql(txtMarketNo.Text) + "%'");
            strWhere.Append(string.IsNullOrEmpty(txtMarketName.Text.Trim()) ? " " : " AND MKT_NAME LIKE N'%" + FilterSql(txtMarketName.Text) + "%'");
            if (txtStartDT.Text.Trim() != "")
            {
                // Convert.ToDateTime throws on unparseable text, unlike the end date below, which
                // TryParse silently skips.
                strWhere.Append(string.Format(" AND MKT_BEGIN_DATE >= N'{0}' ", Convert.ToDateTime(txtStartDT.Text.Trim()).ToShortDateString()));
            }
            DateTime endDT;
            if (txtEndDT.Text.Trim() != "" && DateTime.TryParse(txtEndDT.Text.Trim(), out endDT))
            {
                // The upper bound is exclusive at the next day so the whole end day is included:
                // an end of 3/31 becomes MKT_BEGIN_DATE < 4/1.
                strWhere.Append(string.Format(" AND MKT_BEGIN_DATE < N'{0}' ", endDT.AddDays(1).ToShortDateString()));
            }
            if (txtStartDT2.Text.Trim() != "")
            {
                strWhere.Append(string.Format(" AND MKT_END_DATE >= N'{0}' ", Convert.ToDateTime(txtStartDT2.Text.Trim()).ToShortDateString()));
            }
            if (txtEndDT2.Text.Trim() != "")
            {
                // Same next-day exclusive bound, applied to the end-date range.
                strWhere.Append(string.Format(" AND MKT_END_DATE < N'{0}' ", Convert.ToDateTime(txtEndDT2.Text.Trim()).AddDays(1).ToShortDateString()));
            }
            // Status and type values are appended without quotes, as numbers; an empty selected
            // value adds no condition.
            strWhere.Append(string.IsNullOrEmpty(ddlStatus.SelectedValue.Trim()) ? " " : " AND MKT_STATUS_CD = " + ddlStatus.SelectedValue);
            strWhere.Append(string.IsNullOrEmpty(ddlType.SelectedValue.Trim()) ? " " : " AND MKT_TYPE_CD = " + ddlType.SelectedValue);
            ViewState["strWhere"] = strWhere.ToString();
        }
        // The page index is 1-based, since the first load and a search ask for page 1. The empty
        // argument leaves the sort unset, and totalCount feeds the pager below.
        DataTable dt = marketBl.GetList(pageIndex, strWhere.ToString(), "", out totalCount);
        gvList.DataSource = dt;
        gvList.DataBind();
        pageUser.PageSize = PageBase.DefaultPageSize;
        pageUser.CurrentPageIndex = pageIndex;
        pageUser.RecordCount = totalCount;
        // The pager derives PageCount from RecordCount and PageSize, so both must be set before
        // this text is formatted.
        pageUser.CustomInfoText = String.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Dropping the cached filter forces BindGrid to rebuild it from the current field values.
        ViewState.Remove("strWhere");
        BindGrid(1);
    }
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtn = e.Row.FindControl("lbtnKey") as LinkButton;
            HiddenField hfStatus = e.Row.FindControl("hfStatus") as HiddenField;
            HiddenField hfName = e.Row.FindControl("hfName") as HiddenField;
            // 与 SelectMarketing 相同，只有状态 5、6 的活动可选
            if (hfStatus.Value != "5" && hfStatus.Value != "6")
            {
                // Returning here leaves the disabled link with no onclick handler.
                lbtn.Enabled = false;
                return;
            }
            // Backslashes are escaped before quotes so the quote escapes are not doubled: O'Neil
            // becomes O\'Neil inside the JS string. The trailing return false stops the link from
            // posting back.
            lbtn.Attributes.Add("onclick", "returnVal('" + lbtn.Text.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + hfName.Value.Replace("\\", "\\\\").Replace("'", "\\'") + "');return false;");
        }
    }
    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageUser.CurrentPageIndex = e.NewPageIndex;
        // Rebinds with the new page; the filter still comes from ViewState.
        BindGrid(pageUser.CurrentPageIndex);
    }
}
