/*
 * Lists the bulletins visible to the signed-in user in a paged grid, with search filters, per-row
 * edit and delete gating, and batch deletion. On the first request, Page_Load checks permissions,
 * InitPage fills the filter controls and gvBulletinBind loads the user's unfiltered list.
 * Searching, paging, deleting and the add, edit and batch handlers all rebind through
 * gvBulletinBindByCondition, which reads the current filter controls. After every bind, isUseCkb
 * asks MyAffiche about each row and disables its edit button or selection checkbox. An employee
 * picked in a modal dialog comes back through the "EmployeeExtend" session entry.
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
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;

/// <summary>
/// 发布中的公告
/// </summary>
public partial class MyStudio_Bulletin_BulletinGeneral : PageBase
{
    /// <summary>
    /// AuthorizationReview runs on every request, postbacks included, before any
    /// permission-specific setup.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断是否登陆，以及该用户是否有查看操作的权限
        AuthorizationReview((Lorrolio.CRMS.Common.Function.Bulletin));

        // Control setup happens once; postbacks keep dropdown items, bound rows and disabled
        // states through view state.
        if (!this.Page.IsPostBack)
        {
            if (!string.IsNullOrEmpty(User_ID))
            {
                // Without TransferToCenter permission the grid is never bound and InitPage is
                // skipped, so ddlState stays empty and the employee dialog is not wired.
                if (!Authorization.Validate(User_ID, Lorrolio.CRMS.Common.Function.Bulletin, Lorrolio.CRMS.Common.Operate.TransferToCenter))
                {
                    this.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
                    this.btnSearch.Enabled = false;
                }
                else
                {
                    //初始化页面
                    InitPage();
                    gvBulletinBind();
                    
                }
                // Add and Delete rights only switch buttons off; the grid itself is still shown.
                if (!Authorization.Validate(User_ID, Lorrolio.CRMS.Common.Function.Bulletin, Operate.Add))
                {
                    this.btnAdd.Enabled = false;
                }
                Authorization.Validate(User_ID, Lorrolio.CRMS.Common.Function.Bulletin, Lorrolio.CRMS.Common.Operate.Update);
                if (!Authorization.Validate(User_ID, Lorrolio.CRMS.Common.Function.Bulletin, Lorrolio.CRMS.Common.Operate.Delete))
                {
                    this.btnDel.Enabled = false;
                    this.iptDelBatch.Enabled = false;
                }
            }
                if (isSelectItem() == 2)
                {
                    btnDel.Attributes.Add("onclick", "javascript:return confirm('你选择公告中有已发布的公告，确认要删除吗?');");
                }
                if (isSelectItem() == 1)
                {
                    btnDel.Attributes.Add("onclick", "return confirm('确认要删除吗?');");
                }
            // The delete button runs the client ShowConfirm function, and the postback goes ahead
            // only when that returns true.
            this.btnDel.Attributes.Add("onclick", "return ShowConfirm()");
        }
    }
    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitPage()
    {
        // The issue-state items come from the "STD_ISSUE_STATE_CD" code type, with descriptions in
        // the current language.
        CodeDescription codeDescription = new CodeDescription();

        this.ddlState.DataSource = codeDescription.GetCodeDescrByTypeID("STD_ISSUE_STATE_CD", MutiLanguageHelper.GetCurrentLangID());
        this.ddlState.DataTextField = "CDE_CODE_DESCR";
        this.ddlState.DataValueField = "CDE_CODE";
        this.ddlState.DataBind();
        // A blank item with value "-1" is appended last and selected, so the first search does not
        // filter by state; btnCancel looks for this same value to reset.
        this.ddlState.Items.Add(new ListItem("", "-1"));
        this.ddlState.Items[this.ddlState.Items.Count-1].Selected=true;
        ddlEff.Items.Add(new ListItem("", "-1"));
        ddlEff.Items[this.ddlEff.Items.Count-1].Selected=true;
        // Wires the employee picker as an 800 by 600 dialog; imgSelectEmployee_Click later reads
        // the chosen employee from session.
        ShowModalDialog(this.imgSelectEmployee, string.Empty, "SystemSetting/EmployeeSelect.aspx?SearchType=search",
              800, 600, true);
    }

    /// <summary>
    /// 绑定查询结果到控件上
    /// </summary>
    private void gvBulletinBind()
    {
        MyAffiche myAffiche = new MyAffiche();
        DataSet ds = new DataSet();
        // Loads the user's list with no filters, keyed by both the employee ID and the user ID.
        ds = myAffiche.GetAfficheListByUserId(UserInfo.EmployeeID, User_ID);
        if (ds != null)
        {
            this.gvBulletin.DataSource = ds.Tables["MY_AFFICHE"];
            this.gvBulletin.DataBind();

            this.AspNetPager1.PageSize = AspNetPager1.PageSize;
            // RecordCount is the total row count of the "MY_AFFICHE" table; the grid's own
            // PageIndex, set in AspNetPager1_PageChanged, picks the rows shown.
            this.AspNetPager1.RecordCount = ds.Tables["MY_AFFICHE"].Rows.Count;
            // Must follow DataBind, because isUseCkb walks gvBulletin.Rows, which exist only after
            // binding.
            isUseCkb();
            //分页信息
            AspNetPager1.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
                                                        ds.Tables["MY_AFFICHE"].Rows.Count.ToString(), AspNetPager1.PageCount.ToString());
            // The info text is built after RecordCount is set, so the page count it reads reflects
            // the new total.
            this.AspNetPager1.DataBind();
        }

    }

    /// <summary>
    /// Rebinds the grid from the filter controls' current values, using the same pager and
    /// row-gating steps as gvBulletinBind.
    /// </summary>
    private void gvBulletinBindByCondition()
    {
        // Only the free-text title and content pass through UIHelper.CorrectText; dates, the
        // employee ID and dropdown values are sent as entered.
        string title = UIHelper.CorrectText(this.txtTitle.Text.Trim());
        string content = UIHelper.CorrectText(this.txtContent.Text.Trim());

        string issueTime01 = issueTime1.Value.Trim();
        string issueTime02 = issueTime2.Value.Trim();
        // The hidden employee number is filled by imgSelectEmployee_Click and is blank when no
        // employee was picked or after btnCancel.
        string issueManID = iptHidEmpNo.Value.Trim();
        string isEffStr = ddlEff.SelectedValue.Trim();
        string issueStateStr = ddlState.SelectedValue.Trim();
      
        MyAffiche myAffiche = new MyAffiche();
        DataSet ds = new DataSet();
        // A "-1" dropdown value is passed through unchanged, as the no-filter choice.
        ds = myAffiche.GetAfficheListBy(UserInfo.EmployeeID, title, content, issueTime01, issueTime02, isEffStr, issueManID, issueStateStr,User_ID);
        if (ds != null)
        {
            this.gvBulletin.DataSource = ds.Tables["MY_AFFICHE"];
            this.gvBulletin.DataBind();

            this.AspNetPager1.PageSize = AspNetPager1.PageSize;
            this.AspNetPager1.RecordCount = ds.Tables["MY_AFFICHE"].Rows.Count;
            isUseCkb();
            //分页信息
            AspNetPager1.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
                                                        ds.Tables["MY_AFFICHE"].Rows.Count.ToString(), AspNetPager1.PageCount.ToString());
            this.AspNetPager1.DataBind();
        }
    }
    /// <summary>
    /// Makes two MyAffiche checks per bound row, one for Update and one for Delete, each using the
    /// row's ItemKey label as the bulletin ID.
    /// </summary>
    private void isUseCkb()
    {
        MyAffiche myAffiche = new MyAffiche();
        foreach (GridViewRow gvRow in this.gvBulletin.Rows)
        {
            CheckBox ckb = (CheckBox)gvRow.FindControl("chkSelect");
            // A non-numeric ItemKey makes int.Parse throw; the exception is rethrown only when
            // ExceptionManager.HandleException returns true, otherwise the loop moves on to the
            // next row.
            try
            {
                Label lbLineID = gvRow.FindControl("ItemKey") as Label;
                if (lbLineID != null)
                {
                    int affecheId = int.Parse(lbLineID.Text.Trim());
                    //是否有编辑和删除权限
                    int tag = myAffiche.isUpdateAndDelete(UserInfo.EmployeeID, affecheId, Operate.Update,User_ID);
                    // Edit stays enabled only when the result is 2. Any other value greys out the
                    // button; 1 gives the "已发布" tooltip, 0 gives "非您所建", and other values keep the
                    // default text.
                    if (tag != 2)
                    {

                        ImageButton img = gvRow.FindControl("ibtnEdit") as ImageButton;
                        if (img != null)
                        {
                            img.ImageUrl = "~/Images/disedit.png";
                            img.Enabled = false;
                            if (tag == 1)
                            {
                                img.AlternateText = string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_FORBIT_EDIT"), "已发布");
                            }
                            if (tag == 0)
                            {
                                img.AlternateText = string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_FORBIT_EDIT"), "非您所建");
                            }
                        }

                    }
                    int isDelete = myAffiche.isUpdateAndDelete(UserInfo.EmployeeID, affecheId, Operate.Delete,User_ID);
                    // Only 0 disables the checkbox; it is also unchecked, so btnDel_Click will not
                    // delete that row.
                    if (isDelete == 0)
                    {
                        ckb.Enabled = false;
                        ckb.Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                { throw ex; }
            }
        }
    }

    /// <summary>
    /// 删除按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        MyAffiche myAffiche = new MyAffiche();
        // A result of 0 means no checkbox is ticked, and the method stops with a message.
        if (isSelectItem() == 0)
        {
            this.DisplayClientMessageByKey("SYS_NO_DELETE_ITEM");
            return;
        }
        else
        {
                // Bulletins are deleted one by one; one failure shows the failure message and,
                // unless rethrown, the loop goes on with the remaining rows.
                foreach (GridViewRow gvRow in gvBulletin.Rows)
                {
                    CheckBox ckb = (CheckBox)gvRow.FindControl("chkSelect");
                    if (ckb.Checked)
                    {
                        try
                        {
                            Label lbLineID = gvRow.FindControl("ItemKey") as Label;
                            if (lbLineID != null)
                            {
                                int affecheId = int.Parse(lbLineID.Text.Trim());
                                myAffiche.DeleteAffiche(affecheId, UserInfo.EmployeeID);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
                            if (ExceptionManager.HandleException(ex, "CRMS"))
                            { throw ex; }
                        }

                    }
                }
                this.DisplayClientMessageByKey("COMMON_MESSAGE_DELETE");
                // Refreshes the client-side left window, then rebinds with the current filters so
                // deleted rows disappear and selections reset.
                ExecuteClientFunction("RefreshLeftWind(1)");
                gvBulletinBindByCondition();

        }
    }
    /// <summary>
    /// Stops at the first ticked row and returns 2 if that row's Label1 reads "已发布", otherwise 1,
    /// or 0 if nothing is ticked; for example, ticked rows [draft, published] give 1, because the
    /// loop breaks at the draft.
    /// </summary>
    private int isSelectItem()
    {
        int flag=0;
        for (int i=0;i<this.gvBulletin.Rows.Count;i++)
        {
            CheckBox chkSelect = (CheckBox)this.gvBulletin.Rows[i].FindControl("chkSelect");
            if (chkSelect != null)
            {
                if (chkSelect.Checked)
                {
                    
                    Label lb = this.gvBulletin.Rows[i].FindControl("Label1") as Label;
                    if (lb.Text == "已发布")
                    {
                        // Also sets the delete button's onclick confirmation as a side effect.
                        btnDel.Attributes.Add("onclick", "javascript:return confirm('你选择公告中有已发布的公告，确认要删除吗?')");
                        flag = 2;
                        break;
                    }
                    else
                    {
                        flag = 1;
                        break;
                    }
                }
            }
        }
        return flag;
    }
    /// <summary>
    /// 改写GridView行绑定事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvBulletin_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox ckbSelect = (CheckBox)e.Row.FindControl("chkSelect");
            if (ckbSelect.Enabled==true)
            {
                ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
                if (ibtnEdit != null)
                {
                    // An enabled checkbox wires the edit button to a 600 by 350 dialog, using the
                    // button's CommandArgument as the bulletin id.
                    ShowModalDialog2(ibtnEdit, "修改公告", "studio/Bulletin/EditBulletin.aspx?id=" + ibtnEdit.CommandArgument.Trim(), 600, 350,true);
                }
            }
            else{
                DisplayClientMessageByKey(GetMessageByKey("STUDIO_FORBIT_EDIT"));
            }
            
        }
    }
    /// <summary>
    /// 查询按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        gvBulletinBindByCondition();
    }
    /// <summary>
    /// 分页控件翻页事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        //1
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        //2
        this.gvBulletin.PageIndex = e.NewPageIndex - 1;
        //3
        gvBulletinBindByCondition();
    }
    /// <summary>
    /// 获取公告状态名称
    /// </summary>
    /// <param name="stateId"></param>
    /// <returns></returns>
    protected string GetAfficheStateName(object stateId)
    {
        
        string stateName = "";
        if (stateId.Equals(null)) { throw new System.ArgumentNullException(stateId.ToString()); }
        else
        {
            MyAffiche myAffiche = new MyAffiche();
            // The bound value is turned into a string before lookup; a DBNull field gives an empty
            // string here.
            stateName = myAffiche.GetAfficheStateName(stateId.ToString());
        }
        return stateName;
    }
    /// <summary>
    /// 获取发布者姓名，通过ID
    /// </summary>
    /// <param name="issueId"></param>
    /// <returns></returns>
    protected string GetAfficheIssueNameById(object issueId)
    {
        MyAffiche myAffiche = new MyAffiche();
        if (!issueId.Equals(null))
        {
            // Resolves the publisher's display name from the user ID value bound in the row.
            return myAffiche.GetIssueNameByUserId(issueId.ToString());
        }
        else
        {
            return "";
        }
    }
    /// <summary>
    /// 改写GridView 的Sorting事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvBulletin_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.ViewState["SortExpression"] = e.SortExpression;
        // Toggles the direction on each click: with nothing stored it becomes "ASC", "ASC" becomes
        // "DESC", and anything else becomes "ASC"; only the ViewState entries change here.
        this.ViewState["SortDirection"] = ((this.ViewState["SortDirection"] == null) ? "ASC" :
               ((this.ViewState["SortDirection"].ToString() == "ASC") ? "DESC" : "ASC"));
    }
    protected void imgSelectEmployee_Click(object sender, ImageClickEventArgs e)
    {
        // The session entry is removed after use, so a later click with no new choice leaves the
        // fields unchanged.
        if (this.Session["EmployeeExtend"] != null)
        {
            EmployeeExtend employeeExtend = this.Session["EmployeeExtend"] as EmployeeExtend;
            txtIssueMan.Value = employeeExtend.Name;
            iptHidEmpNo.Value = employeeExtend.EmployeeId;
            this.Session.Remove("EmployeeExtend");
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        this.txtTitle.Text = string.Empty;
        this.txtIssueMan.Value = string.Empty;
        this.iptHidEmpNo.Value = string.Empty;
        this.issueTime1.Value = string.Empty;
        this.issueTime2.Value = string.Empty;
        // Searches for the "-1" item instead of assuming its index, because state items loaded
        // from the code table come before it.
        for (int i = 0; i < ddlState.Items.Count; i++)
        {
            if (this.ddlState.Items[i].Value.Trim() == "-1")
            {
                this.ddlState.SelectedIndex = i;
                break;
            }
        }
        for (int i = 0; i < ddlEff.Items.Count; i++)
        {
            if (this.ddlEff.Items[i].Value.Trim() == "-1")
            {
                this.ddlEff.SelectedIndex = i;
                break;
            }
        }
    }
    /// <summary>
    /// Rebinds with the current filters and refreshes the left window after the add dialog returns.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        gvBulletinBindByCondition();
        ExecuteClientFunction("RefreshLeftWind(1)");
    }
    /// <summary>
    /// Like btnAdd_Click, this rebinds the grid and refreshes the left window after an edit.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        gvBulletinBindByCondition();
        ExecuteClientFunction("RefreshLeftWind(1)");
    }
    /// <summary>
    /// The batch-delete postback rebinds with the current filters and refreshes the left window.
    /// </summary>
    protected void iptDelBatch_Click(object sender, EventArgs e)
    {
        gvBulletinBindByCondition();
        ExecuteClientFunction("RefreshLeftWind(1)");
    }
}
