/*
 * Maintains two customer-search settings on one page: the minimum lengths for customer name, phone
 * and contact searches, and a list of name keywords that are stripped from customer names. The
 * three lengths load from CRMSettingsManager, stay read-only until Update is clicked, and are
 * saved as one comma-joined value, after which the settings cache is dropped. The keyword list is
 * bound from cnkBl and supports add, inline edit, multi-row delete, column sorting and paging.
 * Sort column, sort direction and page number persist across postbacks in ViewState, and every
 * keyword action rebinds through BindGridView. Reset reapplies the whole keyword list to every
 * customer's stored name key.
 */
using System;
using System.Data;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerResource;

/// <summary>
/// 客户搜索设置
/// </summary>
public partial class SystemSetting_CustSearchSettings : PageBase
{
    /// <summary>
    /// 属性定义 GridView排序字段
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            // ViewState holds this between postbacks; gvActivity_Sorting uses it to detect a
            // second click on the same column.
            if (ViewState["PrevSortExpression"] == null)
                return null;
            else
                return (string)ViewState["PrevSortExpression"];
        }
        set
        {
            ViewState["PrevSortExpression"] = value;
        }
    }

    /// <summary>
    /// 属性定义 GridView排序字段
    /// </summary>
    private string CurrentSortExpression
    {
        get
        {
            // Null means no column is sorted, and BindGridView then passes an empty sort string.
            if (ViewState["CurrentSortExpression"] == null)
                return null;
            else
                return (string)ViewState["CurrentSortExpression"];
        }
        set
        {
            ViewState["CurrentSortExpression"] = value;
        }
    }

    /// <summary>
    /// 当前排序方向
    /// </summary>
    private System.Web.UI.WebControls.SortDirection CurrentSortDirection
    {
        get
        {
            // A missing entry reads as Ascending, so ResetSort clears the direction just by
            // nulling the entry.
            if (ViewState["CurrentSortDirection"] == null)
                return System.Web.UI.WebControls.SortDirection.Ascending;
            else
                return (System.Web.UI.WebControls.SortDirection)ViewState["CurrentSortDirection"];
        }
        set
        {
            ViewState["CurrentSortDirection"] = value;
        }
    }

    CustNameIlgAnalysisBL cnkBl = new CustNameIlgAnalysisBL();
    SysInfoBL sysInfoBl = new SysInfoBL();

    protected ConstantEnum.LogClass LogClassID
    {
        get
        {
            return ConstantEnum.LogClass.LIST_SEARCH;
        }
    }

    public string SortJoinConditions
    {
        get
        {
            // Holds the last sort string that BindGridView built, such as "X DESC".
            return ViewState["SortJionConditions"].ToString() ;
        }
        set
        {
            ViewState["SortJionConditions"] = value;
        }
    }

    /// <summary>
    /// 分页控件当前页码
    /// </summary>
    protected int CurrentIndex
    {
        get
        {
            // The page number is 1-based and defaults to the first page; pageUser_PageChanged
            // converts it to the 0-based GridView index.
            return ViewState["CurrentIndex"] != null ? (int)ViewState["CurrentIndex"] : 1;
        }
        set
        {
            ViewState["CurrentIndex"] = value;
        }
    }

    /// <summary>
    /// 获取更新權限
    /// </summary>
    private bool UpdateAuth
    {
        get
        {
            // This is checked on each read, so the right is evaluated again wherever the property
            // is used, including once per data row in gvActivity_RowDataBound.
            return Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SysSrhSetting_List, (int)ConstantEnum.Operate.UPDATE);
        }
    }


    #region 页面生命周期

    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; after that the control state comes back from
        // ViewState.
        if (!IsPostBack)
        {
            base.AuthorizationReview(ConstantEnum.UserControl.SysSrhSetting_List);
            // Users without update rights never see the save, update, delete, add or remark
            // controls.
            btnSave.Visible = btnUpdate.Visible = btnDelete.Visible = trAdd.Visible = trRemark.Visible = UpdateAuth;
            // The length fields open read-only, and only btnUpdate_Click makes them editable.
            UIHelper.ChangeReadOnlyAttributeInControl(new WebControl[] { this.txtContactLength, this.txtCustNameLength, this.txtPhoneLength }, true);
            //初始化查询条件
            InitData();
            //初始化多语言
            InitMultiLanguage();
            //初始化GridView
            BindGridView();
            //设置按钮的点击事件
            SetButtonClick();
        }
    }

    /// <summary>
    /// 初始化多语言
    /// </summary>
    private void InitMultiLanguage()
    {
        // This sets the header text of the fourth column by position, so it depends on the column
        // order in the markup.
        this.gvActivity.Columns[3].HeaderText = base.GetMutillanguage("Knowledge_Keyword");
    }
    #endregion

    #region 初始化数据
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // GetAllSettings may return cached settings, which is why btnSave_Click clears the cache
        // after writing.
        CRMSettings setting = new CRMSettingsManager().GetAllSettings();
        this.txtCustNameLength.Text = setting.CustSearch_CustNameMinLength.ToString();
        this.txtPhoneLength.Text = setting.CustSearch_PhoneMinLength.ToString();
        this.txtContactLength.Text = setting.CustSearch_ContactMinLength.ToString();
    }
    #endregion

    #region 设置按钮的点击事件

    /// <summary>
    /// 设置按钮的点击事件
    /// </summary>
    private void SetButtonClick()
    {
        //删除的提示
        btnDelete.Attributes["onclick"] = "return ShowConfirm('gvActivity','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
    }
    #endregion

    #region 按钮点击事件
    /// <summary>
    /// 修改按钮的点击事件
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        // Switches the length fields into edit mode: Cancel appears, Save is enabled and Update is
        // hidden until the edit is saved or cancelled.
        lblMsg.Text = "";
        this.btnCancel.Visible = true;
        this.btnSave.Enabled = true;
        this.btnUpdate.Visible = false;
        UIHelper.ChangeReadOnlyAttributeInControl(new WebControl[] { this.txtCustNameLength, this.txtContactLength, this.txtPhoneLength }, false);
    }
    /// <summary>
    /// 保存按钮事件
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The page validators must pass before anything is written.
        if (!IsValid)
        {
            return;
        }
        // The three lengths are stored in a fixed order of name, phone and contact; for example 2,
        // 6 and 3 become "2,6,3".
        string value = this.txtCustNameLength.Text.Trim()+","+this.txtPhoneLength.Text.Trim()+","+this.txtContactLength.Text.Trim();
        // Save is disabled before the write and is enabled again only on failure, leaving the
        // fields editable so the user can retry.
        this.btnSave.Enabled = false;
        // The write counts as a success only when Update reports at least one affected row.
        if (sysInfoBl.Update((int)ConstantEnum.CRMSettingsEnum.CustSearch, value) > 0)
        {
            //清除缓存
            CRMSettingsManager ctrlManager = new CRMSettingsManager();
            // The cache is cleared after a successful write, so the next GetAllSettings call
            // returns the new lengths.
            ctrlManager.RemoveSettingsCache();
            //记录日志
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.LIST_SEARCH, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
            //显示操作是否成功
            this.lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_OK");
            //显示修改按钮和关闭编辑文本框
            this.btnUpdate.Visible = true;
            this.btnCancel.Visible = false;
            // A successful save puts the page back in view mode.
            UIHelper.ChangeReadOnlyAttributeInControl(new WebControl[] { this.txtCustNameLength, this.txtPhoneLength, this.txtContactLength }, true);
        }
        else
        {
            //显示操作是否成功
            this.lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_Faild");
            this.btnSave.Enabled = true;
        }
    }
    /// <summary>
    /// 取消按钮
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        //重新显示初始化数据
        InitData();
        //隐藏保存按钮和关闭编辑文本框
        this.btnSave.Enabled = false;
        // Update rights are checked again here, so Save and Update show only for users who may
        // edit.
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SysSrhSetting_List, (int)ConstantEnum.Operate.UPDATE);
        btnCancel.Visible = false;
        this.lblMsg.Text = "";
        UIHelper.ChangeReadOnlyAttributeInControl(new WebControl[] {  this.txtContactLength, this.txtCustNameLength, this.txtPhoneLength }, true);
    }
    #endregion

    #region GridView相关事件

    /// <summary>
    /// 绑定GridView数据源
    /// </summary>
    private void BindGridView()
    {
        // The whole keyword list is fetched, and the row count becomes the pager's record total.
        DataTable dt = new DataTable();
        int vcount = 0;

        // When CurrentSortExpression is "X" and the direction is Descending, the sort string is "X
        // DESC"; with no expression it stays empty and GetList applies its own order.
        string direction = (CurrentSortDirection == System.Web.UI.WebControls.SortDirection.Ascending ? "ASC" : "DESC");
        string sortConditions = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            sortConditions = CurrentSortExpression + " " + direction;
        }
        SortJoinConditions = sortConditions;
        dt = cnkBl.GetList(sortConditions);
        vcount = dt.Rows.Count;

        // The GridView and the pager share DefaultPageSize so their page boundaries match.
        gvActivity.PageSize = DefaultPageSize;
        gvActivity.DataSource = dt;
        gvActivity.DataBind();
        pageItem.CurrentPageIndex = CurrentIndex;
        pageItem.PageSize = DefaultPageSize;
        pageItem.RecordCount = vcount;
        // The localized text receives the record count and page count as its two format arguments.
        pageItem.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), pageItem.RecordCount, pageItem.PageCount);
        //判断删除按钮状态
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvActivity, "chkSelect");
    }

    /// <summary>
    /// 重置GridView排序
    /// </summary>
    private void ResetSort()
    {
        // Only the header of the column that was sorted is un-bolded; the loop stops at the first
        // column whose expression matches.
        foreach (DataControlField dc in this.gvActivity.Columns)
        {
            if (dc.SortExpression == CurrentSortExpression)
            {
                dc.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        // Clearing the entry makes CurrentSortDirection read as Ascending again.
        this.ViewState["CurrentSortDirection"] = null;
    }

    /// <summary>
    /// 初始化数据排序样式
    /// </summary>
    private void ChangeHeaders()
    {
        // This reads the header row from the previous bind, so it must run before BindGridView;
        // the bold setting is stored on the field and carries into the new header.
        GridViewRow gvr = this.gvActivity.HeaderRow;
        for (int i = 0; i < gvr.Cells.Count; i++)
        {
            if (gvr.Cells[i] is DataControlFieldCell)
            {
                DataControlField dc = ((DataControlFieldCell)gvr.Cells[i]).ContainingField;
                // The null check keeps a column that has no sort expression from matching when no
                // sort is active.
                if (dc.SortExpression != null && dc.SortExpression == CurrentSortExpression)
                {
                    dc.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    dc.HeaderStyle.Font.Bold = false;
                }
            }
        }
    }

    /// <summary>
    /// 数据列排序
    /// </summary>
    protected void gvActivity_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
    {
        // Sort direction follows a click cycle per column: on the first click the direction
        // supplied by the event is used, a second click on the same column forces Descending and
        // clears PrevSortExpression, and a third click counts as a first click again; for A, A, A
        // the directions are event, Descending, event.
        if (PrevSortExpression == e.SortExpression)
        {
            e.SortDirection = System.Web.UI.WebControls.SortDirection.Descending;
            PrevSortExpression = null;
        }
        else
        {
            PrevSortExpression = e.SortExpression;
        }
        CurrentSortDirection = e.SortDirection;
        CurrentSortExpression = e.SortExpression;
        ChangeHeaders();
        BindGridView();
    }

    #endregion

    #region 分页相关
    /// <summary>
    /// 页码变更
    /// </summary>
    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager is 1-based and GridView.PageIndex is 0-based, so page 3 becomes index 2.
        CurrentIndex = e.NewPageIndex;
        pageItem.CurrentPageIndex = e.NewPageIndex;
        gvActivity.PageIndex = CurrentIndex - 1;
        BindGridView();
    }
    #endregion

    /// <summary>
    /// 新增
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // A blank or whitespace-only keyword is ignored without any message.
        if (string.IsNullOrEmpty(this.txtName.Text.Trim()))
            return;
        CustNameIlgAnalysis item = new CustNameIlgAnalysis();
        item.CNIA_NAME_KEY = this.txtName.Text.Trim();
        if (this.cnkBl.Add(item))
        {
            // The input is cleared and the log is written only when Add reports success.
            this.txtName.Text = string.Empty;
            //记录日志
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustNameIlgKeys, item.CNIA_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.ADD);
            // After an add the sort is cleared, so the list is rebound with no sort applied.
            this.ResetSort();
            BindGridView();
        }
    }
    /// <summary>
    /// 批量删除
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Each checked row with a non-empty hidden key is deleted one at a time.
        foreach (GridViewRow dr in this.gvActivity.Rows)
        {
            //得到一行的主键ID
            HiddenField hfCniaKey = dr.FindControl("hfCniaKey") as HiddenField;
            CheckBox c = dr.FindControl("chkSelect") as CheckBox;
            //如果是选中的，则删除
            if (c != null && c.Checked && hfCniaKey != null && !string.IsNullOrEmpty(hfCniaKey.Value))
            {
                bool flag = this.cnkBl.Delete(hfCniaKey.Value.FixToInt());
                if (!flag)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                    // The loop stops at the first failed delete; earlier deletes stay done and
                    // later checked rows are not attempted.
                    break;
                }
                else
                {
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustNameIlgKeys, hfCniaKey.Value, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.DELETE);
                }
            }
        }
        // The grid is rebound whether or not every delete succeeded, so deleted rows drop out of
        // view.
        BindGridView();
    }

    /// <summary>
    /// 重置关键字
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // The log entry is written before any data is read or changed.
        LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustNameIlgKeys, "9999", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
        DataTable customerTable = cnkBl.GetAllCustName();
        DataTable nameKeyTable = cnkBl.GetList();

        // If either table is empty, no update is run and the success message is shown anyway.
        if (customerTable != null && nameKeyTable != null && customerTable.Rows.Count > Const.IntDefaultZero && nameKeyTable.Rows.Count > Const.IntDefaultZero)
        {
            string updateSql = "UPDATE dbo.CUST SET CUS_NAME_KEY=N'{0}' WHERE CUST_KEY=N'{1}';";
            List<string> updateSqlArr = new List<string>();
            foreach (DataRow customerDr in customerTable.Rows)
            {
                string custKey = customerDr["CUST_KEY"].ToString();
                string cnline = customerDr["CUS_NM_LINE"].ToString();
                // Matching is case-insensitive because both the name and each keyword are
                // lowercased.
                string temp = cnline.ToLower();
                foreach (DataRow nameKeyDr in nameKeyTable.Rows)
                {
                    // Keywords are removed as plain substrings in list order, even from inside
                    // words; for example "ABC Trading Co" with keywords "trading" and "co" becomes
                    // "abc  co", then "abc".
                    temp = temp.Replace(nameKeyDr["CNIA_NAME_KEY"].ToString().ToLower().Trim(), "").Trim();
                }
                // Single quotes are doubled so the value stays inside the N'...' literal, and all
                // spaces are removed, so "ab c" is stored as "abc".
                updateSqlArr.Add(string.Format(updateSql, temp.Replace("'", "''").Replace(" ", ""), custKey.Replace("'", "''")));
            }

            // All statements for every customer are handed to ResetKeys together, and it returns
            // one success flag for the whole batch.
            if (cnkBl.ResetKeys(updateSqlArr))
            {
                this.lblErrorMsg.Text = base.GetMutillanguage("Cust_Search_Key_Reset_Success");
            }
            else
            {
                this.lblErrorMsg.Text = base.GetMutillanguage("Cust_Search_Key_Reset_Fail");
            }
        }
        else
        {
            this.lblErrorMsg.Text = base.GetMutillanguage("Cust_Search_Key_Reset_Success");
        }
    }

    protected void gvActivity_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // An EditIndex of -1 takes every row out of edit mode before the rebind.
        this.gvActivity.EditIndex = -1;
        BindGridView();
    }

    protected void gvActivity_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // The rebind is needed so the selected row is rendered with its edit template.
        this.gvActivity.EditIndex = e.NewEditIndex;
        BindGridView();
    }

    /// <summary>
    /// 修改行前的数据事件
    /// </summary>
    protected void gvActivity_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // The row is read from the current grid rows by the index of the row being edited.
        GridViewRow dr = this.gvActivity.Rows[e.RowIndex];
        if (dr != null)
        {
            try
            {
                HiddenField hfCniaKey = dr.FindControl("hfCniaKey") as HiddenField;
                string cniaKey = hfCniaKey.Value;

                string name = (dr.FindControl("txtEditName") as TextBox).Text;
                CustNameIlgAnalysis entity = new CustNameIlgAnalysis();
                entity.CNIA_KEY = cniaKey.FixToInt();
                entity.CNIA_NAME_KEY = name;

                // When Exist reports a match for this key and name, nothing is saved and the row
                // stays in edit mode.
                if (this.cnkBl.Exist(entity.CNIA_KEY, entity.CNIA_NAME_KEY))
                {
                    base.DisplayClientMessage(base.GetMutillanguage("CustSearch_NameDup"));
                    return;
                }

                this.cnkBl.Update(entity);
                //记录日志
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustNameIlgKeys, entity.CNIA_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
                // Edit mode is closed only after the update and the log entry succeed.
                this.gvActivity.EditIndex = -1;
                this.BindGridView();
            }
            catch
            {
                // Any exception, including a missing hidden field or text box, leaves the row in
                // edit mode and shows the save-failed message.
                DisplayClientMessageByLanKey("COMMON_Message_Save_Faild");
                return;
            }
        }
    }

    protected void gvActivity_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSel = e.Row.FindControl("chkSelect") as CheckBox;
            ImageButton imgEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // Without update rights, each data row's selection box and edit button are disabled,
            // and the edit button shows a greyed-out icon.
            if (!UpdateAuth)
            {
                chkSel.Enabled = false;
                imgEdit.Enabled = false;
                imgEdit.ImageUrl = "../../images/disedit.png";
            }
        }
    }
}
