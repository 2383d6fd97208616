/*
 * Lists bulletins in a paged, sortable grid filtered by title, status and date range, and opens
 * BulletinInfo.aspx in modal dialogs to add, edit or view them. The first load sets default
 * filters and button visibility from the user's permissions, and can switch to an Errand or remind
 * mode from the query string by leaving flags in ViewState. Every handler ends in BindGrid, which
 * reads those flags, the filter controls and the sort string in ViewState. Sort state lives in the
 * hidden fields hfSortField and hfSortDirection, which Sorting and ResetSort keep in step with
 * ViewState["sortStr"].
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Collections.Generic;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities;
using BulletinEntity = Lorrolio.CRMS.Entities.Studio.Bulletin;
using Lorrolio.CRMS.BLL;


/// 增加權限選項_權限值為50010
public partial class Studio_BulletinList : PageBase
{
    /// <summary>
    /// One BulletinBL instance serves the request for listing, fetching and deleting bulletins.
    /// </summary>
    BulletinBL bulBl = new BulletinBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Defaults are set only on the first request; later postbacks rely on ViewState, hidden
        // fields and control state.
        if (!IsPostBack)
        {
            Session.Remove("BULEMPList");
            AuthorizationReview(ConstantEnum.UserControl.EX_BulletinList);
            // The Add and Del permission checks drive the bottom buttons, and the two lines after
            // copy the results to the top copies.
            this.btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EX_BulletinList, ConstantEnum.Operate.Add);
            this.btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EX_BulletinList, ConstantEnum.Operate.Del);
            this.btnNewUp.Visible = this.btnNew.Visible;
            this.btnDeleteUp.Visible = this.btnDelete.Visible;

            InitMuti();
            // op=1 opens the info page for a new bulletin; row binding uses op=2 to edit and op=0
            // to view.
            ShowModalDialog2(this.btnNew, "Studio_Bulletin", "Studio/BulletinInfo.aspx?op=1", 600, 560, true);
            ShowModalDialog2(this.btnNewUp, "Studio_Bulletin", "Studio/BulletinInfo.aspx?op=1", 600, 560, true);
            // Returning false from ShowConfirm cancels the postback, so btnDelete_Click runs only
            // after the user confirms.
            this.btnDelete.Attributes["onclick"] = "return ShowConfirm('gvBulletin','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            this.btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvBulletin','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            // The default range runs from the first of the current month to today, e.g. on the
            // 17th it covers the 1st to the 17th.
            txtStartDT.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
            txtEndDT.Text = DateTime.Now.ToShortDateString();

            // Errand mode clears the dates and stores a condition fragment; BindGrid checks only
            // that the key is present and passes true.
            if (Request.QueryString["type"] != null && Request.QueryString["type"].ToString() == "Errand")
            {
                txtStartDT.Text = "";
                txtEndDT.Text = "";
                this.ViewState["Errand"] = " AND ( B.BUL_SEND_TYPE=1 OR M.MS_SELECT_KEY=N'" + UserInfo.EMP_EMP_NO + "') ";
            }

            ddlStatus.SelectedValue = "1";

            // Remind mode clears both dates and the status, so the list is narrowed only by the
            // remind flag.
            if (Request.QueryString["remind"] != null && Request.QueryString["remind"].ToString()=="remind")
            {
                txtStartDT.Text = "";
                txtEndDT.Text = "";
                ddlStatus.Text = "";
                this.ViewState["remind"] = "remind";
            }
            BindGrid(1);
        }

    }

    private void InitMuti()
    {
        UIHelper.BindCodesToDdl(this.ddlStatus, "BUL_STATUS_CD", true);
        // Headers are set by column position, so moving columns 2 to 4 in the markup requires
        // changing these indexes.
        this.gvBulletin.Columns[2].HeaderText = GetMutillanguage("Studio_Title");
        this.gvBulletin.Columns[3].HeaderText = GetMutillanguage("Studio_ReleasedTime");
        this.gvBulletin.Columns[4].HeaderText = GetMutillanguage("Studio_ReleasedBy");

    }

  
    /// <summary>
    /// Builds a four-slot filter array of title, status, start date and end date, fetches one page
    /// and its total row count from GetList, then binds the grid and pager.
    /// </summary>
    private void BindGrid(int pageIndex)
    {
        int rowCount = 0;
        string sortStr = "";
        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }

        //可先发送的任务
        bool errand = false;
        if (this.ViewState["Errand"] != null)
        {
            errand = true;
        }

        //如果是只显示未读的
        bool remind = false;
        if (this.ViewState["remind"] != null && this.ViewState["remind"].ToString()=="remind")
        {
            remind = true;
        }

        // GetList reads the slots by position, so their order must not change.
        string[] parm = new string[4];
        if (this.ViewState["filter"] != null)
        {
            // A filter array stored in ViewState overrides whatever the text boxes hold.
            parm = (string[])this.ViewState["filter"];
        }
        else
        {
            parm[0] = FilterSql(this.txtTitle.Text);
            parm[1] = this.ddlStatus.SelectedValue.Trim();
            parm[2] = this.txtStartDT.Text;
            if (this.txtEndDT.Text.Trim() != "")
            {
                // The end date moves one day ahead, e.g. the 15th is sent as the 16th, so rows
                // from during the 15th still fall in range. Text that cannot be parsed makes
                // Convert.ToDateTime throw.
                parm[3] = Convert.ToDateTime(this.txtEndDT.Text.Trim()).AddDays(1).ToShortDateString();
            }
            else
                parm[3] = ""; 
        }


        // rowCount comes back as the total across all pages and feeds the pager below.
        DataTable dt = bulBl.GetList(pageIndex, parm, sortStr
                        , base.UserInfo.EMP_EMP_NO, errand, remind, out rowCount);
        gvBulletin.DataSource = dt;
        gvBulletin.DataBind();

        // The delete buttons are enabled according to UIHelper's check of the bound grid's
        // chkSelect boxes.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvBulletin, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;

        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = rowCount;
        // The paging text format receives the record count and the page count, in that order.
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);

    }
    /// <summary>
    /// Runs when the add dialog returns 1 and reloads page one without sorting.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Each checked row yields its key from hfKey. Keys whose bulletin no longer loads are
        // skipped. Otherwise the bulletin is deleted and logged, then its read records are
        // removed.
        foreach (GridViewRow row in gvBulletin.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkSelect");
            if (chk != null && chk.Checked)
            {
                HiddenField hf = (HiddenField)row.FindControl("hfKey");
                string key = Convert.ToString(hf.Value);
                BulletinEntity bul = bulBl.GetModel(key);
                if (bul != null)
                {
                    bulBl.Delete(key);
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.EX_BulletinList, key, base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Del);
                    bulBl.Delete_BulletinReaded(key);
                }
            }
        }
        // Reloads from page one, because deleting rows can leave the current page empty.
        BindGrid(1);

    }
    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pager.CurrentPageIndex);
    }
    protected void gvBulletin_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HiddenField hfCreate = e.Row.FindControl("hfCreate") as HiddenField;
            CheckBox cbxSelect = e.Row.FindControl("chkSelect") as CheckBox;
            ImageButton imgEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // Editing stays enabled only for the bulletin's creator who also holds the EditXY
            // permission; otherwise a disabled image is shown.
            if (UserInfo.EMP_EMP_NO != hfCreate.Value || !Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EX_BulletinList, ConstantEnum.Operate.EditXY))
            {
                imgEdit.Enabled = false;
                imgEdit.ImageUrl = "~/images/disedit.png";
                
            }
            if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EX_BulletinList, ConstantEnum.Operate.Del))
            {
                cbxSelect.Enabled = false;
            }

            LinkButton btn = e.Row.FindControl("lbtnTitle") as LinkButton;
            HiddenField hf = e.Row.FindControl("hfKey") as HiddenField;

            // The title's CommandArgument holds the read flag. "0" shows the title in bold, and
            // the flag is passed to both dialog URLs.
            string isreaded = btn.CommandArgument;
            if (isreaded == "0")
            {
                btn.Font.Bold = true;
            }

            ShowModalDialog2(imgEdit, "Studio_Bulletin", "Studio/BulletinInfo.aspx?op=2&key=" + hf.Value + "&isreaded=" + isreaded, 600, 580, true);
            ShowModalDialog2(btn, "Studio_Bulletin", "Studio/BulletinInfo.aspx?op=0&key=" + hf.Value + "&isreaded=" + isreaded, 600, 580, true);
        }
    }
    /// <summary>
    /// Runs after the edit dialog returns 1 and reloads page one with sorting cleared.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }
   
    /// <summary>
    /// Search drops the stored filter, Errand and remind flags and the sort, so BindGrid reads the
    /// current text boxes and status.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        hfLoad.Value = "1";
        this.ViewState.Remove("filter");
        this.ViewState.Remove("Errand");
        this.ViewState.Remove("remind");
        ResetSort();
        BindGrid(1);
        // When exactly one row matches, its view dialog opens automatically once the page loads.
        if (gvBulletin.Rows.Count ==1)//如果查询出一行信息，就打开详细信息
        {
            LinkButton btn = gvBulletin.Rows[0].FindControl("lbtnTitle") as LinkButton;
            HiddenField hf = gvBulletin.Rows[0].FindControl("hfKey") as HiddenField;

            string isreaded = btn.CommandArgument;
            ShowModalDialog4(btn, "Studio_Bulletin", "Studio/BulletinInfo.aspx?op=0&key=" + hf.Value + "&isreaded=" + isreaded, 600, 580, false);

        }
    }


    //Http字符转换成正常显示
    private string ExchangeHTMLToChar(string text)
    {
        text = text.Replace("&amp;", "&");
        text = text.Replace("&nbsp;", " ");
        text = text.Replace("&lt;", "<");
        text = text.Replace("&gt;", ">");
        return text;
    }

    /// <summary>
    /// Replacing "?" with "&amp;" lets the target page's query string travel inside
    /// ModalDialogFrame's URL, e.g. "Studio/BulletinInfo.aspx?op=0&amp;key=K" becomes
    /// "Studio/BulletinInfo.aspx&amp;op=0&amp;key=K". Browsers other than IE6 get a smaller dialog:
    /// 600x580 becomes 594x534.
    /// </summary>
    private void ShowModalDialog4(WebControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {
        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }
        // The template carries placeholders {0} to {3}, which string.Format fills below, and the
        // closing quote plus the extra showModalDialog arguments.
        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");

        string script = "return window.showModalDialog('" + path + "')== 1 ? true : false";
        script = string.Format(script, title, linkPath, width.ToString(), height.ToString());

        if (beforePostback)
        {
            col.Attributes.Add("onclick", script);
        }
        else
        {
            col.Attributes.Add("onclick", script);
            // The startup script clicks the control on page load, which opens its dialog without a
            // user click.
            PageBase.CurrentPage.ClientScript.RegisterStartupScript(PageBase.CurrentPage.GetType(), "click", "<script language=javascript>document.getElementById('" + col.ClientID + "').click();</script>");
        }
    }

    #region 排序

    protected void gvBulletin_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Blank sort expressions and ones that match no column are ignored.
        if (string.IsNullOrEmpty(e.SortExpression)
            || !gvBulletin.Columns.Cast<DataControlField>().Any(c => c.SortExpression == e.SortExpression))
        {
            return;
        }

        // Removes bold from the header of the previous sort column and applies it to the new one.
        foreach (DataControlField dc in gvBulletin.Columns)
        {
            if (dc.SortExpression == hfSortField.Value)
            {
                dc.HeaderStyle.Font.Bold = false;
            }

            if (dc.SortExpression == e.SortExpression)
            {
                dc.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the current sort column toggles between "0" (ascending) and "1"; a new column
        // starts ascending. For example, two clicks on column X give "X" and then "X DESC ".
        if (hfSortField.Value == e.SortExpression)
        {
            if (hfSortDirection.Value == "0")
                hfSortDirection.Value = "1";
            else
                hfSortDirection.Value = "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string sortStr = "";

        if (hfSortDirection.Value == "1")
            sortStr = " DESC ";


        string str = hfSortField.Value + sortStr;
        this.ViewState["sortStr"] = str;
        BindGrid(1);

    }


    /// <summary>
    /// Clears the sort and unbolds the header so that the next BindGrid uses the default order.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField dc in gvBulletin.Columns)
        {
            if (dc.SortExpression == hfSortField.Value)
            {
                dc.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }
    #endregion

    /// <summary>
    /// Reloads page one after a title's view dialog returns, which can refresh its read state.
    /// </summary>
    protected void lbtnTitle_Click(object sender, EventArgs e)
    {
        BindGrid(1);
    }
}
