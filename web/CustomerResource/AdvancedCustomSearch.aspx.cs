/*
 * Backs a dialog where the user picks a saved advanced search for one module, then edits, saves,
 * deletes or marks it as default, or runs the current criteria. On first load it checks the
 * product feature, reads QueryID and ModuleID from the query string, clears the session results
 * and fills the saved-search drop-down. On every request it rebuilds the criteria table in
 * AdvancedSearchControl1 from the stored query and attaches the button handlers again. QueryID,
 * ModuleID and EmpNo live in ViewState so they survive postbacks. InitializeButton switches the
 * buttons between the edit state (1) and the saved state (2). Running a search hands the criteria
 * back through Session["ListResult"] and closes the window with returnValue true.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomSearch;
using Lorrolio.CRMS.Common.Controls;

public partial class CustomerResource_AdvancedCustomSearch : global::PageBase, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Id of the selected saved query. The getter returns 0 until a value is stored, and 0 also
    /// means a new, unsaved query is being built.
    /// </summary>
    public int QueryID
    {
        set { ViewState["QueryID"] = value; }
        get {
            if (ViewState["QueryID"] != null)
            { return Convert.ToInt32(ViewState["QueryID"]); }
            else 
            { return 0; }
            }
    }

    /// <summary>
    /// Module whose saved queries are listed and edited, read from the query string on first load.
    /// It is 0 while unset.
    /// </summary>
    public int ModuleID
    {
        set { ViewState["ModuleID"] = value; }
        get {
            if (ViewState["ModuleID"] != null)
            {   return Convert.ToInt32(ViewState["ModuleID"]); }
            else
            { return 0; }
        }
    }

    public string EmpNo
    {
        set { ViewState["EmpNo"] = value; }
        get {
            if (ViewState["EmpNo"] != null)
            { return ViewState["EmpNo"].ToString(); }
            else 
            { return ""; }
            }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // When the custom search feature is not enabled, this throws an exception with a
            // localized message, so nothing else on the page runs.
            bool canUse = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(
                      ConstantEnum.UserControl.CusSea);//初始化时检查
            if (!canUse)
            {
                Exception ex = new Exception(base.GetMutillanguage("COMMON_NO_Function"));
                throw ex;
            }
            //所有高级搜索置为空
            Session["ListResult"] = null;
            QueryID = Method.QueryStringToInt("QueryID");
            // Records the entry query id in session. btnSearch_Click clears it again when a search
            // is run.
            Session["SearchSelectedValue"] = QueryID;
            ModuleID = Method.QueryStringToInt("ModuleID");
            EmpNo = base.UserInfo.EMP_EMP_NO;
            //初始化搜索下拉框
            BindSearchDrp();
        }

        // Runs on every request, not only the first, so the criteria table is in place before
        // handlers such as btnSave_Click read AdvancedSearchControl1.ListResult. It uses the
        // QueryID held in ViewState, so on a drop-down change the change handler rebuilds the
        // table again for the new id.
        AdvancedSearchControl1.GenerateTable(new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(QueryID, ModuleID, false));

        //初始化页面
        if (!IsPostBack)
        {
            this.txtSearchName.Text = AdvancedSearchControl1.SearchName;
            base.CloseConfirm(btnCancel, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

            // The localized text is concatenated into a client confirm. The button posts back only
            // when the user answers OK.
            btnSetDefault.OnClientClick = "return confirm('" + MutiLanguageHelper.GetMutillanguage("AdvancedSearch_SetDefault") + "');";
            btnDeleteQuery.OnClientClick = "return confirm('" + MutiLanguageHelper.GetMutillanguage("COMMON_Message_Delete_Confirm") + "');";

            InitializePage();
        }

        // Event subscriptions are not kept across postbacks, so they are made on every request,
        // outside the IsPostBack check.
        btnSave.Click += new EventHandler(btnSave_Click);
        btnNew.Click += new EventHandler(btnNew_Click);
        btnSetDefault.Click += new EventHandler(btnSetDefault_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnDeleteQuery.Click += new EventHandler(btnDeleteQuery_Click);
    }

    /// <summary>
    /// 绑定下拉框列表
    /// </summary>
    private void BindSearchDrp()
    {
            base.BindDrpSearch(ModuleID, drpAllSearch);
            drpAllSearch.ClearSelection();
            // FindByValue gives null when no item carries QueryID, and IndexOf then yields -1.
            // Setting -1 clears the selection, and a DropDownList with items then reports index 0.
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(QueryID.ToString()));
            // Landing on the first item, whether by match or by no match, resets QueryID to 0 so
            // the page treats it as having no saved query.
            if (drpAllSearch.SelectedIndex.Equals(0))
            {
                QueryID = 0;
            }
        
    }

    /// <summary>
    /// 删除满足条件
    /// </summary>
    void btnDeleteQuery_Click(object sender, EventArgs e)
    {
        // After a successful delete the list is rebound, and the deleted id no longer matches, so
        // QueryID drops to 0. The change handler is then called directly to reload the name and
        // criteria for the new selection, and returnValue true tells the opener the list changed.
        if (new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().Delete(QueryID))
        {
            BindSearchDrp();
            drpAllSearch_SelectedIndexChanged(this, e);
            base.ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitializePage()
    {
        // Only the no-query case is set up here. With a saved query the buttons keep the state
        // given in the markup.
        if (QueryID.Equals(0))
        {
            InitializeButton(1, false);
        }

    }

    /// <summary>
    /// 下来列中的值改变事件
    /// </summary>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The selected value becomes the current query. A value of 0 hides the Default, New and
        // Delete buttons, because there is no saved query for them to act on.
        QueryID = Method.FixToInt(drpAllSearch.SelectedValue);

        if (QueryID.Equals(0))
        {
            InitializeButton(1, false);
        }
        else
        {
            InitializeButton(1, true);
        }
        // Loads the selected query with the last argument false. Both the name box and the
        // criteria table are refreshed from it.
        UserQuery uq = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(QueryID, ModuleID, false);
        this.txtSearchName.Text = uq.UQ_QueryName;
        AdvancedSearchControl1.GenerateTable(uq);
    }

    /// <summary>
    /// 设置默认值
    /// </summary>
    private void btnSetDefault_Click(object sender, EventArgs e)
    {
        // Builds the relation that marks this query as the current user's default for the module.
        // On success the button is disabled so the same query is not set twice.
        EmployeeQueryRel eqr = new EmployeeQueryRel();
        eqr.EQR_EmpNo = UserInfo.EMP_EMP_NO;
        eqr.EQR_DefaultFg = 1;
        eqr.EQR_QueryID = QueryID;

        if(new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().SetDefault(eqr,this.ModuleID))
        {
            lblMsg.Text = base.GetMutillanguage("CustomSearch_SetDefaultSuccess");
            btnSetDefault.Enabled = false;
        }
        else
        {
            lblMsg.Text = base.GetMutillanguage("CustomSearch_SetDefaultSuccess");
        }        
    }

    /// <summary>
    /// 新建按钮
    /// </summary>
    void btnNew_Click(object sender, EventArgs e)
    {
        // Switches to a new, unsaved query. QueryID becomes 0 and GetUserQuery is called with its
        // last argument true, unlike everywhere else on the page. The criteria controls are
        // enabled and the drop-down is rebound for id 0.
        QueryID = 0;
        EmpNo = UserInfo.EMP_EMP_NO;

        UIHelper.ChangeSearchControlsEnable(AdvancedSearchControl1, true);
        this.txtSearchName.Text = "";
        AdvancedSearchControl1.GenerateTable(new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(QueryID, ModuleID, true));
        drpAllSearch.ClearSelection();
        BindSearchDrp();
        InitializeButton(1, false);
    }

    /// <summary>
    /// 保存
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e)
    {

        // Nothing is sent to Save when the control reports no criteria list.
        if (AdvancedSearchControl1.ListResult == null)
        {
            lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_Faild");
            return;
        }
        // newID starts as the current id and Save overwrites it through its out parameter. An
        // existing query keeps its id. For a new one, with QueryID 0, the returned id is adopted:
        // for example, a returned 42 makes QueryID 42, so Default and Delete then act on the saved
        // row.
        int newID = QueryID;

        UserQuery uq = new UserQuery();
        uq.UQ_QueryID = newID;
        uq.UQ_QueryName = this.txtSearchName.Text.Trim();
        uq.UQ_ModuleID = ModuleID;
        uq.EMP_NO = UserInfo.EMP_EMP_NO;
        uq.ListUserQueryDetail = AdvancedSearchControl1.ListResult;

        bool resultFlag = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().Save(uq, out newID);

        if (resultFlag)
        {
            //保存后新插入的一行值
            if (QueryID.Equals(0))
            {
                QueryID = newID;
            }

            lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_OK");

            // After saving, the opener is told something changed and Cancel becomes Close without
            // a confirm. The criteria are locked, the list is refilled, and the buttons move to
            // the saved state (2).
            base.ExecuteClientFunction("window.returnValue = true;");
            base.CloseConfirm(btnCancel, "COMMON_Button_Close", "", false);

            //改变做成搜索控件可用性
            UIHelper.ChangeSearchControlsEnable(AdvancedSearchControl1, false);

            //绑定
            base.BindDrpSearch(ModuleID, drpAllSearch);
            InitializeButton(2, false);
        }
        else
        {
            lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_Faild");
        }

    }

    /// <summary>
    /// 高级搜索
    /// </summary>
    public void btnSearch_Click(object sender, EventArgs e)
    {
        // Without a criteria list, the search does not run and the page shows the save-failed
        // message.
        if (AdvancedSearchControl1.ListResult == null)
        {
            lblMsg.Text = base.GetMutillanguage("COMMON_Message_Save_Faild");
            return;
        }
        Session["SearchSelectedValue"] = null;
        AdvancedSearchControl1.EmpName = UserInfo.EMP_NAME;
        // Clears the entry selection and leaves the criteria in session for the opener to read
        // after the dialog closes.
        Session["ListResult"] = AdvancedSearchControl1.ListResult;

        // Writes a script straight into the response that sets returnValue true and closes the
        // dialog window.
        Response.Write(
            "<script>window.returnValue = true;window.opener=null;window.close();</script>");
    }

    #region 私有方法

    /// <summary>
    /// 设置权限
    /// </summary>
    /// <param name="status">1 需要添加时</param>
    /// <param name="enableFg">enableFg为true表示可用 false表示不可用</param>
    private void InitializeButton(int status,bool enableFg)
    {
        // Status 1 is the edit state: enableFg shows Default, New and Delete only when a saved
        // query is selected, and Cancel gets its confirm again. Status 2 is after a save: the
        // name, list and Save are locked while New, Default and Delete show. Status 3 hides Save
        // and Default and disables Delete. Any other status changes nothing.
        if (status.Equals(1))
        {
            btnSetDefault.Visible = enableFg;
            btnSetDefault.Enabled = true;
            btnNew.Visible = enableFg;
            this.drpAllSearch.Enabled = true;
            btnSave.Visible = true;
            btnSave.Enabled = true;
            this.btnSave.Text = MutiLanguageHelper.GetMutillanguage("COMMON_Button_Save");
            base.CloseConfirm(btnCancel, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            btnSearch.Enabled = true;
            this.txtSearchName.Enabled = true;
            this.lblMsg.Text = "";
            btnSetDefault.Visible = enableFg;
            btnDeleteQuery.Visible = enableFg;
        }
        else if (status.Equals(2))
        {
            //SEARCH Criteria NAME为不可编辑状态
            //DEFAULT 按钮为可用
            //NEW按钮为可用状态
            btnSave.Enabled = false;
            this.drpAllSearch.Enabled = false;
            this.txtSearchName.Enabled = false;
            btnNew.Visible = true;
            btnSetDefault.Visible = true;
            btnSetDefault.Enabled = true;
            btnDeleteQuery.Visible = true;
        }
        else if (status.Equals(3))
        {
            btnSave.Visible = false;
            this.drpAllSearch.Enabled = false;
            this.txtSearchName.Enabled = false;
            btnNew.Visible = true;
            btnSetDefault.Visible = false;
            btnDeleteQuery.Enabled = false;
        }
    }

    #endregion
    
}
