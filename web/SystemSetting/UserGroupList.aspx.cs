/*
 * Edits the permissions of user groups and of single users on one page. BindTreeView fills a tree
 * with groups at depth 0 and their users at depth 1, and afterSelect loads the chosen node.
 * CreateMenu builds one clickable tab per program class, and ChangeSource shows one class at a
 * time in gvPermission. The full permission set (dtPermission) and the rows of the class on screen
 * (dtClassPermission) are kept in ViewState between postbacks. ChangeClass writes the grid's
 * checkboxes back into dtPermission before another class is shown or the set is saved. The hidden
 * field opType picks the save path: "0" updates a group, "1" adds a group and "2" updates a user.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Xml;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL;

public partial class SystemSetting_A_UserGroupList : PageBase
{    
    /// <summary>
    /// Shared by most handlers. btnSave_Click creates its own UserGroupBL instead.
    /// </summary>
    UserGroupBL userGroupBl = new UserGroupBL();

    //记Menu上选择的级别
    protected DataTable dtPermission
    {
        get
        {
            // Returns the table that ViewState holds, not a copy, so changes made through this
            // getter persist to the next postback without assigning the property again.
            if (ViewState["PermissionList"] != null)
            {
                return (ViewState["PermissionList"] as DataTable);
            }
            return null;
        }
        // Every non-null table set here first has its rows filtered by
        // RemovePermissionFromDataSource. A program that fails CheckProductVerFunction therefore
        // never reaches ViewState, the grid or the strings that get saved.
        set
        {
            if (value != null)
            {
                DataTable dt = value;
                RemovePermissionFromDataSource(dt);
                ViewState["PermissionList"] = dt;
            }
            else
                ViewState["PermissionList"] = value;
        }
    }
    /// <summary>
    /// Holds the rows of the class tab currently on screen. The columns are in the order
    /// ChangeSource copies them: index 3 carries the permission code string that ChangeClass
    /// rewrites. It gets the same filtering on set as dtPermission.
    /// </summary>
    protected DataTable dtClassPermission
    {
        get
        {
            if (ViewState["ClassPermission"] != null)
            {
                return (ViewState["ClassPermission"] as DataTable);
            }
            return null;
        }
        set
        {
            if (value != null)
            {
                DataTable dt = value;
                RemovePermissionFromDataSource(dt);
                ViewState["ClassPermission"] = dt;
            }
            else
                ViewState["ClassPermission"] = value;
        }
    }
    public string GetCheckAllName
    {
        get
        {
            return "sss";
        }
    }

    public string ss = "ssssss";

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative Expires makes the response expire at once, so the browser fetches the page
        // again instead of showing a cached permission state.
        Response.Expires = -1;
        // 権限チェック
        if (!Page.IsPostBack)
        {
            //pa：权限重新确认
            AuthorizationReview((Lorrolio.CRMS.Entities.ConstantEnum.UserControl)90010);
            // Each toolbar button and its "_Up" twin share one visibility flag, derived from the
            // signed-in user's rights on control 90010 for the matching operation.
            btnNew_Up.Visible = btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, (Lorrolio.CRMS.Entities.ConstantEnum.UserControl)90010, Lorrolio.CRMS.Entities.ConstantEnum.Operate.New);
            btnDelete_Up.Visible = btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, (Lorrolio.CRMS.Entities.ConstantEnum.UserControl)90010, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Delete);
            btnSave_Up.Visible = btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, (Lorrolio.CRMS.Entities.ConstantEnum.UserControl)90010, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Save);
            // The client-side confirm handlers get their localized texts baked into the onclick
            // script. They are set only on the first load because attributes persist in view
            // state.
            btnSave.Attributes["onclick"] = "return changeConfirm('" + GetMutillanguageForScript("SystemSetting_UpdateAuthConfirm") + "','" + GetMutillanguage("SystemSetting_GroupExists") +"')";
            btnDelete.Attributes["onclick"] = "return deleteChk('" + GetMutillanguageForScript("SystemSetting_UserGrpDelConfirm") + "','" + GetMutillanguageForScript("SystemSetting_UserGrpDelErr") + "')";
            btnCancel.Attributes["onclick"] = " return confirm('" + GetMutillanguageForScript("SystemSetting_CancelConfirm") + "') ";
            btnSave_Up.Attributes["onclick"] = "return changeConfirm('" + GetMutillanguageForScript("SystemSetting_UpdateAuthConfirm") + "','" + GetMutillanguage("SystemSetting_GroupExists") + "')";
            btnDelete_Up.Attributes["onclick"] = "return deleteChk('" + GetMutillanguageForScript("SystemSetting_UserGrpDelConfirm") + "','" + GetMutillanguageForScript("SystemSetting_UserGrpDelErr") + "')";
            btnCancel_Up.Attributes["onclick"] = " return confirm('" + GetMutillanguageForScript("SystemSetting_CancelConfirm") + "') ";
            // InitDetail already selects the first group and loads it through BindTreeView(true).
            // The branches below then reselect a node on top of that.
            InitDetail();

            // When both query values are present, the group node whose value equals userGroup is
            // expanded. Its child with value userId is then selected and loaded. If either is not
            // found, the first group loaded by InitDetail stays on screen.
            if (Request["userId"] != null && Request["userGroup"]!=null)
            {
                string userId = Request["userId"].ToString();
                string userGroup = Request["userGroup"].ToString();
                foreach (TreeNode tn in tvGroupList.Nodes)
                {
                    if (tn.Value == userGroup)
                    {
                        tn.ExpandAll();
                        // Only direct children are searched, because users sit exactly one level
                        // under their group.
                        foreach (TreeNode tn2 in tn.ChildNodes)
                        {
                            if (tn2.Value == userId)
                            {
                                tn2.Select();
                                afterSelect(tn2);
                                break;
                            }
                        }                        
                        break;

                    }
                }
            }
            else if (tvGroupList.Nodes.Count > 0)
            {
                tvGroupList.Nodes[0].Select();
                afterSelect(tvGroupList.Nodes[0]);
            }
            //目前没有特殊权限的功能，因此强制权限列表隐藏
            this.gvPermission.Columns[7].Visible = false;
            this.gvPermission.Columns[8].Visible = false;
        }
    }
    /// <summary>
    /// 新規アカウントを作成する
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // A new group has no tree node yet, so the current selection is cleared. ChangeSource then
        // sees opType "1" and unlocks the grid regardless of the old node.
        TreeNode selectedNode = tvGroupList.SelectedNode;
        if (selectedNode != null)
        {
            selectedNode.Selected = false;
        }
        // Save visibility here follows the New right rather than the Save right, because the save
        // will insert a group.
        btnSave_Up.Visible = btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, (Lorrolio.CRMS.Entities.ConstantEnum.UserControl)90010, Lorrolio.CRMS.Entities.ConstantEnum.Operate.New);
        ExecuteClientFunction("changeDisplay(1)");
        lblMsg.Text = "";
        trHidden.Visible = false;
        txtName.ReadOnly = false;
        btnDelete_Up.Enabled = btnDelete.Enabled = false;
        btnCancel_Up.Visible = btnCancel.Visible = true;
        txtName.Text = "";
        // opType "1" routes the next btnSave_Click to ugb.Add, and newGroup fills the grid with
        // default permissions.
        opType.Value = "1";
        newGroup();
    }
    protected void btnhd_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        // The postback that changes the class tab. ChangeClass stores the edits of the class that
        // was shown, then displays the class now held in menuKey.
        ChangeClass();
    }
    protected void tvGroupList_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Mono raises this event also when the code selects or clears a node (Select(), Selected = false); only a click on the tree is meant
        if (Request.Form["__EVENTTARGET"] != tvGroupList.UniqueID) return;
        //修改群组，清空提示信息
        lblMsg.Text = "";

        //选中群组直接显示内容
        TreeNode node = tvGroupList.SelectedNode;
        afterSelect(node);
        // ChangeSource has just set gvPermission.Enabled from the Save right and the self-edit
        // rule, so the Save buttons are shown only when the grid can be edited.
        btnSave_Up.Visible = btnSave.Visible = this.gvPermission.Enabled;
    }
    /// <summary>
    /// 删除群组权限
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // The existence check avoids deleting a group that another session already removed. If it
        // is gone, nothing happens.
        if (userGroupBl.ExistGroup(Convert.ToInt32(nodeValue.Value)))
        {
            bool istrue = userGroupBl.Delete(Convert.ToInt32(nodeValue.Value));
            if (istrue)
            {
                //删除
                WriteBusinessLog(ConstantEnum.LogClass.SKM_U_30011, txtName.Text.Trim(), ConstantEnum.LogEditType.Delete);
                tvGroupList.Nodes.Remove(tvGroupList.SelectedNode);
                lblMsg.Text = "";
                // Rebuilds the tree from the database and loads its first group, which refreshes
                // every dependent hidden field.
                BindTreeView(true);
            }
        }
    }
    /// <summary>
    ///  更新、保存和新規群组
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        UserGroupBL ugb = new UserGroupBL();
        // An empty or blank name marks the Req1 validator invalid and stops before anything is
        // written.
        if (string.IsNullOrEmpty(txtName.Text.Trim()))
        {
            Req1.IsValid = false;
            return;
        }
        else
        {
            TreeNode node = tvGroupList.SelectedNode;
            string program = string.Empty;
            string cntl = string.Empty;
            // Folds the checkboxes of the visible class into dtPermission first, so the strings
            // below include the edits made on screen.
            ChangeClass();
            // Builds parallel comma lists, one entry per row in the same order. For example, rows
            // (P1,"10") and (P2,"12") give ",P1,P2" and ",10,12", which the Substring(1) calls
            // turn into "P1,P2" and "10,12". This requires dtPermission to hold at least one row.
            foreach (DataRow dr in dtPermission.Rows)
            {
                program = program + "," + dr["UC_PROG"].ToString();
                cntl = cntl + "," + dr["UC_CNTL"].ToString();
            }
            //去除起始的逗号
            program = program.Substring(1);
            cntl = cntl.Substring(1);
            //群组相关处理
            if (opType.Value == "0")
            {
                int groupId = Convert.ToInt32(nodeValue.Value);
                //如果更改时发现已经不存在，提示操作失败
                if (!ugb.ExistGroup(groupId))
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    BindTreeView(true);
                    return;
                }
                else
                {
                    // A return of 0 means the group was saved and 1 means the name is already
                    // used. On 1 the name box is focused with its text selected so it can be
                    // retyped.
                    int retVal = ugb.UpdateGroup( groupId,
                                                  txtName.Text.Trim(),
                                                  program, 
                                                  cntl, 
                                                  Convert.ToInt32(updateFlag.Value));
                    if (retVal == 0)
                    {
                        WriteBusinessLog(ConstantEnum.LogClass.SKM_U_30011, txtName.Text.Trim(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                        lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                        txtName.Text = txtName.Text.Trim();
                        // The tree shows names through HtmlEcodeToText, as BindTreeView does, so
                        // the renamed node matches what a rebind would produce.
                        tvGroupList.SelectedNode.Text = HtmlEcodeToText(txtName.Text.Trim());
                    }
                    else if (retVal == 1)
                    {
                        lblMsg.Text = GetMutillanguage("SystemSetting_GroupExists");
                        txtName.Focus();
                        txtName.Attributes.Add("onfocus", "this.select()");
                    }
                }
                
            }
            // This test comes after the opType "0" block, so switching opType to "0" on success
            // below does not also run an update in the same request. Later saves of this group
            // then go through UpdateGroup.
            if (opType.Value == "1")
            {
                int retVal = ugb.Add(txtName.Text.Trim(), program, cntl);
                if (retVal == 0)
                {
                    WriteBusinessLog(ConstantEnum.LogClass.SKM_U_30011, txtName.Text.Trim(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Insert);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    txtName.Text = txtName.Text.Trim();
                    btnCancel_Up.Visible = btnCancel.Visible = false;
                    btnDelete_Up.Enabled = btnDelete.Enabled = Authorization.Validate(UserInfo.USER_ID, (Lorrolio.CRMS.Entities.ConstantEnum.UserControl)90010, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Delete);
                    // Rebuilding with expand false selects the last group node and sets nodeValue
                    // from it, without calling afterSelect. The grid keeps the permissions just
                    // saved.
                    BindTreeView(false);
                    opType.Value = "0";
                }
                else if (retVal == 1)
                {
                    lblMsg.Text = GetMutillanguage("SystemSetting_GroupExists");
                }
            }
            //个人相关处理
            if (opType.Value == "2")
            {
                EmployeeBL employeeBl = new EmployeeBL();
                //如果更改时发现已经不存在，提示操作失败
                if (!employeeBl.UserExists(nodeValue.Value))
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    BindTreeView(true);
                    return;
                }
                
                // A user has no name of their own here, so only the program and permission lists
                // are saved for the login id held in nodeValue.
                bool rt = ugb.UpdateUserAuth(nodeValue.Value, program,cntl);
                if (rt)
                {
                    txtName.Text = txtName.Text.Trim();
                    WriteBusinessLog(ConstantEnum.LogClass.SKM_U_30012, nodeValue.Value, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    
                }

            }
        
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Discards unsaved work by reloading the tree and the first group from the database. With
        // no groups left, the Cancel buttons are hidden.
        BindTreeView(true);
        if (tvGroupList.Nodes.Count > 0)
        {
            tvGroupList.Nodes[0].Select();
            afterSelect(tvGroupList.Nodes[0]);
        }
        else
        {
            btnCancel_Up.Visible = btnCancel.Visible = false;
        }
    }
    /// <summary>
    /// 建立一级菜单
    /// </summary>
    protected void CreateMenu()
    {
        // Class rows get localized names in the UCD_PROG_CLASSNM column before they are written
        // into the tab HTML.
        DataTable dt = userGroupBl.GetClassList();
        GetMutillanguageDataTable(dt, "UCD_PROG_CLASSNM");
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        bool first = true;
        //制作菜单头
        sb.Append("<table class=\"UserPur\" cellspacing=\"0\">\n")
           .Append("  <tr>\n")
           .Append("   <td class=\"UserMenu\">&nbsp;</td>\n");
        int rowCount = dt.Rows.Count;
        // The hidden fields carry the tab count and the current tab to the page's script. Every
        // rebuild resets the selection to the first class, or to "1" when there are no classes.
        menuCount.Value = rowCount.ToString();
        menuIndex.Value = "0"; //pr:默认选中菜单为第一个，因此选择索引为0
        menuKey.Value = "1";
        if (rowCount > 0)
        {
            // hfClass1 records the first class id, which is also the class afterSelect will load.
            menuKey.Value = dt.Rows[0][0].ToString();
            hfClass1.Value = dt.Rows[0][0].ToString();
            for (int i = 0; i < rowCount; i++)
            {
                DataRow dr = dt.Rows[i];
                if (first)
                {
                    // Only the first row can become the highlighted tab, and only if it passes
                    // CheckProductVerMenu. Every tab calls onChangeSelect with its row index and
                    // class id.
                    if (RegisterClientBll.CheckProductVerMenu(menuKey.Value))
                    {
                        //pr:此项为默认选中菜单，因此需要特别区分
                        sb.Append("   <td  class=\"UserMenuSpacing_1\" id=\"func")
                          .Append(i.ToString())
                          .Append("\" nowrap=\"nowrap\" onclick=\"")
                          .Append(string.Format("onChangeSelect('{0}','{1}')", i.ToString(), dr["UCD_PROG_CLASS"].ToString()))
                          .Append("\" >\n")
                           .Append("       <span class=\"UserGrounding\" nowrap=\"nowrap\">")
                           .Append(dr["UCD_PROG_CLASSNM"].ToString())
                           .Append("</span>\n")
                           .Append("   </td>\n");
                        first = false;
                    }

                }
                else
                {
                    // Later rows get the plain tab style and are emitted only when their own class
                    // passes CheckProductVerMenu. The row index i stays in the element id, so ids
                    // can skip numbers when rows are left out.
                    if (RegisterClientBll.CheckProductVerMenu(dr["UCD_PROG_CLASS"].ToString()))
                    {
                        sb.Append("   <td  class=\"UserMenuSpacing\" id=\"func")
                       .Append(i.ToString())
                       .Append("\"  nowrap=\"nowrap\" onclick=\"")
                       .Append(string.Format("onChangeSelect('{0}','{1}')", i.ToString(), dr["UCD_PROG_CLASS"].ToString()))
                       .Append("\" >\n")
                        .Append("       <span class=\"UserGrounding\" nowrap=\"nowrap\">")
                        .Append(dr["UCD_PROG_CLASSNM"].ToString())
                        .Append("</span>\n")
                        .Append("   </td>\n");

                    }

                }
            }


        }
        sb.Append("   <td class=\"UserMenuRight\">&nbsp;</td>\n");
        sb.Append("</tr>\n");
        sb.Append("</table>\n");
        // The whole tab bar is replaced as raw HTML on each call.
        menuContainer.InnerHtml = sb.ToString();
    }

    private void InitDetail()
    {
        //群组列表绑定
        BindTreeView(true);
        //菜单绑定
        CreateMenu();
    }
    protected void BindTreeView(bool expand)
    {
        // The tree is rebuilt from the database on every call, so nodes added or removed elsewhere
        // show up.
        tvGroupList.Nodes.Clear();
        DataTable dt = userGroupBl.GetGroupList();
        if (dt.Rows.Count > 0)
        {
            ExecuteClientFunction("changeDisplay(1)");
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode tn = new TreeNode();
                tn.Text = HtmlEcodeToText(dr["UG_GROUP_NAME"].ToString().Trim());
                tn.Value = dr["UG_ID"].ToString();
                // Clicking a group both selects and expands it. User nodes keep the default select
                // action.
                tn.SelectAction = TreeNodeSelectAction.SelectExpand;
                tvGroupList.Nodes.Add(tn);
            }
            for (int i = 0; i < tvGroupList.Nodes.Count; i++)
            {
                // Users are added under their group node by matching the group's UG_ID, which
                // costs one lookup per group.
                DataTable groupUsers = userGroupBl.GetUserListByID(Convert.ToInt32(tvGroupList.Nodes[i].Value));
                if (groupUsers.Rows.Count > 0)
                {
                    foreach (DataRow dr in groupUsers.Rows)
                    {
                        TreeNode tn = new TreeNode();
                        tn.Text = HtmlEcodeToText(dr["EMP_NAME"].ToString().Trim());
                        tn.Value = dr["USER_ID"].ToString();
                        tvGroupList.Nodes[i].ChildNodes.Add(tn);
                    }
                }
            }
            // With expand true, the first group is also loaded into the detail area. With false,
            // only the selection moves to the last group, and the detail area is left as it is.
            if (expand)
            {
                tvGroupList.Nodes[0].Expand();
                tvGroupList.Nodes[0].Select();
                afterSelect(tvGroupList.Nodes[0]);
            }
            else
            {
                tvGroupList.Nodes[tvGroupList.Nodes.Count - 1].Select();

            }
            // nodeValue must follow the selection, because the save, delete and load paths read
            // the node id from it rather than from the tree.
            nodeValue.Value = tvGroupList.SelectedNode.Value;

        }
        else
        {
            // With no groups, nothing can be saved or deleted, and the client hides the detail
            // area through changeDisplay(0).
            btnDelete_Up.Enabled = btnDelete.Enabled = false;
            btnSave_Up.Enabled = btnSave.Enabled = false;
            ExecuteClientFunction("changeDisplay(0)");
        }
    }
    protected override void OnInit(EventArgs e)
    {
        // Runs on every request, postbacks included. The dynamically added columns must exist
        // before the grid restores its rows, or the posted checkboxes read by ChangeClass would be
        // missing.
        base.OnInit(e);
        String selectAll = GetMutillanguage("SystemSetting_SelectAll");
        this.gvPermission.Columns[0].HeaderText = @"<input type=checkbox id ='CheckboxAll' onclick='SelectAll(this);' >" + selectAll;
        // Appended after the columns declared in markup, as a hidden column bound to UC_PROG.
        BoundField field = new BoundField();
        field.DataField = "UC_PROG";
        field.Visible = false;
        gvPermission.Columns.Add(field);
        //pr:获取权限描述
        XmlDocument xDoc = new XmlDocument();
        // With no resolver, the XML loader fetches no external DTDs or entities.
        xDoc.XmlResolver = null;
        xDoc.Load(Server.MapPath("~/App_Data/permissionTerm.xml"));
        XmlNodeList logicNodes = xDoc.GetElementsByTagName("Term");
        // Adds one checkbox column per Term element, in file order. InitSourceTab adds its data
        // columns in the same order, so character n of a permission string lines up with the nth
        // Term column.
        for (int i = 0; i < logicNodes.Count; i++)
        {
            XmlNode logicNode = logicNodes[i];

            //对于增加功能选项，权限功能排列的最后一个选项加上颜色，保证优化后控件的列对齐
            CustomCheckBoxField tempField = new CustomCheckBoxField();
            tempField.DataField = logicNode.Attributes["datafield"].Value;
            tempField.HeaderText = GetMutillanguage(logicNode.Attributes["name"].Value);
            tempField.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
            tempField.HeaderStyle.VerticalAlign = VerticalAlign.Bottom;
            tempField.HeaderStyle.Wrap = false;
            tempField.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            // Only the last permission column gets a header border colour.
            if (i == logicNodes.Count-1 )
            {
                tempField.HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
            }

           
            gvPermission.Columns.Add(tempField);
            
        }
        xDoc = null;
    }
    private DataTable InitSourceTab()
    {
        // The empty schema is built once per page and cached in ViewState. Callers take a Copy so
        // the cached table never collects rows.
        if (ViewState["MAP_UI"] == null)
        {
            DataTable dtSource = new DataTable();
            dtSource.Rows.Clear();
            dtSource.Columns.Clear();

            //增加必须字段
            dtSource.Columns.Add("uc_prog_nm", typeof(string));
            dtSource.Columns.Add("uc_prog", typeof(string));
            //pr:从配置文件获取权限描述
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(Server.MapPath("~/App_Data/permissionTerm.xml"));
            //增加权限字段
            XmlNodeList logicNodes = xDoc.GetElementsByTagName("Term");
            foreach (XmlNode logicNode in logicNodes)
            {
                dtSource.Columns.Add(logicNode.Attributes["datafield"].Value, typeof(string));
            }

            ViewState["MAP_UI"] = dtSource;
            return dtSource;
        }
        else
        {
            return ViewState["MAP_UI"] as DataTable;
        }
    }
    /// <summary>
    /// Loads the clicked node into the form. Depth 1 is a user and sets opType "2". Depth 0 is a
    /// group and sets opType "0". A node whose record no longer exists shows a message and rebuilds
    /// the tree.
    /// </summary>
    private void afterSelect(TreeNode node)
    {
        //修改群组，清空提示信息
        lblMsg.Text = "";
        // CreateMenu resets menuKey to the first class, so every newly selected node opens on the
        // first tab.
        CreateMenu();
        nodeValue.Value = node.Value;
        this.btnCancel_Up.Visible = btnCancel.Visible = false;
        // The user's name and department are shown read-only. Only permissions can be changed for
        // a user.
        if (node.Depth == 1)
        {
            Lorrolio.CRMS.BLL.SystemSetting.EmployeeBL employeeBl = new Lorrolio.CRMS.BLL.SystemSetting.EmployeeBL();
            Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE userModel = employeeBl.GetModelByUser(node.Value);
            if (userModel != null)
            {
                opType.Value = "2";
                btnDelete_Up.Enabled = this.btnDelete.Enabled = false;
                trHidden.Visible = true;
                txtLogName.Text = userModel.USER_ID;
                txtName.ReadOnly = true;
                txtName.Text = userModel.EMP_NAME;
                ddlDept.SetDepartmentInfo(userModel.EMP_DEPT_NO);
                ddlDept.IsEnabled = false;
                ChangeUser();
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                BindTreeView(true);
            }
            
        }
        else
        {
            // A group's name can be edited only with the Save right. Delete is enabled without a
            // rights check here.
            if (userGroupBl.ExistGroup(Convert.ToInt32(nodeValue.Value)))
            {
                btnDelete_Up.Enabled = this.btnDelete.Enabled = true;
                trHidden.Visible = false;
                txtName.Text = userGroupBl.GetGroupName(Convert.ToInt32(nodeValue.Value));
                txtName.ReadOnly = !Authorization.Validate(UserInfo.USER_ID, (Lorrolio.CRMS.Entities.ConstantEnum.UserControl)90010, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Save);
                //要实现选中明细并且群组改为只读时，更改群组名称会当成新增操作
                opType.Value = "0";
                ChangeGroup();
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                BindTreeView(true);
            }
        }

    }
    /// <summary>
    /// 保存或临时保存权限（主要根据界面权限）
    /// </summary>
    private void ChangeClass()
    {
        // Turns each grid row into a code string, one character per permission column from index 2
        // on. Enabled and checked gives "1", enabled and unchecked gives "0", and a disabled box
        // gives "2". For example, a checked, an unchecked and a disabled box give "102".
        int rowIndex = 0;
        for (; rowIndex <= gvPermission.Rows.Count - 1; rowIndex++)
        {
            string perms = string.Empty;
            for (int colIndex = 2; colIndex <= gvPermission.Columns.Count - 1; colIndex++)
            {
                // Expects the first control in each cell from column 2 on to be a CheckBox, as the
                // CustomCheckBoxField columns render them.
                CheckBox cb = gvPermission.Rows[rowIndex].Cells[colIndex].Controls[0] as CheckBox;
                if (cb.Enabled)
                {
                    if (cb.Checked)
                    {
                        perms += "1";
                    }
                    else
                    {
                        perms += "0";
                    }
                }
                else
                {
                    perms += "2";
                }
            }
            // Grid rows and dtClassPermission rows are matched by index. This holds because
            // ChangeSource binds them in the same UCD_PROG_SEQ order.
            dtClassPermission.Rows[rowIndex][3] = perms;
        }
        // The key (class, program) lets Merge match rows. With preserveChanges true, the edited
        // codes in dtClassPermission are kept and rows of other classes are taken from
        // dtPermission.
        dtClassPermission.PrimaryKey = new DataColumn[] { dtClassPermission.Columns["UC_PROG_CLASS"],dtClassPermission.Columns["UC_PROG"] }; 
        dtClassPermission.Merge(dtPermission, true);
        //pr:对merge结果排序
        DataView dv = dtClassPermission.DefaultView;
        dv.Sort = "UCD_PROG_SEQ";
        // Assigning through the setter filters the merged rows again and stores the sorted table.
        // The class table is then emptied so ChangeSource reloads it from the new dtPermission.
        dtPermission = dv.ToTable();
        dtClassPermission.Rows.Clear();
 
        int classId = 1;
        // menuKey holds the class chosen by the client, so after saving the old tab this shows the
        // new one.
        classId = Convert.ToInt32(menuKey.Value);
        ChangeSource(classId);
    }
    private void ChangeSource(int classId)
    {

        // The class id is put into the filter text directly, which is why callers pass it as an
        // int.
        DataRow[] rows = dtPermission.Select("UC_PROG_CLASS=" + classId);

        dtClassPermission.Rows.Clear();
        foreach (DataRow row in rows)
        {
            // Copies the first five columns by position, so dtPermission and dtClassPermission
            // must keep the same column order.
            dtClassPermission.Rows.Add(new object[] { row[0], row[1], row[2], row[3], row[4] });
        }

        //pr:Copy dtSource结构
        DataTable dtSource = InitSourceTab().Copy();

        //pr:dtClassPermission为存储当前功能分类的权限，如果没有则从默认权限中挑出该分类
        DataTable dtP = new DataTable();
        // If dtPermission has no rows for this class, the class's default permissions are used.
        if (dtClassPermission.Rows.Count > 0)
        {
            dtP = dtClassPermission;
        }
        else
        {
            // The defaults are merged with dtPermission by key, and the result becomes
            // dtPermission, which now holds this class too. dtClassPermission is then reset to the
            // plain defaults for display.
            dtP = userGroupBl.GetDefaultAuthByClass(classId);
            dtClassPermission = dtP.Copy();
            dtClassPermission.PrimaryKey = new DataColumn[] { dtClassPermission.Columns["UC_PROG_CLASS"] ,dtClassPermission.Columns["UC_PROG"] }; 
            dtClassPermission.Merge(dtPermission,true);
            dtPermission = dtClassPermission.Copy();
            dtClassPermission = dtP.Copy();
        }

        //pr:转换dtP权限数据，添加并继承到dtSource
        DataView dv = dtP.DefaultView;
        // Each uc_cntl character goes to data column l+2, after the name and program columns. For
        // example, "102" fills the first three permission columns with "1", "0" and "2".
        dv.Sort = "UCD_PROG_SEQ";
        DataTable tempTab = dv.ToTable(); 
        foreach (DataRow dr in tempTab.Rows)
        {
            DataRow drNew = dtSource.NewRow();
            drNew["uc_prog_nm"] = dr["uc_prog_nm"];
            drNew["uc_prog"] = dr["uc_prog"];
            string s = dr["uc_cntl"].ToString();
            s = s.Trim();
            for (int l = 0; l <= s.Length - 1; l++)
            {
                drNew[l + 2] = s[l].ToString();
            }
            // Only programs that pass CheckProductVerFunction get a grid row. A dropped row also
            // has no partner in dtClassPermission, which shifts the row-index pairing in
            // ChangeClass.
            if (RegisterClientBll.CheckProductVerFunction((Lorrolio.CRMS.Entities.ConstantEnum.UserControl)Method.FixToInt(drNew["uc_prog"].ToString())))
            {
                dtSource.Rows.Add(drNew);
            }
        }

        //数据绑定到页面
        gvPermission.DataSource = dtSource;
        gvPermission.DataBind();

        //判断是否可以修改权限值
        TreeNode nowNode = tvGroupList.SelectedNode;
        // A new group is always editable. Otherwise the signed-in user cannot edit their own user
        // node, and everyone else needs the Save right.
        if (opType.Value == "1")
        {
            gvPermission.Enabled = true;
            btnSave_Up.Enabled = btnSave.Enabled = true;
        }
        else
        {
            //登陆用户及本身不可修改
            if (nodeValue.Value == UserInfo.USER_ID && nowNode.Depth!=0)
            {
                btnSave_Up.Enabled = btnSave.Enabled = gvPermission.Enabled = false;
            }
            else
            {
                btnSave_Up.Enabled = btnSave.Enabled = gvPermission.Enabled = Authorization.Validate(UserInfo.USER_ID, (Lorrolio.CRMS.Entities.ConstantEnum.UserControl)90010, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Save);

            }

        }
    }


    /// <summary>
    /// A group's full permission set and the rows of the current class are both loaded. Program
    /// names are localized in UC_PROG_NM before display.
    /// </summary>
    private void ChangeGroup()
    {
        //选择查看组
        int groupId = Convert.ToInt32(nodeValue.Value);
        int classId = Convert.ToInt32(menuKey.Value);
        //获取当前群组权限
        dtPermission = userGroupBl.GetGroupAuth(groupId);

        GetMutillanguageDataTable(dtPermission, "UC_PROG_NM");
        //获取当前群组已选中分类权限
        dtClassPermission = userGroupBl.GetGroupAuthByClass(classId, groupId);
        GetMutillanguageDataTable(dtClassPermission, "UC_PROG_NM");
        // ChangeSource sets gvPermission.Enabled again, so the value that counts is the one it
        // computes.
        gvPermission.Enabled = Authorization.Validate(UserInfo.USER_ID, (Lorrolio.CRMS.Entities.ConstantEnum.UserControl)90010, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Save);
       
        ChangeSource(classId);
    }

    //注销权限（无权限的功能）
    private void RemovePermissionFromDataSource()
    {
        if (dtPermission != null && dtPermission.Rows.Count > 0)
        {
            // Same removal as the overload below, applied to the table held in ViewState through
            // dtPermission.
            int count = dtPermission.Rows.Count;
            int i = 0;
            while (i < count)
            {
                if (!RegisterClientBll.CheckProductVerFunction((Lorrolio.CRMS.Entities.ConstantEnum.UserControl)Method.FixToInt(dtPermission.Rows[i]["uc_prog"].ToString())))
                {
                    dtPermission.Rows.Remove(dtPermission.Rows[i]);
                    count--;
                }
                else
                    i++;
            }
        }
    }
    //注销权限（无权限的功能）
    private void RemovePermissionFromDataSource(DataTable srcDT)
    {
        if (srcDT != null && srcDT.Rows.Count > 0)
        {
            int count = srcDT.Rows.Count;
            int i = 0;
            // i moves on only when a row is kept, because removing a row shifts the later rows
            // down. For example, with rows A, B, C where B fails, B is removed at i=1. C then
            // moves to index 1 and is checked next, with count now 2.
            while (i < count)
            {
                if (!RegisterClientBll.CheckProductVerFunction((Lorrolio.CRMS.Entities.ConstantEnum.UserControl)Method.FixToInt(srcDT.Rows[i]["uc_prog"].ToString())))
                {
                    srcDT.Rows.Remove(srcDT.Rows[i]);
                    count--;
                }
                else
                    i++;
            }
        }
    }

    /// <summary>
    /// Same loading steps as ChangeGroup, but keyed by the login id in nodeValue instead of a group
    /// id.
    /// </summary>
    private void ChangeUser()
    {
        //选择查看组
        int classId = Convert.ToInt32(menuKey.Value);
        //获取当前群组权限

        dtPermission = userGroupBl.GetUserAuth(nodeValue.Value);
        GetMutillanguageDataTable(dtPermission, "UC_PROG_NM");
        //获取当前群组已选中分类权限
        dtClassPermission = userGroupBl.GetUserAuthByClass(classId, nodeValue.Value);
        GetMutillanguageDataTable(dtClassPermission, "UC_PROG_NM");

        ChangeSource(classId);
    }
    /// <summary>
    /// A new group starts from the default permissions of every program. The current class is shown
    /// from its own defaults.
    /// </summary>
    private void newGroup()
    {
        int classId = Convert.ToInt32(menuKey.Value);
        //pr:获取全部功能默认权限
        dtPermission = userGroupBl.GetDefaultAuth();
        GetMutillanguageDataTable(dtPermission, "UC_PROG_NM");
        dtClassPermission = userGroupBl.GetDefaultAuthByClass(classId);
        GetMutillanguageDataTable(dtClassPermission, "UC_PROG_NM");

        ChangeSource(classId);
    }
}
