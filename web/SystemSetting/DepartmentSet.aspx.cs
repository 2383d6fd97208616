/*
 * Runs a department maintenance page: a tree of departments under a company root, with a form for
 * the selected node's name, description, principals and subordinates. Choosing a tree node reloads
 * the form from DepartmentSetBL and clears any pending principal edits. Principal picks and
 * removals stay in ViewState lists until Save. Save then either creates a child under the selected
 * node or updates the selected department. The hidden opType field carries the mode between
 * postbacks: btnNew sets "1", and selecting a node or finishing a save sets "0", or "2" at the
 * root.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
public partial class SystemSetting_DepartmentSet : PageBase
{
    /// <summary>
    /// One business-layer instance per request serves every load, check, save and delete on the
    /// page.
    /// </summary>
    DepartmentSetBL deptBL = new DepartmentSetBL();

    /// <summary>
    /// Principals shown in GrvPrin, kept in ViewState across postbacks and null until loaded or
    /// reset. The getter returns the stored list itself, so Add and Remove on it persist without
    /// assigning it back.
    /// </summary>
    protected List<EMPLOYEE> leaders
    {
        get
        {
            if (ViewState["leaders"] != null)
            {
                return ViewState["leaders"] as List<EMPLOYEE>;
            }
            else
            {
                return null;
            }
        }
        set
        {
            ViewState["leaders"] = value;
        }

    }
    /// <summary>
    /// Pending principal changes for an existing department: picks made in edit mode and stored
    /// principals marked deleted. On update this list, not the full leaders list, goes to
    /// UpdateDepartMentInfo; it is null when nothing is pending.
    /// </summary>
    protected List<EMPLOYEE> Editleaders
    {
        get
        {
            if (ViewState["Editleaders"] != null)
            {
                return ViewState["Editleaders"] as List<EMPLOYEE>;
            }
            else
            {
                return null;
            }

        }
        set
        {
            ViewState["Editleaders"] = value;
        }
    }



   
    protected void Page_Load(object sender, EventArgs e)
    {
        // A value of -1 makes the response expire at once, so the browser refetches the page
        // rather than showing a cached copy.
        Response.Expires = -1;
        if (!this.Page.IsPostBack)
        {
            
            this.AuthorizationReview(ConstantEnum.UserControl.KYDEPTSET);
            this.InitMutilLanguage();
            InitDetail();
            // Each button pair is shown only when the user holds the matching permission; adding
            // and removing principals both need Update.
            btnNew_Up.Visible = btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.ADD);
            btnDelete_Up.Visible = btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.DELETE);
            btnSave_Up.Visible = btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.Update);
            btnAdd.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.Update);
            btnEmpDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.Update);
            ShowModalDialog2(btnAdd, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee.aspx?SearchType=SINGLE", 863, 650, true);

            // The confirm texts are built into client script once on first load and then persist
            // in the control state across postbacks.
            btnEmpDelete.Attributes["onclick"] = "return ShowConfirm('GrvPrin','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','"
                                              + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDelete.Attributes["onclick"] = "return deleteChk('" + GetMutillanguageForScript("SalesBehavior_Dept_delete_Confirm") + "')";
            btnCancel.Attributes["onclick"] = " return confirm('" + GetMutillanguageForScript("SystemSetting_CancelConfirm") + "') ";
            btnDelete_Up.Attributes["onclick"] = "return deleteChk('" + GetMutillanguageForScript("SalesBehavior_Dept_delete_Confirm") + "')";
            btnCancel_Up.Attributes["onclick"] = " return confirm('" + GetMutillanguageForScript("SystemSetting_CancelConfirm") + "') ";
            
            HiddenFields();
        }
         // Runs on every request so the flow dialog URL carries the currently selected department
         // id; on first load InitDetail has already selected the root.
         ShowModalDialog2(btnSetFlow, "FlowAudit_DepartmentSet", "FlowAudit/FlowSetting.aspx?from=0&dept=" + tvGroupList.SelectedNode.Value, 850, 600, true);
    }
    private void InitMutilLanguage()
    {
        //人员
        GrvPrin.Columns[1].HeaderText = GetMutillanguage("CustomerResource_Name");//名称 
        GrvPrin.Columns[2].HeaderText = GetMutillanguage("SystemSetting_Post");//工作岗位
        //下属部门
        gvUnderling.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        gvUnderling.Columns[1].HeaderText = GetMutillanguage("CustomerResource_Name");//名称 
        gvUnderling.Columns[2].HeaderText = GetMutillanguage("SystemSetting_Post");//工作岗位
    }
    
    /// <summary>
    /// 初始化Prin
    /// </summary>
    private void initPrinGrid()
    {

        // Reloads the stored principals of the selected department, replacing any unsaved picks.
        leaders = deptBL.GetDeptPincipals(Convert.ToInt32(tvGroupList.SelectedNode.Value));
        ViewState["Prin"] = leaders;
        BindPrinGrid(leaders);
    }
    /// <summary>
    /// 接点判断显示
    /// </summary>
    private void HiddenFields()
    {
        // Value "0" is the company root added by BindTreeView; it has no principals, description
        // or subordinates to edit, so those rows are hidden and saving is disabled.
        if (tvGroupList.SelectedNode.Value == "0")
        {
            trPrincipal.Visible = false;
            trdescr.Visible = false;
            trUnderling.Visible = false;
            txtDeptName.ReadOnly = true;
            txtDeptName.Text = tvGroupList.SelectedNode.Text;
            btnSave_Up.Enabled = btnSave.Enabled = false;
            trSep0.Visible = false;
            trSep1.Visible = false;
            trSep2.Visible = false;
        }
        else
        {
            trPrincipal.Visible = true;
            trdescr.Visible = true;
            trUnderling.Visible = true;
            txtDeptName.ReadOnly = false;
            btnSave_Up.Enabled = btnSave.Enabled = true;
            trSep0.Visible = true;
            trSep1.Visible = true;
            trSep2.Visible = true;
        }
    }




    /// <summary>
    /// 初始化基本
    /// </summary>
    private void InitBaseInfo()
    {
        // result is read in both branches, so this call must return an object even for the root id
        // 0.
        DepartmentSet result = deptBL.GetDeptBaseInfo(Convert.ToInt32(tvGroupList.SelectedNode.Value));
        if (tvGroupList.SelectedNode.Value == "0")//公司
        {
            txtDeptName.Text = GetMutillanguage("System_DeptSet_Company");
        }
        else
        {
            txtDeptName.Text = result.DEPT_NAME;
        }
        txtDescr.Text = result.DEPT_DESC;
    }
    /// <summary>
    ///  负责人
    /// </summary>
    /// <param name="list"></param>
    private void BindPrinGrid(List<EMPLOYEE> list)
    {
        GrvPrin.DataSource = list;
        GrvPrin.DataBind();
        // The delete button is enabled from the rebound grid's chkSelect state.
        btnEmpDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(GrvPrin, "chkSelect");
    }
    /// <summary>
    ///  下属部门
    /// </summary>
    private void BindUnderlingGrid()
    {

        List<EMPLOYEE> result = deptBL.GetUnderlingsByDept(Convert.ToInt32(tvGroupList.SelectedNode.Value));
        gvUnderling.DataSource = result;
        gvUnderling.DataBind();
    }




    #region 按钮事件
    /// <summary>
    /// 新建按钮点击
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // New keeps the selected node as the future parent and clears the form; save visibility
        // here depends on the Add permission.
        btnSave_Up.Visible = btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.ADD);
        btnSave_Up.Enabled = btnSave.Enabled = true;
        trPrincipal.Visible = true;
        trdescr.Visible = true;
        txtDeptName.Enabled = true;
        trUnderling.Visible = true;
        leaders = null;
        Editleaders = null;
        lblMsg.Text = "";
        trHidden.Visible = false;
        txtDeptName.ReadOnly = false;
        btnDelete_Up.Enabled = btnDelete.Enabled = false;
        btnCancel_Up.Visible = btnCancel.Visible = true;


        txtDeptName.Text = "";
        txtDescr.Text = "";
        // Marks the add mode that btnSave_Click checks against OperateOfPage.ADD.
        opType.Value = "1";
        txtDeptName.ReadOnly = false;
        txtDescr.ReadOnly = false;
        gvUnderling.Enabled = true;
        GrvPrin.Enabled = true;
        btnAdd.Visible = true;
        btnEmpDelete.Visible = true;
        btnSetFlow.Visible = false;
        gvUnderling.DataSource = null;
        gvUnderling.DataBind();
        GrvPrin.DataSource = null;
        GrvPrin.DataBind();
    }

    /// <summary>
    /// 检索上级ID
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearchEmp_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        // Reads the employee left in Session["SearchEmp"] and does nothing when none is there.
        if (Session["SearchEmp"] != null)
        {
            EMPLOYEE item = Session["SearchEmp"] as EMPLOYEE;
            // Duplicates are detected by EMP_EMP_NO against the principals already listed.
            bool exist = isexist(item.EMP_EMP_NO);
            if (exist)
            {
                lblMsg.Text = GetMutillanguage("SalesBehavior_DeptPrincipal_exist");
                // The session entry is removed on rejection too, so a later postback cannot pick
                // up the same stale choice.
                Session.Remove("SearchEmp");
                return;
            }
            Lorrolio.CRMS.BLL.SystemSetting.CodeDescription codeDescriptionBL = new Lorrolio.CRMS.BLL.SystemSetting.CodeDescription();
            if (leaders == null)
            {
                leaders = new List<EMPLOYEE>();
            }
            // Tags the entry so btnEmpDelete_Click can compare Status with OperateOfPage.ADD and
            // tell an unsaved pick from a stored principal.
            item.Status = 1;
            item.EMP_JOB_NAME = MutiLanguageHelper.GetMutillanguage(codeDescriptionBL.GetCodeDescrName("EMP_JOB_CD", item.EMP_JOB_CD.ToString()));
            leaders.Add(item);
            // Outside add mode the pick is also queued in Editleaders. In add mode the whole
            // leaders list is saved with the new department instead.
            if (Convert.ToInt32(opType.Value) != (int)ConstantEnum.OperateOfPage.ADD)
            {
                if (Editleaders == null)
                {
                    Editleaders = new List<EMPLOYEE>();
                }
                if (!Editleaders.Contains(item))
                {
                    Editleaders.Add(item);
                }
            }
            BindPrinGrid(leaders);
            Session.Remove("SearchEmp");
        }
    }
    /// <summary>
    /// Linear scan by employee number; returns false when leaders is null.
    /// </summary>
    private bool isexist(string empID)
    {
        bool IsExsit = false;
        if (leaders != null)
        {
            foreach (EMPLOYEE item in leaders)
            {
                if (item.EMP_EMP_NO == empID)
                {
                    IsExsit = true;
                    break;
                }
            }
        }
        return IsExsit;
    }

    protected void gvUnderling_RowDataBound(object sender, GridViewRowEventArgs e)
    {
       
    }


    protected void btnhd_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
    }
    protected void tvGroupList_SelectedNodeChanged(object sender, EventArgs e)
    {
        btnSave_Up.Visible = btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.Update);
        leaders = null;
        Editleaders = null;
        HiddenFields();
        AuthorizationControl();
        InitBaseInfo();
        initPrinGrid();
        BindUnderlingGrid();
        lblMsg.Text = "";
        TreeNode node = tvGroupList.SelectedNode;
        afterSelect(node);
    }
    /// <summary>
    /// 删除部门
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // IsCanDeleted is checked first, so a department it rejects gets its own message rather
        // than a failed delete.
        bool result = deptBL.IsCanDeleted(Convert.ToInt32(tvGroupList.SelectedNode.Value));
        if (result)
        {
            bool deletResult = deptBL.DeleteDepart(Convert.ToInt32(tvGroupList.SelectedNode.Value));
            if (deletResult)
            {
                this.WriteBusinessLog(ConstantEnum.LogClass.SETTING_DEPT, tvGroupList.SelectedNode.Value, ConstantEnum.LogEditType.DELETE);
                // Redirecting reloads the page from scratch, rebuilding the tree without the
                // deleted node.
                Response.Redirect("DepartmentSet.aspx");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("SalesBehavior_Dept_delete_faild");
            }
        }
        else
        {
            lblMsg.Text = GetMutillanguage("SalesBehavior_Dept_delete");
        }
    }
    protected void btnEmpDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in GrvPrin.Rows)
        {
            CheckBox check = (CheckBox)row.FindControl("chkSelect");
            if (check == null)
            {
                // A row without the checkbox stops the handler before the grid is rebound.
                return;
            }
            if (check.Checked)
            {
                Label hfEmpNo = (Label)row.FindControl("hfEmpNo");
                if (leaders != null)
                {
                    // The loop runs backwards because it removes from the list it walks, and it
                    // stops after the first match for the row.
                    for (int i = leaders.Count - 1; i >= 0; i--)
                    {
                        if (leaders[i].EMP_EMP_NO == hfEmpNo.Text)
                        {
                            if (Convert.ToInt32(opType.Value) != (int)ConstantEnum.OperateOfPage.ADD)
                            {
                                // A stored principal is not dropped outright: it is marked DELETE
                                // and queued so the update removes it.
                                if (leaders[i].Status != (int)ConstantEnum.OperateOfPage.ADD)
                                {
                                    if (Editleaders == null)
                                    {
                                        Editleaders = new List<EMPLOYEE>();
                                    }
                                    leaders[i].Status = (int)Operate.DELETE;
                                    Editleaders.Add(leaders[i]);
                                }
                                else
                                {
                                    // A principal picked since the last save exists only in
                                    // Editleaders, so removing it from there cancels the pending
                                    // add.
                                    if (Editleaders != null)
                                    {
                                        for (int j = Editleaders.Count - 1; j >= 0; j--)
                                        {
                                            if (Editleaders[j].EMP_EMP_NO == hfEmpNo.Text)
                                            {
                                                Editleaders.Remove(Editleaders[j]);
                                            }
                                        }
                                    }
                                }

                            }
                            leaders.Remove(leaders[i]);
                            break;
                        }
                    }
                }


            }
        }
        BindPrinGrid(leaders);
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        int op = Convert.ToInt32(opType.Value);
        TreeNode node = tvGroupList.SelectedNode;
        DepartmentSet deptInfo = new DepartmentSet();
        deptInfo.DEPT_NAME = txtDeptName.Text.Trim();
        deptInfo.DEPT_PARENT = Convert.ToInt32(node.Value);
        deptInfo.DEPT_PARENT_PATH = tvGroupList.SelectedNode.ValuePath;
        deptInfo.DEPT_DESC = txtDescr.Text.Trim();
        deptInfo.DEPT_CREATE_BY = this.UserInfo.EMP_EMP_NO;
        deptInfo.DEPT_LST_MAINT_BY = this.UserInfo.EMP_EMP_NO;
        // The level is derived from the selected node's value path. Adding under path "0/5" gives
        // 2 segments, so the new child gets level 2 with parent 5.
        string[] arry = deptInfo.DEPT_PARENT_PATH.Split('/');
        if (arry != null)
        {
            deptInfo.DEPT_LEVEL = arry.Length;
        }
        // In edit mode the selected node is the department itself, so its parent comes from the
        // tree and the level drops by one. For "0/5/7" that is parent 5 and level 2.
        if (op != (int)ConstantEnum.OperateOfPage.ADD)
        {
            deptInfo.DEPT_PARENT = Convert.ToInt32(node.Parent.Value);
            deptInfo.DEPT_ID = Convert.ToInt32(node.Value);
            deptInfo.DEPT_LEVEL = arry.Length - 1;
        }
        // CheckExists runs before either branch, so a name it reports as taken blocks both add and
        // update.
        bool result = deptBL.CheckExists(deptInfo);
        if (result)
        {
            lblMsg.Text = GetMutillanguage("SalesBehavior_Dept_exist");
            return;

        }
        if (op == (int)ConstantEnum.OperateOfPage.ADD)
        {
            // A new department is saved with the full list of picked principals.
            deptInfo.DEPT_LEADERS = leaders;

            int deptId = deptBL.AddDepartMentInfo(deptInfo);
            // The node's value is the id AddDepartMentInfo returns; it is attached to the tree
            // only when that id is positive.
            TreeNode addNode = new TreeNode(HtmlEcodeToText(deptInfo.DEPT_NAME), deptId.ToString());
            if (deptId > 0)
            {
                node.ChildNodes.Add(addNode);
                txtDeptName.Text = txtDeptName.Text.Trim();
                txtDescr.Text = txtDescr.Text.Trim();
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                this.WriteBusinessLog(ConstantEnum.LogClass.SETTING_DEPT, deptId.ToString(), ConstantEnum.LogEditType.NEW);
                btnCancel_Up.Visible = btnCancel.Visible = false;
                addNode.Select();
                // Selecting the new node makes it the current department, so initPrinGrid reloads
                // principals for the new id.
                tvGroupList.SelectedNode.Value = deptId.ToString();
                initPrinGrid();
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_New_Failed");
            }
            btnDelete_Up.Enabled = btnDelete.Enabled = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.DELETE);
            btnSave_Up.Visible = btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.Update);
        }
        else
        {
            // The department is re-read before updating. If it has been removed meanwhile, the
            // user is told and the tree is rebuilt instead of saving.
            DepartmentSet dept = deptBL.GetDeptBaseInfo(deptInfo.DEPT_ID);
            if (dept == null)//减少并发性
            {
                this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                BindTreeView(true);
                return;
            }
            // Only the queued changes go to UpdateDepartMentInfo.
            deptInfo.DEPT_LEADERS = Editleaders;
            bool updateSatesu = deptBL.UpdateDepartMentInfo(deptInfo);
            if (updateSatesu)
            {
                node.Text = HtmlEcodeToText(txtDeptName.Text.Trim());
                txtDeptName.Text = txtDeptName.Text.Trim();
                txtDescr.Text = txtDescr.Text.Trim();
                // Clearing leaders before initPrinGrid makes the grid show the saved state from
                // the store.
                leaders = null;
                initPrinGrid();
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                this.WriteBusinessLog(ConstantEnum.LogClass.SETTING_DEPT, deptInfo.DEPT_ID.ToString(), ConstantEnum.LogEditType.MODIFY);

            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
            // Pending changes are discarded whether or not the update succeeded.
            Editleaders = null;
        }
        // After any save the page returns to edit mode for the selected node.
        opType.Value = "0";
        btnSetFlow.Visible = true;
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("DepartmentSet.aspx");
    }
    #endregion

    /// <summary>
    /// First-load sequence: the tree must be bound first, because every later step reads
    /// tvGroupList.SelectedNode.
    /// </summary>
    private void InitDetail()
    {
        BindTreeView(true);
        InitBaseInfo();
        initPrinGrid();
        BindUnderlingGrid();
        AuthorizationControl();
    }

    /// <summary>
    /// Without Update permission the form is read-only and the principal add and remove buttons are
    /// hidden; with it, those buttons keep their current visibility.
    /// </summary>
    private void AuthorizationControl()
    {
        bool result = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.KYDEPTSET, ConstantEnum.Operate.Update);
        if (!result)
        {
            txtDeptName.ReadOnly = true;
            txtDescr.ReadOnly = true;
            gvUnderling.Enabled = false;
            GrvPrin.Enabled = false;
            btnAdd.Visible = false;
            btnEmpDelete.Visible = false;
        }
        else
        {
            txtDeptName.ReadOnly = false;
            txtDescr.ReadOnly = false;
            gvUnderling.Enabled = true;
            GrvPrin.Enabled = true;
        }
    }
    #region 树
    /// <summary>
    /// Rebuilds the whole tree from GetDeptStructInfo under a root valued "0".
    /// </summary>
    protected void BindTreeView(bool expand)
    {
        tvGroupList.Nodes.Clear();
        tvGroupList.ExpandDepth = 10;
        List<DepartmentSet> deptList = deptBL.GetDeptStructInfo();
        TreeNode root = new TreeNode();
        root.Text = GetMutillanguage("System_DeptSet_Company");
        root.Value = "0";
        root.SelectAction = TreeNodeSelectAction.SelectExpand;
        tvGroupList.Nodes.Add(root);
        foreach (DepartmentSet u in deptList)
        {
            // FindNode resolves the parent by its value path, such as "0/5". The list must
            // therefore give each parent before its children, with paths that start at "0".
            TreeNode tmpnode = tvGroupList.FindNode(u.DEPT_PARENT_PATH);
            TreeNode node = new TreeNode();
            node.Text = HtmlEcodeToText(u.DEPT_NAME);
            node.Value = u.DEPT_ID.ToString();
            tmpnode.ChildNodes.Add(node);
            if (expand)
            {
                tmpnode.Expand();
            }
        }
        // Only one top-level node is ever added, so the root is the node selected here.
        if (tvGroupList.Nodes.Count > 0)
        {
            if (tvGroupList.Nodes.Count == 1)
            {
                tvGroupList.Nodes[0].Select();
            }
            else
            {
                tvGroupList.Nodes[1].Select();

            }
        }

        if (expand)
        {
            tvGroupList.Nodes[0].Expand();
            tvGroupList.Nodes[0].Select();
        }
    }
    #endregion

    /// <summary>
    /// Syncs the hidden fields and buttons with the node just chosen.
    /// </summary>
    private void afterSelect(TreeNode node)
    {
        lblMsg.Text = "";
        nodeValue.Value = node.Value;
        btnCancel_Up.Visible = btnCancel.Visible = false;
        // The root cannot be deleted; opType "2" keeps save on the update path instead of add.
        if (node.Depth == 0)
        {
            opType.Value = "2";
            btnDelete_Up.Enabled = btnDelete.Enabled = false;
            trHidden.Visible = true;
        }
        else
        {
            this.btnDelete_Up.Enabled = btnDelete.Enabled = true;
            trHidden.Visible = false;
            opType.Value = "0";
        }
        if (tvGroupList.SelectedNode.Value == "0")
        {
            txtDeptName.ReadOnly = true;
        }
    }

}
