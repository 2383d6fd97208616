/*
 * Shows one customer's contact history as a paged grid and lets the user open, edit, add or delete
 * entries through modal dialogs. The customer key arrives in the query string on first load and is
 * kept in ViewState, so every later postback (paging, delete, dialog close) rebinds through
 * BindGridView from that stored key. BindGridView also caches the user's update and delete rights
 * in ViewState before binding, and gvCommunicat_RowDataBound reads them for each row. After any
 * change the page rebinds to page 1 and sets window.returnValue so the opening window can tell
 * that data may have changed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common.Controls;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using System.Text;

public partial class CustomerResource_MoreCommunicateList : PageBase
{
    /// <summary>
    /// One business object serves both the list query in BindGridView and the per-row lookup and
    /// delete in btnDel_Click.
    /// </summary>
    CustCommunicationBL ccBl = new CustCommunicationBL();
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvCommunicat;
    protected ValraLix.AspNetPager pager;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNew;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDel;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnClose;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(UserControl._10040_MORE_COMMUNICATE_LIST);
            // The New button is shown only to users who hold the _3_INQ operation on this list.
            this.btnNew.Visible = Authorization.Validate(this.UserInfo.USER_ID, UserControl._10040_MORE_COMMUNICATE_LIST, Operate._3_INQ);

            //删除前进行提示
            this.btnDel.Attributes["onclick"] = "return ShowConfirm('gvCommunicat','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";


            
            // The Delete button is shown only with the _5_DEL right; on each bind its enabled
            // state is recomputed again.
            this.btnDel.Visible = Authorization.Validate(this.UserInfo.USER_ID, UserControl._10040_MORE_COMMUNICATE_LIST, Operate._5_DEL);

            InitMuti();
            ShowModalDialog2(btnNew, COMMON_MODULES.CustomerResource_Communicate, "CustomerResource/CommunicationInfo.aspx?op=1", 740, 550, true);

            if (Request["custkey"] != null)
            {
                this.ViewState["custkey"] = Request["custkey"].ToString();
                // With a customer key, the New button is wired again with the key URL-encoded so
                // the dialog opens for that customer. The grid is bound only in this branch.
                ShowModalDialog2(btnNew, COMMON_MODULES.CustomerResource_Communicate, "CustomerResource/CommunicationInfo.aspx?op=1&custkey=" + HttpUtility.UrlEncode(Request["custkey"].ToString().Trim()), 740, 550, true);
                BindGridView(1);
            }

            // 添加关闭按键的提示信息
            CloseConfirm(btnClose, RESOURCE_COMMON_BUTTONS.COMMON_Button_Close, "", false);
        }
    }

    /// <summary>
    /// Column indexes must match the grid markup; columns 0 and 1 keep the header text set in
    /// markup.
    /// </summary>
    private void InitMuti()
    {
        gvCommunicat.Columns[2].HeaderText = GetMutillanguage("CustomerResource_ContactSubject");
        gvCommunicat.Columns[3].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvCommunicat.Columns[4].HeaderText = GetMutillanguage("CustomerResource_ContactMethod");
        gvCommunicat.Columns[5].HeaderText = GetMutillanguage("CustomerResource_ExpContact");
        gvCommunicat.Columns[6].HeaderText = GetMutillanguage("CustomerResource_CreateBy");
        gvCommunicat.Columns[7].HeaderText = GetMutillanguage("CustomerResource_CommunicatTime");
    }

    /// <summary>
    /// 获取联络历史信息
    /// </summary>
    /// <param name="pageIndex"></param>
    private void BindGridView(int pageIndex)
    {
        int count = 0;

        CustBLL custBLL = new CustBLL();
        // If the stored key no longer matches a customer, the dialog window is closed and nothing
        // is bound.
        if (custBLL.SearchCustByKey(this.ViewState["custkey"].ToString()) == null)
        {
            ExecuteClientFunction("CloseWindow()");
            return;
        }

        // 放到viewstate中的是因为回发时用不到
        if (this.ViewState["UpdateAuth"] == null)
        {
            this.ViewState["UpdateAuth"] = Authorization.Validate(this.UserInfo.USER_ID, UserControl._10040_MORE_COMMUNICATE_LIST, Operate._4_UPD) ? "1" : "0";
        }
        if (this.ViewState["DelAuth"] == null)
        {
            this.ViewState["DelAuth"] = Authorization.Validate(this.UserInfo.USER_ID, UserControl._10040_MORE_COMMUNICATE_LIST, Operate._5_DEL) ? "1" : "0";
        }

        // 拼接查询语句
        StringBuilder strWhere = new StringBuilder();
        // The fragment starts with AND so it can be added to the query's existing condition.
        // Doubling single quotes keeps a key such as O'Brien inside the literal as O''Brien.
        strWhere.Append(" AND CC_CUST_KEY=N'" + this.ViewState["custkey"].ToString().Replace("'", "''") + "'");

        DataTable dtSource = new DataTable();
        // count is passed by ref and comes back as the total number of matching records, which the
        // pager uses below.
        dtSource = ccBl.GetCommunicationList(DefaultPageSize, pageIndex, ref count, strWhere.ToString(), "", "", 0, this.UserInfo.EMP_EMP_NO, "");

        // 链接表格的中英文字段切换显示
        string[] gridField = 
        { 
            COMMUNICATION.CC_METHOD, 
            COMMUNICATION.CC_FOLLOWUP
        };
        // Swaps the stored contact-method and follow-up values for their text in the current
        // language.
        GetMutillanguageDataTable(dtSource, gridField);

        this.gvCommunicat.DataSource = dtSource;
        this.gvCommunicat.DataBind();

        //删除按键条件
        this.btnDel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvCommunicat, "chkSelect");

        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        //总记录数
        pager.RecordCount = count;
        //分页信息
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pager.CurrentPageIndex = e.NewPageIndex;
        // Rebinding is needed because the grid only ever holds one page of rows.
        BindGridView(pager.CurrentPageIndex);
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindGridView(1);
        // Refreshes the list after the New dialog closes and tells the opener that data may have
        // changed.
        ExecuteClientFunction("window.returnValue=true;");
    }

    /// <summary>
    /// 刪除按鈕
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gr in gvCommunicat.Rows)
        {
            CheckBox chk = (CheckBox)gr.FindControl("chkSelect");
            // If a row has no checkbox, the whole loop ends and no further rows are deleted. The
            // rebind below is skipped too.
            if (chk == null)
            {
                return;
            }
            if (chk.Checked)
            {
                HiddenField hfCCKey = (HiddenField)gr.FindControl("hfCCKey");

                // Each key is looked up before deleting, so a record already removed elsewhere is
                // skipped. A log entry is written only when Delete reports success.
                if (ccBl.GetModel(hfCCKey.Value) != null)
                {
                    if (ccBl.Delete(hfCCKey.Value))
                    {
                        WriteBusinessLog(LogClass._10016_CUST_COMMUNICATION_DEL_ALL, hfCCKey.Value, LogEditType._3_DEL);
                    }
                }
            }
        }
        // The list returns to page 1 because deletions can remove the page the user was on.
        BindGridView(1);
        ExecuteClientFunction("window.returnValue=true;");
    }

    protected void gvCommunicat_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            HiddenField hfCCKey = e.Row.FindControl("hfCCKey") as HiddenField;
            HiddenField hfCustKey = e.Row.FindControl("hfCustKey") as HiddenField;
            HiddenField hfCreater = e.Row.FindControl("hfCreater") as HiddenField;
            // These flags are always present here, because BindGridView sets them before it calls
            // DataBind.
            bool UpdateAuth = this.ViewState["UpdateAuth"].ToString() == "1";
            bool DelAuth = this.ViewState["DelAuth"].ToString() == "1";

            LinkButton lbtnTitle = e.Row.Cells[2].FindControl("lbtnTitle") as LinkButton;

            // 无更新权限时编辑按钮变灰
            if (!UpdateAuth)
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            else
            {
                // op=2 opens the record for editing, op=0 (below) views it, and op=1 (above)
                // creates one.
                ShowModalDialog2(ibtnEdit, COMMON_MODULES.CustomerResource_Communicate, "CustomerResource/CommunicationInfo.aspx?op=2&cckey=" + hfCCKey.Value, 740, 565, true);
            }

            // 无删除权限或非本人建立的不能删除
            if (!(DelAuth && this.UserInfo.EMP_EMP_NO == hfCreater.Value))
            {
                chkSelect.Enabled = false;
            }

            ShowModalDialog2(lbtnTitle, COMMON_MODULES.CustomerResource_Communicate, "CustomerResource/CommunicationInfo.aspx?op=0&cckey=" + hfCCKey.Value, 740, 565, true);
        }
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Refreshes page 1 after the edit dialog closes.
        BindGridView(1);
        ExecuteClientFunction("window.returnValue=true;");
    }

    protected void lbtnTitle_Click(object sender, EventArgs e)
    {
        // Refreshes page 1 after the view dialog closes.
        BindGridView(1);
        ExecuteClientFunction("window.returnValue=true;");
    }
}
