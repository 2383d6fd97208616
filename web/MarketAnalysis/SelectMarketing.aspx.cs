/*
 * Shows a paged, filterable and sortable list of marketing activities for the user to pick one
 * from. Picking a row stores its loaded Marketing model in Session["SearchMarket"] and runs the
 * client CloseWindow() script. On first load the page fills the dropdowns and column headers, sets
 * the begin-date range to run from the first of this month to today, and may auto-end activities
 * before binding page 1. BindGrid builds the SQL filter from the search fields once and caches it
 * in ViewState["strWhere"]. Paging and sorting then reuse the last search rather than the current
 * field contents, until Search clears the cache.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.MarketAnalysis;

public partial class MarketAnalysis_SelectMarketing : PageBase
{
    /// <summary>
    /// Shared by every handler for the auto-end call, the paged list and single-record lookups.
    /// </summary>
    private MarketingBL marketBl = new MarketingBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitMuti();
            //开始时间
            txtStartDT.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
            //结束时间
            txtEndDT.Text = DateTime.Now.ToShortDateString();
            //自动关闭营销活动
            int set = new PromotionSetBL().GetMarketingSet();
            // Auto-ending runs before the first bind, so any status changes it makes already show
            // in the initial list.
            if (set == 1)
            {
                marketBl.AutoEnd();
            }

            BindGrid(1);
        }
    }
    private void InitMuti()
    {
        //多语言初始化
        UIHelper.BindCodesToDdl(ddlStatus, "MKT_STATUS_CD", true);
        UIHelper.BindCodesToDdl(ddlType, "MKT_TYPE_CD", true);
        //GridView列表头显示文字
        gvList.Columns[0].HeaderText = GetMutillanguage("MarketAnalysis_MarketNo");
        gvList.Columns[1].HeaderText = GetMutillanguage("MarketAnalysis_MarketName");
        gvList.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_StartDate");
        gvList.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_EndDate");
        gvList.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_Principal");
        gvList.Columns[5].HeaderText = GetMutillanguage("MarketAnalysis_MarketStatus");

    }
    /// <summary>
    /// Each filter clause starts with " AND ", so GetList must append the whole string to a base
    /// condition. An empty field adds only a space.
    /// </summary>
    private void BindGrid(int pageIndex)
    {
        int totalCount = 0;
        string sortStr = "";
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }
        StringBuilder strWhere = new StringBuilder();
        // The cached filter wins. The search controls are read only when there is no cache, which
        // happens on first load or after Search removes it.
        if (ViewState["strWhere"] != null)
        {
            strWhere.Append(ViewState["strWhere"].ToString());
        }
        else
        {
            strWhere.Append(string.IsNullOrEmpty(txtMarketNo.Text.Trim()) ? " " : " AND MKT_KEY LIKE N'%" + FilterSql(txtMarketNo.Text) + "%'");
            strWhere.Append(string.IsNullOrEmpty(txtMarketName.Text.Trim()) ? " " : " AND MKT_NAME LIKE N'%" + FilterSql(txtMarketName.Text) + "%'");
            if (txtStartDT.Text.Trim() != "")
            {
                strWhere.Append(string.Format(" AND MKT_BEGIN_DATE >= N'{0}' ", Convert.ToDateTime(txtStartDT.Text.Trim()).ToShortDateString()));
            }
            DateTime endDT;
            // An unparsable end date is skipped rather than rejected.
            if (txtEndDT.Text.Trim() != "" && DateTime.TryParse(txtEndDT.Text.Trim(), out endDT))
            {
                // Adding a day makes the end an exclusive bound, so an end of the 10th becomes "<
                // the 11th" and still includes rows at any time on the 10th.
                strWhere.Append(string.Format(" AND MKT_BEGIN_DATE < N'{0}' ", endDT.AddDays(1).ToShortDateString()));
            }
            if (txtStartDT2.Text.Trim() != "")
            {
                // The second date pair filters MKT_END_DATE with the same scheme: an inclusive
                // start and an end pushed one day later.
                strWhere.Append(string.Format(" AND MKT_END_DATE >= N'{0}' ", Convert.ToDateTime(txtStartDT2.Text.Trim()).ToShortDateString()));
            }
            if (txtEndDT2.Text.Trim() != "")
            {
                strWhere.Append(string.Format(" AND MKT_END_DATE < N'{0}' ", Convert.ToDateTime(txtEndDT2.Text.Trim()).AddDays(1).ToShortDateString()));
            }
            // An empty selected value adds no status clause, and the same holds for type on the
            // next line.
            strWhere.Append(string.IsNullOrEmpty(ddlStatus.SelectedValue.Trim()) ? " " : " AND MKT_STATUS_CD = " + ddlStatus.SelectedValue);
            strWhere.Append(string.IsNullOrEmpty(ddlType.SelectedValue.Trim()) ? " " : " AND MKT_TYPE_CD = " + ddlType.SelectedValue);
            ViewState["strWhere"] = strWhere.ToString();
        }
        // totalCount receives the number of matching rows across all pages, which the pager needs.
        DataTable dt = marketBl.GetList(pageIndex, strWhere.ToString(), sortStr, out totalCount);
        gvList.DataSource = dt;
        gvList.DataBind();
        pageUser.PageSize = PageBase.DefaultPageSize;
        pageUser.CurrentPageIndex = pageIndex;
        pageUser.RecordCount = totalCount;
        // The paging text is formatted with the record count first and the page count second.
        pageUser.CustomInfoText = String.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);

    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Dropping the cache makes BindGrid read the controls again, and resetting the sort starts
        // the new result unsorted on page 1.
        ViewState.Remove("strWhere");
        ResetSort();//重置排序状态
        BindGrid(1);
    }
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtn = e.Row.FindControl("lbtnKey") as LinkButton;
            HiddenField hdStatus = e.Row.FindControl("hfStatus") as HiddenField;
            if (lbtn != null)
            {
                // Only rows with status 5 or 6 keep their select link enabled, so rows in any
                // other status cannot be chosen.
                if (hdStatus.Value.ToString() != "5" && hdStatus.Value.ToString() != "6")
                {
                    lbtn.Enabled = false;
                }
            }
        }
    }
    #region 列表排序
    protected void gvList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sort expressions that match no grid column are ignored, and the current sort is left as
        // it is.
        if (!IsColumnSortExpression(e.SortExpression))
        {
            return;
        }
        // Unbolds the previously sorted header and bolds the new one.
        foreach (DataControlField field in gvList.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column again toggles between ascending "0" and descending "1". A
        // different column always starts ascending.
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";  //初始为升序
        }
        string hfSortDirectionText = "";
        if (hfSortDirection.Value == "1")
        {
            hfSortDirectionText = " DESC ";
        }
        // Ascending gives just the field name, and descending gives the field followed by " DESC
        // ".
        string sortStr = hfSortField.Value + hfSortDirectionText;
        ViewState["sortStr"] = sortStr;
        // Each new sort returns to page 1 while keeping the cached filter.
        BindGrid(1);
    }
    private bool IsColumnSortExpression(string sortExpression)
    {
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        foreach (DataControlField field in gvList.Columns)
        {
            if (field.SortExpression == sortExpression)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Unbolds the sorted header and clears all sort state, so the next bind uses an empty sort
    /// string.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField field in gvList.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
    }
    #endregion
    protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName=="Choice")
        {
            string MKT_KEY = e.CommandArgument as string;
            // CommandArgument carries the activity key, and a missing key does nothing.
            if (MKT_KEY != null)
            {
                Marketing model = marketBl.GetModel(MKT_KEY);
                // A null model means the record no longer exists, so the user gets a message and
                // the list is rebound.
                if (model!=null)
                {
                    Session["SearchMarket"] = model;
                    ExecuteClientFunction("CloseWindow()");
                }
                else
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    BindGrid(1);
                }
            }
        }
    }
    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager's new index is used directly as the page number for BindGrid.
        pageUser.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pageUser.CurrentPageIndex);
    }
}
