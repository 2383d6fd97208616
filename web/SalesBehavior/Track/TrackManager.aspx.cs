/*
 * Lists the current user's sales track records with filtering, paging, printing, creating, editing
 * and deleting. FilterData builds the search conditions, keeps them in ViewState and shows page 1;
 * later refreshes go through RebindGridView, which reuses those conditions and the pager's current
 * page. Row binding attaches the view and edit dialogs to each row and disables editing where it
 * is not allowed. Permissions are checked once, on first load, and kept in ViewState or in the
 * buttons' enabled state.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;

public partial class SalesBehavior_Track_TrackManager : PageBase
{
    Lorrolio.CRMS.BLL.SalesBehavior.TrackLogic track = new Lorrolio.CRMS.BLL.SalesBehavior.TrackLogic();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            AuthorizationReview(Function.SaleTrackInfo);

            // The update right is kept in ViewState because RowDataBound also runs on later
            // postbacks, and it casts this value to bool.
            ViewState["AllowUpdate"] = Authorization.Validate(this.User_ID, Function.SaleTrackInfo, Operate.Update);
            
            // The report is identified by the function's numeric value, produced by the "D"
            // format.
            PageBase.ShowModalDialog2(btnPrint, "PRINT_TITLE", "Print.aspx?reportID=" + Function.SaleTrackInfo.ToString("D"), 700, 500);
            PageBase.ShowModalDialog2(btnCreate, "SB_NEW_TRACK", "SalesBehavior/Track/TrackInfo.aspx?operate=Create", 700, 500);
            
            // The grid must be bound before SaveReportInformation, because that method builds the
            // report header from gvResult.
            FilterData();
            SaveReportInformation();
            btnCreate.Enabled = Authorization.Validate(this.User_ID, Function.SaleTrackInfo, Operate.Add);
            btnDelete.Enabled = Authorization.Validate(this.User_ID, Function.SaleTrackInfo, Operate.Delete);
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        FilterData();
        SaveReportInformation();
    }

    /// <summary>
    /// Rebinds after the create dialog so new records appear on the current page.
    /// </summary>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        RebindGridView();
    }
    protected void gvResult_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            CheckBox chk = e.Row.Cells[0].FindControl("chkSingleSelect") as CheckBox;
            // The last cell of each row holds the track key, which both dialog URLs depend on.
            string editUrl = "SalesBehavior/Track/TrackInfo.aspx?operate=Edit&leadNo=" + e.Row.Cells[e.Row.Cells.Count - 1].Text;
            string viewUrl = "SalesBehavior/Track/TrackView.aspx?leadNo=" + e.Row.Cells[e.Row.Cells.Count - 1].Text;
            PageBase.ShowModalDialog2(e.Row.Cells[5], "SB_VIEW_TRACK", viewUrl, 650, 550);
            
            if (ibtnEdit != null)
            {
                if ((bool)this.ViewState["AllowUpdate"])
                {
                    // An empty bound cell renders as "&nbsp;", so only rows whose eighth cell is
                    // empty can be edited or selected for deletion.
                    if (e.Row.Cells[7].Text == "&nbsp;")
                    {
                        PageBase.ShowModalDialog2(ibtnEdit, "SB_UPDATE_TRACK", editUrl, 650, 600);
                    }
                    else
                    {
                        ibtnEdit.Enabled = false;
                        ibtnEdit.ImageUrl = "~/images/disedit.png";
                        chk.Enabled = false;
                    }
                }
                else
                {
                    ibtnEdit.Enabled = false;
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                    chk.Enabled = false;
                }
            }
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string trackKeys = "";
        // Collects the keys of checked rows as a quoted, comma-separated list.
        foreach (GridViewRow row in gvResult.Rows)
        {
            CheckBox chk = (CheckBox)row.Cells[0].FindControl("chkSingleSelect");
            if (chk.Checked)
            {
                trackKeys += "'" + row.Cells[row.Cells.Count - 1].Text + "',";
            }
        }
        // The closing empty pair ends the list without a trailing comma. For example, keys A and B
        // give "'A','B',''", and no selection gives "''".
        trackKeys += "''";
        if (track.DeleteTrack(trackKeys))
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE");
            RebindGridView();
        }
        else
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE_FAILED");
        }
    }


    protected void gvResult_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "EditBind")
        {
            RebindGridView();
        }
    }

    /// <summary>
    /// Each key is "operator,column" and each text filter is wrapped in % signs. For example,
    /// customer name "Li" becomes "%Li%", and an empty box becomes "%%", which matches any value
    /// that is not null.
    /// </summary>
    private void FilterData()
    {
        Hashtable parms = new Hashtable();
        parms.Add("like,cus_nm_line", "%" + Method.FilterChar(txtCustName.Text.Trim() + "%"));
        parms.Add("like,ccm_name", "%" + Method.FilterChar(txtLinkMan.Text.Trim() + "%"));
        parms.Add("like,ccm_tel", "%" + Method.FilterChar(txtLinkTel.Text.Trim()) + "%");
        parms.Add("like,emp_name", "%" + Method.FilterChar(txtEmployeeName.Text.Trim() + "%"));
        // Date bounds are passed as typed, and they may be empty.
        parms.Add(">=,SL_SCHE_DT", txtStartData.Value);
        parms.Add("<=,SL_SCHE_DT", txtEndData.Value);
        parms.Add("like,cus_addr_line1", "%" + Method.FilterChar(txtAddress.Text.Trim() + "%"));

        // These conditions are stored so that paging, deleting and edit refreshes query with the
        // last search, not with text changed since.
        ViewState["Parms"] = parms;

        int pageCount;
        int recordCount;
        DataTable dt = track.FilterTrack(parms, User_ID, 1, out recordCount, out pageCount);

        gvResult.DataSource = dt;
        gvResult.DataBind();
        pagerNav.PageSize = Method.GetDefaultPageSize();
        pagerNav.RecordCount = recordCount;
        pagerNav.CurrentPageIndex = 1;
        pagerNav.CustomInfoText = String.Format("共 {0} 项数据/共 {1} 页", recordCount, pageCount);

    }

    /// <summary>
    /// Queries the current page with the stored conditions. If that page is now empty, it loads the
    /// last page reported by the first query. For example, deleting the only row on page 3 of 3
    /// gives zero rows and pageCount 2, so page 2 is shown.
    /// </summary>
    private void RebindGridView()
    {
        int pageCount;
        int recordCount;

        Hashtable parms = ViewState["Parms"] as Hashtable;
        DataTable dt = track.FilterTrack(parms, User_ID, pagerNav.CurrentPageIndex, out recordCount, out pageCount);
        if (dt.Rows.Count == 0)
        {
            dt = track.FilterTrack(parms, User_ID, pageCount, out recordCount, out pageCount);
        }

        gvResult.DataSource = dt;
        gvResult.DataBind();
        pagerNav.PageSize = Method.GetDefaultPageSize();
        pagerNav.RecordCount = recordCount;
        pagerNav.CustomInfoText = String.Format("共 {0} 项数据/共 {1} 页", recordCount, pageCount);
    }

    protected void pagerNav_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager index must be set first, because RebindGridView reads it.
        pagerNav.CurrentPageIndex = e.NewPageIndex;
        RebindGridView();
    }
    /// <summary>
    /// Records the grid header and the current filter texts through Service for this user and
    /// function, replacing any filters saved before.
    /// </summary>
    private void SaveReportInformation()
    {
        //返回当前页保存报表需要的信息
        string gridHead = "";
        Service serv = new Service(this.User_ID, Function.SaleTrackInfo);
        gridHead = serv.BuildGridviewHead(gvResult, 2);
        serv.SetGridviewHead(gridHead);
        serv.ClearFilter();
        serv.SetFilter("客户名称", txtCustName.Text);
        serv.SetFilter("联系人", txtLinkMan.Text);
        serv.SetFilter("联系人电话", txtLinkTel.Text);
        serv.SetFilter("客户地址", txtAddress.Text);
        serv.SetFilter("所属人", txtEmployeeName.Text);
        serv.SetFilter("实际接触开始时间", txtStartData.Value);
        serv.SetFilter("实际接触结束时间", txtEndData.Value);
    }
}
