/*
 * Lists marketing campaigns with a filtered, paged search, per-row view and edit dialogs, and bulk
 * delete. It also records the grid layout and the filter captions for a print report. On the first
 * request Page_Load checks access, wires up the dialogs and date pickers, fills the dropdowns,
 * loads page 1, saves the report data and disables buttons the user lacks rights for. Every later
 * handler reloads the grid through FilterData, which reads the current filter controls.
 * RowDataBound then sets the state of each row's controls.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.MarketAnalysis.Marketing;

public partial class MarketAnalysis_Marketing_SharchMarketing : PageBase
{
    #region "属性字段"

    /// <summary>
    /// The business object shared by FilterData and the delete handler; each page instance creates
    /// its own.
    /// </summary>
    MarketingBA bal = new MarketingBA();

    #endregion

    #region "页面事件"

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already stale, so the browser does not show a
        // cached list.
        Response.Expires = -1;

        // Setup runs only on the first request; postbacks rely on view state for control settings.
        if (!Page.IsPostBack)
        {
            base.AuthorizationReview(Function.F_MARKETING);

            // Opens MarketingInfo with op=1 in a 660x600 modal dialog; the button's server click
            // handler then refreshes the list.
            PageBase.ShowModalDialog2(btnCreateMarketing, "新建推广活动", "MarketAnalysis/MarketingInfo.aspx?op=1", 660, 600, true);

            // Each of the four date boxes starts the client-side calendar script when it gets
            // focus.
            txtEndBeginDT.Attributes.Add("onfocus", "calendar()");
            txtEndEndDT.Attributes.Add("onfocus", "calendar()");
            txtStartBeginDT.Attributes.Add("onfocus", "calendar()");
            txtStartEndDT.Attributes.Add("onfocus", "calendar()");

            UIHelper.BindCodesToDdl(ddlMarketStatus, "MKT_STATUS_CD", true);
            UIHelper.BindCodesToDdl(ddlMarketType, "MKT_TYPE_CD", true);

            // The first load queries page 1 with the initial filter values.
            FilterData(1);

            // Format "D" writes the enum's numeric value as a decimal string, so the report ID in
            // the URL is a number.
            PageBase.ShowModalDialog2(btnPrint, "市场推广", "Print.aspx?reportID=" + Function.F_MARKETING.ToString("D"), 700, 500, true);

            // Runs after FilterData so the report header is built from the grid after it is bound.
            this.SaveReportInformation();

            if (!Authorization.Validate(UserInfo.UserID, Function.F_MARKETING, Operate.ADD))
            {
                btnCreateMarketing.Enabled = false;
            }

            if (!Authorization.Validate(UserInfo.UserID, Function.F_MARKETING, Operate.DELETE))
            {
                btnDeleteMarketing.Enabled = false;
            }
        }
    }

    /// <summary>
    /// 根据条件进行查询并进行分页输出
    /// </summary>
    /// <param name="page"></param>
    private void FilterData(int page)
    {
        Hashtable parms = new Hashtable();
        // Keys take the form "operator,column". Name and key text are wrapped in % for a substring
        // match, e.g. "spring" becomes "%spring%", and empty text gives "%%".
        parms.Add("like,MKT_NAME", "%" + Method.FilterChar(txtMarketName.Text.Trim()) + "%");
        parms.Add(">=,MKT_BEGIN_DATE", Method.FilterChar(txtStartBeginDT.Value));
        parms.Add("<=,MKT_BEGIN_DATE", Method.FilterChar(txtEndBeginDT.Value));
        parms.Add(">=,MKT_END_DATE", Method.FilterChar(txtStartEndDT.Value));
        parms.Add("<=,MKT_END_DATE", Method.FilterChar(txtEndEndDT.Value));
        parms.Add("=,MKT_STATUS_CD", Method.FilterChar(ddlMarketStatus.SelectedValue));
        parms.Add("=,MKT_TYPE_CD", Method.FilterChar(ddlMarketType.SelectedValue));
        parms.Add("like,MKT_KEY", "%" + Method.FilterChar(txtMarketKey.Text.Trim()) + "%");
        ViewState["Parms"] = parms;

        int count = 0;
        int pageCount = 0;

        // A page index of 0 is treated as page 1.
        if (page == 0) page = 1;
        DataTable marketList = bal.SearchMarket(parms, page, out count, out pageCount);
        // If the requested page is past the last one, for example page 3 after deletes leave 2
        // pages, the query runs again for page 2. With zero pages the page is left as it is.
        if (page > pageCount && pageCount > 0)
        {
            page = pageCount;
            marketList = bal.SearchMarket(parms, page, out count, out pageCount);
        }
        gvMarketing.DataSource = marketList;
        gvMarketing.DataBind();

        // The pager shows 10 rows per page and its info text gives the totals, e.g. 25 records and
        // 3 pages.
        pagerMarketing.PageSize = 10;
        pagerMarketing.RecordCount = count;
        pagerMarketing.CurrentPageIndex = page;
        pagerMarketing.CustomInfoText = string.Format("共{0}条记录/共{1}页", count, pageCount);
    }
    #endregion

    #region "控件事件"
    /// <summary>
    /// 编辑后刷新列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ///刷新界面
        FilterData(this.pagerMarketing.CurrentPageIndex);
    }

    /// <summary>
    /// 执行查询操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A new search always restarts at page 1 and refreshes the report data so printing matches
        // the new filter.
        FilterData(1);

        this.SaveReportInformation();
    }

    /// <summary>
    /// 状态为已提交的记录只能查看不能修改、为草稿状态的记录可以修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvMarketing_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton btnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            DataRowView data = e.Row.DataItem as DataRowView;
            if (!object.Equals(data, null))
            {
                //实现单选
                CheckBox chk = (CheckBox)e.Row.FindControl("chkSingleSelect");
                // The checkbox is enabled only when StatusValue equals "0"; a disabled box cannot
                // be ticked, so the delete handler never sees that row selected.
                if (!object.Equals(chk, null))
                {
                    //状态为“未发送”的记录才能选中
                    if (data["StatusValue"].ToString() == "0")
                    {
                        chk.Enabled = true;
                    }
                    else
                    {
                        chk.Enabled = false;
                    }
                }

                //编辑
                string url = "MarketAnalysis/MarketingInfo.aspx?key={0}&op={1}";
                // The edit URL uses op=2 and adds the status; the view link below uses op=0 and no
                // status.
                string requestUrl = string.Format(url, data["MKT_KEY"].ToString(), "2") + "&status=" + data["StatusValue"].ToString();

                //进行判断,如果状态为已执行则不允许编辑
                if (!object.Equals(btnEdit, null))
                {
                    // A row with status "6" gets a greyed icon and a disabled button instead of a
                    // dialog.
                    if (data["StatusValue"].ToString() != "6")
                    {
                        //编辑推广活动
                        PageBase.ShowModalDialog2(btnEdit, "编辑市场推广", requestUrl, 660, 600, true);
                    }
                    else
                    {
                        btnEdit.ImageUrl = "~/Images/disedit.png";
                        btnEdit.Enabled = false;
                    }
                }

                //进行用户权限的判断
                if (!Authorization.Validate(UserInfo.UserID, Function.F_MARKETING, Operate.UPDATE))
                {
                    // This runs after the status check, so a user without UPDATE rights has the
                    // button disabled even on editable rows.
                    btnEdit.ImageUrl = "~/Images/disedit.png";
                    btnEdit.Enabled = false;
                }

                //查看
                LinkButton btnView = e.Row.FindControl("lbtnMarketKey") as LinkButton;
                if (!object.Equals(btnView, null))
                {
                    // Reuses the same template with op=0 to open a read-only view.
                    requestUrl = string.Format(url, data["MKT_KEY"].ToString(), "0");
                    //查看推广活动
                    PageBase.ShowModalDialog2(btnView, "查看市场推广", requestUrl, 660, 600, true);
                }
            }
        }
    }

    /// <summary>
    /// 推广状态为未发送的才能删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteMarketing_Click(object sender, EventArgs e)
    {
        // Keys collect as comma-terminated lists, e.g. "A1,B2,"; the Substring calls below remove
        // the final comma.
        string successMessage = "";
        string failMessage = "";

        foreach (GridViewRow r in gvMarketing.Rows)
        {
            if (r.RowType == DataControlRowType.DataRow)
            {
                // Both controls are looked up in the first cell; a row missing either one is
                // skipped.
                CheckBox chkSingleSelect = (CheckBox)r.Cells[0].FindControl("chkSingleSelect");
                Label marketKey = (Label)r.Cells[0].FindControl("lblMarketKey");

                //判断复选框是否被选中,被选中的行在删除
                if (!object.Equals(chkSingleSelect, null) && !object.Equals(marketKey, null) && chkSingleSelect.Checked)
                {
                    string key = marketKey.Text;
                    // Each ticked row is deleted on its own, so one failure does not stop the
                    // others from being tried.
                    if (bal.DeleteMarket(key))
                    {
                        successMessage += key + ",";
                    }
                    else
                    {
                        failMessage += key + ",";
                    }
                }
            }
        }

        // Failures are listed before successes in a single message.
        string message = (failMessage.Length > 0) ? "市场推广编号(" + failMessage.Substring(0, failMessage.Length - 1) + ")删除失败！" : "";
        message += successMessage.Length > 0 ? "市场推广编号(" + successMessage.Substring(0, successMessage.Length - 1) + ")删除成功！" : "";
        //判断是否执行了删除操作,然后进行cs提示
        if (message.Length > 0)
        {
            // Only when at least one row was ticked: show the message, then reload the current
            // page, which FilterData moves back if it is now past the end.
            DisplayClientMessage(message);
            this.FilterData(this.pagerMarketing.CurrentPageIndex);
        }
    }

    /// <summary>
    /// 父页面（列表页）面刷新
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCreateMarketing_Click(object sender, EventArgs e)
    {
        // Reloads the current page so the pager keeps its position.
        FilterData(this.pagerMarketing.CurrentPageIndex);
    }

    /// <summary>
    /// 翻页事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pagerMarketing_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Loads the page the pager reports as the new one.
        FilterData(e.NewPageIndex);
    }
    #endregion

    #region "自定义函数"

    /// <summary>
    /// Saves the report description through Service: a header built from the grid, a template-field
    /// mapping that links the key label to MKT_KEY, and then the filter captions. The dropdowns
    /// contribute their display text, not their value.
    /// </summary>
    private void SaveReportInformation()
    {
        string gridViewHeader = "";

        //报表信息保存
        Service wss = new Service(User_ID, Function.F_MARKETING);
        gridViewHeader = wss.BuildGridviewHead(gvMarketing, 2);
        gridViewHeader = wss.SetGridviewTemplateField("推广编号,MKT_KEY", 2, gridViewHeader);
        wss.SetGridviewHead(gridViewHeader);
        // Clearing first means captions from an earlier search do not carry over.
        wss.ClearFilter();

        //筛选条件
        wss.SetFilter("市场推广编号", this.txtMarketKey.Text);
        wss.SetFilter("市场推广名称", this.txtMarketName.Text);
        wss.SetFilter("开始时间>=", this.txtStartBeginDT.Value);
        wss.SetFilter("开始时间<=", this.txtEndBeginDT.Value);
        wss.SetFilter("市场推广状态", this.ddlMarketStatus.SelectedItem.Text);
        wss.SetFilter("市场推广类型", this.ddlMarketType.SelectedItem.Text);
        wss.SetFilter("结束时间>=", this.txtStartEndDT.Value);
        wss.SetFilter("结束时间<=", this.txtEndEndDT.Value);
    }
    #endregion
}
