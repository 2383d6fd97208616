/*
 * Drives the page for viewing, creating and editing an approval flow and its ordered approval
 * nodes, picking the mode from the "op" query value ("0" browse, "1" new, "2" edit, as the regions
 * label them) and the flow from "key". On first load it clears session state, fills the type and
 * audit-way lists, loads the flow and applies the mode's control rules. The flow being edited
 * lives in Session["CurrentFlow"], and node add, update and delete change its FLOW_PHASES list in
 * memory. Session["MultiSelect"] hands auditors over to the node form and Session["AUDITList"]
 * holds the auditors of the node being edited. Nothing reaches the database until Save, which adds
 * or updates the whole flow.
 */
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.SystemSetting;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// 流程详情
/// </summary>
public partial class FlowAudit_FlowInfo : PageBase
{
    /// <summary>
    /// One business object serves every load, lookup and save on this page.
    /// </summary>
    private FlowBLL flowBll = new FlowBLL();

    private string op;

    private string key;

    /// <summary>
    /// URL操作
    /// </summary>
    public string OP
    {
        get
        {
            // Read once per request and cached; an absent "op" stays null, so it is looked up
            // again on each access and no mode case in SetControlDisplay matches.
            if (string.IsNullOrEmpty(op))
                op = Request.QueryString["op"];
            return op;
        }
    }

    public string Key
    {
        get
        {
            if (string.IsNullOrEmpty(key))
                key = Request.QueryString["key"];
            return key;
        }
    }

    /// <summary>
    /// 节点是否被使用(用于浏览、编辑模式下区分，是否被业务使用)
    /// </summary>
    private bool IsUsed
    {
        get
        {
            // Kept in ViewState so it survives postbacks; it is false until Page_Load sets it.
            return ViewState["IsUsed"] == null ? false : bool.Parse(ViewState["IsUsed"].ToString());
        }
        set
        {
            ViewState["IsUsed"] = value;
        }
    }

    /// <summary>
    /// 数据是否已经被保存
    /// </summary>
    private string HasSave
    {
        get
        {
            // Uses "0" for not yet saved and "1" for saved; btnSave_Click sets "1" and
            // SetControlDisplay branches on it.
            return ViewState["HasSave"] == null ? "0" : ViewState["HasSave"].ToString();
        }
        set
        {
            ViewState["HasSave"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry asks the browser not to reuse a cached copy, so reopening the dialog
        // shows current data.
        Response.Expires = -1;
        AuthorizationReview(ConstantEnum.UserControl.FORM_AUDIT_MANAGE);
        if (!Page.IsPostBack)
        {
            // Clears flow and auditor state left in the session by an earlier visit, so BindData
            // starts from the database or from empty.
            ClearSession();
            UIHelper.BindCodesToDdl(ddlType, "FlowAudit_TYP_CD", false);
            UIHelper.BindCodesToRbl(radAuditType, "FlowAudit_AuditWay_CD");
            // Walks backwards so removing an item does not shift the items still to be checked;
            // index 0 is never tested, so the first item always stays.
            for (int i = ddlType.Items.Count - 1; i > 0; i--)
            {
                if (!RegisterClientBll.CheckProductVerRemoveAuditFlow(ddlType.Items[i].Value))
                {
                    ddlType.Items.Remove(ddlType.Items[i]);
                }
            }
            // A key that does not convert still goes through FixToInt; in browse mode a flow in
            // use hides the edit bar.
            IsUsed = flowBll.IsInUse(Lorrolio.CRMS.Common.Method.FixToInt(Key));
            radAuditType.SelectedIndex = 0;
            // BindData must run before SetControlDisplay so the flow's values are on the controls
            // before they are made read-only.
            BindData();
            SetControlDisplay();
        }
    }

    /// <summary>
    /// 设置控件显示属规则
    /// </summary>
    private void SetControlDisplay()
    {
        switch (OP)
        {
            // Browse: every field is read-only and node editing is hidden, while the node list
            // stays enabled so a node can be selected and its details shown.
            case "0":
                {
                    #region 浏览状态
                    // Editing is offered only when the flow is not in use and the user holds EDIT
                    // permission.
                    topEditDiv.Visible = !IsUsed && Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.FORM_AUDIT_MANAGE, ConstantEnum.Operate.EDIT);
                    txtName.ReadOnly = true;
                    txtNodeName.ReadOnly = true;
                    txtRemark.ReadOnly = true;
                    ddlType.Enabled = false;
                    listboxNode.Enabled = true;
                    radAuditType.Enabled = false;
                    chkIsValid.Enabled = false;
                    btnEdit.NavigateUrl = "~/FlowAudit/FlowInfo.aspx?op=2&key=" + Key;
                    btnNodeDelete.Visible = false;
                    btnNodeAdd.Visible = false;
                    btnNodeUpdate.Visible = false;
                    btnSave.Visible = false;
                    btnSearchEmp.Enabled = false;
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    break;

                    #endregion
                }
            case "1":
                {
                    #region 新建状态
                    // Before saving, the node form is live and the employee picker opens as a
                    // modal dialog; after saving, the editing buttons are turned off.
                    if (HasSave == "0")
                    {
                        //非保存状态
                        topEditDiv.Visible = false;
                        btnNodeUpdate.Visible = false;
                        btnNodeDelete.Visible = false;
                        CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
                        ShowModalDialog2(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=" + OP + "&MsRalationClass=FLOWAUDIT&MsRalationKey=" + Key + "&sessionName=AUDITList", 600, 450, true);

                    }
                    else
                    {
                        //保存状态
                        btnEdit.NavigateUrl = "~/FlowAudit/FlowInfo.aspx?op=2&key=" + Key;
                        topEditDiv.Visible = true;
                        btnNodeAdd.Enabled = false;
                        btnNodeUpdate.Enabled = false;
                        btnNodeDelete.Enabled = false;
                        btnSave.Enabled = false;
                        CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    }
                    // This runs after both branches, so these four buttons end up enabled exactly
                    // when the user holds ADD permission, whatever the branch set.
                    btnSave.Enabled = btnNodeAdd.Enabled = btnNodeDelete.Enabled = btnNodeUpdate.Enabled = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.FORM_AUDIT_MANAGE, ConstantEnum.Operate.ADD);
                    #endregion
                    break;
                }
            case "2":
                {
                    #region 编辑状态
                    // Edit mode uses EDIT permission; the saved branch forces it to false, so
                    // after a save all four buttons are disabled.
                    bool canEdit = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.FORM_AUDIT_MANAGE, ConstantEnum.Operate.EDIT);
                    if (HasSave == "0")
                    {
                        topEditDiv.Visible = false;
                        btnNodeUpdate.Visible = false;
                        btnNodeDelete.Visible = false;
                        CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
                        ShowModalDialog2(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=" + OP + "&MsRalationClass=FLOWAUDIT&MsRalationKey=" + Key + "&sessionName=AUDITList", 600, 450, true);
                    }
                    else
                    {
                        btnEdit.NavigateUrl = "~/FlowAudit/FlowInfo.aspx?op=2&key=" + Key;
                        topEditDiv.Visible = true;
                        canEdit = false;
                        btnNodeAdd.Enabled = false;
                        btnNodeUpdate.Enabled = false;
                        btnNodeDelete.Enabled = false;
                        btnCancel.Enabled = false;
                        btnSave.Enabled = false;
                        btnSearchEmp.Enabled = false;
                        CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    }
                    btnSave.Enabled = btnNodeAdd.Enabled = btnNodeDelete.Enabled = btnNodeUpdate.Enabled = canEdit;
                    break;

                    #endregion
                }
            default:
                break;
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void BindData()
    {
        int key = Lorrolio.CRMS.Common.Method.FixToInt(this.Key);
        // A key with no matching flow returns here, leaving the fields empty and no CurrentFlow in
        // the session.
        FLOW flow = flowBll.GetModel(key);
        if (flow == null) return;
        txtName.Text = flow.FLOW_NAME;
        ddlType.SelectedValue = flow.FLOW_TYP_CD + "";
        chkIsValid.Checked = flow.FLOW_IS_VALID;
        txtRemark.Text = flow.FLOW_REMARK;
        // The loaded entity becomes the working copy that all node handlers change and Save writes
        // back.
        this.Session["CurrentFlow"] = flow;
        BindFlowNode();
    }

    /// <summary>
    /// 审批节点
    /// </summary>
    private void BindFlowNode()
    {
        if (this.Session["CurrentFlow"] != null)
        {
            FLOW flow = this.Session["CurrentFlow"] as FLOW;
            if (flow.FLOW_PHASES != null)
            {
                // Rebinding drops the selection, so update and delete are hidden until a node is
                // picked again.
                this.listboxNode.DataSource = flow.FLOW_PHASES;
                this.listboxNode.DataBind();
                this.btnNodeUpdate.Visible = false;
                this.btnNodeDelete.Visible = false;
            }
        }
    }

    /// <summary>
    /// 根据分配信息回传回来的信息
    /// </summary>
    private void BindAuditor()
    {
        // Joins the names of the selected auditors with ";", then moves the list into AUDITList
        // for the node handlers to read.
        if (this.Session["MultiSelect"] != null)
        {
            string auditorName = string.Empty;
            List<MultiSelect> auditors = new List<MultiSelect>();
            auditors = this.Session["MultiSelect"] as List<MultiSelect>;
            if (auditors.Count > 0)
            {
                foreach (MultiSelect item in auditors)
                {
                    // Each name gets a leading ";", and the first one is cut off afterwards: for
                    // example "Li" and "Wang" give ";Li;Wang", then "Li;Wang".
                    auditorName = auditorName + ";" + item.MS_SELECT_NM;
                }
                this.Session.Remove("MultiSelect");
                auditorName = auditorName.Remove(0, 1);
            }
            // With an empty list the text box is cleared and AUDITList gets the empty list, while
            // MultiSelect stays in the session.
            this.txtAuditor.Text = auditorName;
            this.Session["AUDITList"] = auditors;
        }
    }

    /// <summary>
    /// 清空节点信息
    /// </summary>
    private void ClearNodeInfo()
    {
        txtNodeName.Text = "";
        txtAuditor.Text = "";
        lblExistName.Text = "";
        // Dropping AUDITList keeps the next node from taking over the previous node's auditors.
        this.Session.Remove("AUDITList");
    }

    /// <summary>
    /// Node names are compared exactly, case included; callers trim them before the call.
    /// </summary>
    private bool IsExistNodeName(string name, List<FLOW_PHASE> list)
    {
        foreach (FLOW_PHASE phase in list)
        {
            if (phase.FP_NM == name)
                return true;
        }
        return false;
    }

    private FLOW_PHASE FindFlowPhaseById(List<FLOW_PHASE> list, string fid)
    {
        foreach (FLOW_PHASE phase in list)
        {
            if (phase.FP_KEY == fid)
                return phase;
        }
        return null;
    }

    private FLOW_PHASE FindFlowPhaseByName(List<FLOW_PHASE> list, string name)
    {
        foreach (FLOW_PHASE phase in list)
        {
            if (phase.FP_NM == name)
                return phase;
        }
        return null;
    }

    /// <summary>
    /// Sets the enabled state of the node and save buttons and the employee picker together.
    /// </summary>
    private void SetButtonEnable(bool status)
    {
        btnNodeAdd.Enabled = status;
        btnNodeDelete.Enabled = status;
        btnNodeUpdate.Enabled = status;
        btnSave.Enabled = status;
        btnSearchEmp.Enabled = status;
    }

    /// <summary>
    /// Also drops the working flow, so the next node added starts a new FLOW.
    /// </summary>
    private void ClearContent()
    {
        this.Session.Remove("CurrentFlow");
        this.txtName.Text = "";
        this.ddlType.SelectedValue = "";
        this.txtNodeName.Text = "";
        this.txtAuditor.Text = "";
    }

    private void ClearSession()
    {
        this.Session.Remove("CurrentFlow");
        this.Session.Remove("AUDITList");
        this.Session.Remove("MultiSelect");
    }

    #region 事件处理

    /// <summary>
    /// 获取审批人信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearchEmp_Click(object sender, EventArgs e)
    {
        BindAuditor();
    }

    /// <summary>
    /// 增加审批节点
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNodeAdd_Click(object sender, EventArgs e)
    {
        // With no working flow in the session, the node goes into a new FLOW object.
        string nodeName = txtNodeName.Text.Trim();
        FLOW flow = this.Session["CurrentFlow"] as FLOW;
        if (flow == null)
        {
            flow = new FLOW();
        }
        if (IsExistNodeName(nodeName, flow.FLOW_PHASES))
        {
            lblExistName.Text = GetMutillanguage("Flow_NodeName_IsExist");
            return;
        }
        else
        {
            lblExistName.Text = "";
        }
        FLOW_PHASE phase = new FLOW_PHASE();
        phase.FLOW_AUDITOR = (this.Session["AUDITList"] as List<MultiSelect>);
        // Audit way "0", or no selection, means the node does not need all auditors; any other
        // value means it does.
        phase.FP_NEED_ALL_FG = radAuditType.SelectedItem == null ? false : (radAuditType.SelectedValue == "0" ? false : true);
        phase.FP_NM = nodeName;
        // The key starts at the node count and rises until no node uses it: with nodes keyed "0"
        // and "2" the count is 2, "2" is taken, so the new key is "3".
        int nextKey = flow.FLOW_PHASES.Count;
        while (FindFlowPhaseById(flow.FLOW_PHASES, nextKey.ToString()) != null)
            nextKey++;
        phase.FP_KEY = nextKey.ToString();
        // The change exists only in the session until Save persists the whole flow.
        flow.FLOW_PHASES.Add(phase);
        this.Session["CurrentFlow"] = flow;
        BindFlowNode();
        ClearNodeInfo();
    }

    protected void btnNodeUpdate_Click(object sender, EventArgs e)
    {
        string nodeName = txtNodeName.Text.Trim();
        string nodeId = listboxNode.SelectedValue;
        FLOW flow = this.Session["CurrentFlow"] as FLOW;
        // The name clashes only when a different node has it, so a node can be saved again under
        // its own name.
        FLOW_PHASE phase = FindFlowPhaseByName(flow.FLOW_PHASES, nodeName);

        if (phase != null && phase.FP_KEY != nodeId)
        {
            lblExistName.Text = GetMutillanguage("Flow_NodeName_IsExist");
            return;
        }
        flow = this.Session["CurrentFlow"] as FLOW;
        // The node is found by the key of the selected list item, then changed in place inside the
        // session's flow.
        FLOW_PHASE flowPhase = FindFlowPhaseById(flow.FLOW_PHASES, nodeId);
        flowPhase.FP_NEED_ALL_FG = radAuditType.SelectedItem == null ? false : (radAuditType.SelectedValue == "0" ? false : true);
        flowPhase.FP_NM = nodeName;
        flowPhase.FLOW_AUDITOR = (this.Session["AUDITList"] as List<MultiSelect>);
        this.Session["CurrentFlow"] = flow;
        BindFlowNode();
        ClearNodeInfo();
        // Returns the form to add mode and clears the snapshot taken when the node was selected.
        btnNodeAdd.Visible = true;
        btnNodeUpdate.Visible = false;
        btnNodeDelete.Visible = false;
        btnCancel.Visible = false;
        hfStatus.Value = "";
    }

    protected void btnNodeDelete_OnClick(object sender, EventArgs e)
    {
        // The node to delete is found by its displayed name, and only the first match is removed.
        string nodeName = listboxNode.SelectedItem.Text.Trim();
        FLOW flow = this.Session["CurrentFlow"] as FLOW;
        foreach (FLOW_PHASE phase in flow.FLOW_PHASES)
        {
            if (phase.FP_NM == nodeName)
            {
                flow.FLOW_PHASES.Remove(phase);
                // Stopping right after Remove avoids going on with the enumeration of a list that
                // has just changed, which List does not allow.
                break;
            }
        }
        this.Session["CurrentFlow"] = flow;
        BindFlowNode();
        ClearNodeInfo();
        btnNodeUpdate.Visible = false;
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        ClearSession();
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        FLOW flow = this.Session["CurrentFlow"] as FLOW;
        // A flow needs at least one node before it can be saved; otherwise the no-node message is
        // shown.
        if (flow != null && flow.FLOW_PHASES != null && flow.FLOW_PHASES.Count > 0)
        {
            if (OP == "1")
            {
                flow.FLOW_NAME = txtName.Text.Trim();
                flow.FLOW_TYP_CD = Lorrolio.CRMS.Common.Method.FixToInt(ddlType.SelectedValue);
                flow.FLOW_CREATE_BY = this.UserInfo.EMP_EMP_NO;
                flow.FLOW_REMARK = txtRemark.Text.Trim();
                flow.FLOW_IS_VALID = chkIsValid.Checked;

                // A new flow is refused when the same name already exists for the chosen type.
                if (flowBll.Exists(flow.FLOW_NAME, flow.FLOW_TYP_CD))
                {
                    lblMsg.Text = GetMutillanguage("Flow_FlowName_IsExist");
                    return;
                }
                flowBll.Add(flow);
                HasSave = "1";
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.FLOWAUDIT, flow.FLOW_KEY.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.ADD);
                // After a successful add the dialog window is closed on the client.
                ExecuteClientFunction("CloseWindow()");
            }
            else
            {
                string name = flow.FLOW_NAME;
                flow.FLOW_NAME = txtName.Text.Trim();
                flow.FLOW_TYP_CD = Lorrolio.CRMS.Common.Method.FixToInt(ddlType.SelectedValue);
                flow.FLOW_UPDATE_BY = this.UserInfo.EMP_EMP_NO;
                flow.FLOW_REMARK = txtRemark.Text.Trim();
                flow.FLOW_IS_VALID = chkIsValid.Checked;
                flow.FLOW_UPDATE_BY = this.UserInfo.EMP_EMP_NO;

                // The duplicate check runs only when the name changed: renaming "A" to "B" checks
                // "B", while keeping "A" skips the check.
                if (!name.Equals(txtName.Text.Trim()) && flowBll.Exists(flow.FLOW_NAME, flow.FLOW_TYP_CD))
                {
                    lblMsg.Text = GetMutillanguage("Flow_FlowName_IsExist");
                    return;
                }
                flowBll.Update(flow);
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.FLOWAUDIT, flow.FLOW_KEY.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.MODIFY);
                HasSave = "1";
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                // Disables every control, then reapplies the mode rules with HasSave "1", so the
                // page is left in its read-only saved state.
                UIHelper.ChangeControlsEnable(this, false);
                SetControlDisplay();
                // Reports success to the window that opened this dialog.
                ExecuteClientFunction("window.returnValue = true;");
            }
        }
        else
        {
            lblMsg.Text = GetMutillanguage("AuditFlow_Add_WithoutNode_Alert");
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        ClearNodeInfo();
    }

    private FLOW_PHASE GetPhaseFromList(List<FLOW_PHASE> phases, string key)
    {
        if (phases != null)
        {
            foreach (FLOW_PHASE item in phases)
            {
                if (item.FP_KEY == key)
                    return item;
            }
        }

        return null;
    }

    protected void listboxNode_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The item's value serves as the node key and its text as the node name.
        string id = listboxNode.SelectedItem.Value;
        string nodeName = listboxNode.SelectedItem.Text.Trim();
        FLOW flow = this.Session["CurrentFlow"] as FLOW;
        FLOW_PHASE phase = new FLOW_PHASE();
        // In new and edit mode the node comes from the in-memory flow by name; in browse mode it
        // is loaded from the database by key.
        if (OP == "1")
        {
            phase = FindFlowPhaseByName(flow.FLOW_PHASES, nodeName);
            btnNodeAdd.Visible = true;
            btnNodeUpdate.Visible = true;
            btnNodeDelete.Visible = true;
        }
        else if (OP == "2")
        {
            phase = FindFlowPhaseByName(flow.FLOW_PHASES, nodeName);
            btnNodeAdd.Visible = true;
            btnNodeUpdate.Visible = true;
            btnNodeDelete.Visible = true;
            btnCancel.Visible = true;
        }
        else if (OP == "0")
        {
            phase = flowBll.GetPhaseModel(id);
        }
        // Auditors go through MultiSelect so that BindAuditor fills the text box and puts them
        // into AUDITList, which Update then keeps.
        this.Session["MultiSelect"] = phase.FLOW_AUDITOR;
        // This is the inverse of the mapping used on add and update: needs-all gives "1",
        // otherwise "0".
        this.radAuditType.SelectedValue = (phase.FP_NEED_ALL_FG ? 1 : 0).ToString();
        this.txtNodeName.Text = phase.FP_NM;
        this.txtNodeKey.Value = phase.FP_KEY;
        BindAuditor();
        // Records the node's current name, auditors and audit way in the hidden field, and
        // btnNodeUpdate_Click clears it again.
        hfStatus.Value = txtNodeName.Text + txtAuditor.Text + radAuditType.SelectedValue;
    }

    #endregion 事件处理
}
