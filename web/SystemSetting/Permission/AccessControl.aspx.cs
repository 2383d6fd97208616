/*
 * Lets an administrator view and edit module access permissions for either a role or a single
 * user, and change a role's group or a user's role. The first request builds the grid columns from
 * an XML term file and fills the role, group and module-tree controls. Find selects the first
 * module node and loads that module's permission table, which is kept in ViewState. OK writes the
 * grid's checkbox states back into that table and saves it, and Cancel rebinds the grid from it.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
/// <summary>
/// ClassName:AccessControl
/// Description:访问权限管理
/// Create Date:2008.01.22
/// Update Date:2008.02.28
/// Version:1.0
/// </summary>
public partial class SystemSetting_Permission_AccessControl : PageBase
{
    /// <summary>
    /// 私有变量，标识输入的用户是否通过验证并已加载权限数据
    /// </summary>
    private bool userValidated = false;
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender">System.Object</param>
    /// <param name="e">System.EventArgs</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Columns and list data are built only on the first request, while ChangeEnable runs on
        // every request so the enabled state and highlighting follow the chosen radio button.
        if (!Page.IsPostBack)
        {
            //初始化GridView的列
            InitGridViewColumns();
            //初始化默认的数据
            InitDefaultData();
        }
        //改变radio的时改变页面的状态
        ChangeEnable();
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitDefaultData()
    {
        InitData initData = InitData.GetInstance();
        //初始化角色
        drpRole.DataTextField = "ur_desc";
        drpRole.DataValueField = "ur_id";
        drpRole.DataSource = initData.InitRole();
        drpRole.DataBind();
        drpChooseRole.DataTextField = "ur_desc";
        drpChooseRole.DataValueField = "ur_id";
        drpChooseRole.DataSource = initData.InitRole();
        drpChooseRole.DataBind();
        //初始化用户组
        drpGroup.DataTextField = "descr";
        drpGroup.DataValueField = "val";
        drpGroup.DataSource = initData.InitRoleGroup();
        drpGroup.DataBind();
        // The blank item with value "-1" is inserted after DataBind, because binding would
        // otherwise replace it.
        drpGroup.Items.Insert(0, new ListItem("", "-1"));
        //加载模块树形目录
        DataTable dtStore = new DataTable();
        dtStore = initData.InitTreeView();
        foreach (DataRow dr in dtStore.Rows)
        {
            // Column 0 of each row is a text key shown through GetMutillanguage, and column 1
            // becomes the node value that tvModel_SelectedNodeChanged later passes as the module
            // to load.
            tvModel.Nodes.Add(new TreeNode(GetMutillanguage(dr[0].ToString()), dr[1].ToString()));
        }
        //默认不显示访问权限列表
        permission.Visible = false;


        radRole.Checked = true;
        txtUser.Enabled = false;
        trRole.BgColor = "#90caf3";
    }
    /// <summary>
    /// 改变页面两个区域的选择状态
    /// </summary>
    private void ChangeEnable()
    {
        // The two checks are independent, so when neither radio is checked no control changes
        // state.
        if (radRole.Checked)
        {
            drpRole.Enabled = true;
            txtUser.Enabled = false;
            trRole.BgColor = "#90caf3";
            trUser.BgColor = "#ffffff";
        }
        if (radUser.Checked)
        {
            drpRole.Enabled = false;
            txtUser.Enabled = true;
            trRole.BgColor = "#ffffff";
            trUser.BgColor = "#90caf3";
        }
    }
    /// <summary>
    /// 初始化的GridView的列
    /// </summary>
    private void InitGridViewColumns()
    {
        BoundField prog = new BoundField();
        prog.DataField = "uc_prog";
        prog.HeaderText = GetMutillanguage("CustomerService_No");
        gvPermission.Columns.Add(prog);
        XmlDocument doc = new XmlDocument();
        doc.Load(Server.MapPath("~/SystemSetting/Files/PermissionTerm.xml"));
        XmlNodeList list = doc.GetElementsByTagName("Term");
        CustomCheckBoxField column;
        foreach (XmlNode term in list)
        {
            column = new CustomCheckBoxField();
            // Each Term element needs both a datafield and a name attribute, or reading .Value on
            // the missing attribute throws.
            column.DataField = term.Attributes["datafield"].Value;
            column.HeaderText = GetMutillanguage(term.Attributes["name"].Value);
            gvPermission.Columns.Add(column);
        }
        doc = null;
    }
    /// <summary>
    /// 绑定GridView
    /// </summary>
    private void BindGridView()
    {
        // Builds a one-row table with a single "create" column holding "1" and binds the grid to
        // it.
        DataTable dtPermission = new DataTable();
        dtPermission.Columns.Add("create", typeof(string));
        DataRow dr = dtPermission.NewRow();
        dr[0] = "1";
        dtPermission.Rows.Add(dr);
        gvPermission.DataSource = dtPermission;
        gvPermission.DataBind();
    }
    /// <summary>
    /// 选择一个树形控件中的节点来改变内容
    /// </summary>
    /// <param name="sender">System.Object</param>
    /// <param name="e">System.EventArgs</param>
    protected void tvModel_SelectedNodeChanged(object sender, EventArgs e)
    {
        DataTable dtPermission = null;
        // The configured length is passed on as a raw string and is null when the key is absent.
        string PerminssionLength = System.Configuration.ConfigurationManager.AppSettings["PerminssionLength"];
        if (radRole.Checked)
        {
            dtPermission = BuildAccessString.GetAccessString(tvModel.SelectedValue, drpRole.SelectedValue, UC_Type.Role,PerminssionLength);
        }
        if (radUser.Checked)
        {
            InitData initData = InitData.GetInstance();
            // The user ID is trimmed and checked before any permissions are loaded, and the same
            // trimmed text is used for the lookup.
            if (initData.ValidateUserID(txtUser.Text.Trim()))
            {
                dtPermission = BuildAccessString.GetAccessString(tvModel.SelectedValue, txtUser.Text.Trim(), UC_Type.User, PerminssionLength);
                // userValidated lives only for this request; it is set here and read by btnFind_Click in
                // the same postback, so the role row is shown only when the user ID passed
                // validation.
                userValidated = true;
            }
            else
            {
                permission.Visible = false;
                DisplayClientMessageByKey("SYSTEM_PERMISSION_ERROR");
            }
        }
        // If validation failed, dtPermission is still null here, so the grid keeps its previous
        // rows, but the ViewState entry below is replaced with null.
        if (dtPermission != null)
        {
            gvPermission.DataSource = dtPermission;
            gvPermission.DataBind();
        }
        //将表存储在ViewState中
        ViewState["Permission"] = dtPermission;
    }
    /// <summary>
    /// 显示该角色或者用户可以访问的信息
    /// </summary>
    /// <param name="sender">System.Object</param>
    /// <param name="e">System.EventArgs</param>
    protected void btnFind_Click(object sender, EventArgs e)
    {
        permission.Visible = true;
        // Loading always starts from the first module node, so the tree needs at least one node.
        tvModel.Nodes[0].Select();
        tvModel_SelectedNodeChanged(tvModel, e);
        if (radRole.Checked)
        {
            property.Rows[0].Visible = true;
            property.Rows[1].Visible = false;
            labRole.Text = drpRole.SelectedItem.Text;
            InitData initData = InitData.GetInstance();
            string group = initData.GetGroupID(labRole.Text);
            // Clearing the selection first matters because a DropDownList throws when more than
            // one item is marked selected.
            drpGroup.SelectedIndex = -1;
            // The group ID returned for the role description must be one of drpGroup's values,
            // since FindByValue returns null otherwise.
            drpGroup.Items.FindByValue(group).Selected = true;
        }
        // userValidated was set during the call above, so the user row appears only when the ID
        // passed validation.
        if (radUser.Checked && userValidated)
        {
            property.Rows[0].Visible = false;
            property.Rows[1].Visible = true;
            labUser.Text = txtUser.Text.Trim();
            InitData initData = InitData.GetInstance();
            string role = initData.GetRoleID(labUser.Text);
            drpChooseRole.SelectedIndex = -1;
            drpChooseRole.Items.FindByValue(role).Selected = true;
            // The role ID is also kept in a hidden field so that it posts back with the form.
            hidRoleID.Value = role;
        }
    }
    /// <summary>
    /// 批准
    /// </summary>
    /// <param name="sender">System.Object</param>
    /// <param name="e">System.EventArgs</param>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        // This table comes from the last node selection or the last save, and the grid rows are
        // expected to match its rows index for index.
        DataTable dtStore = ViewState["Permission"] as DataTable;
        for (int i = 0; i <= gvPermission.Rows.Count - 1; i++)
        {
            // The same index j addresses both the grid cell and the table column, so grid columns
            // must line up with table columns. Columns 0 and 1 are left untouched. For example, a
            // ticked box in row 0, cell 3 sets dtStore.Rows[0][3] to 1.
            for (int j = 2; j <= dtStore.Columns.Count - 1; j++)
            {
                CheckBox checkBox = gvPermission.Rows[i].Cells[j].Controls[0] as CheckBox;
                if (checkBox.Checked == true)
                {
                    dtStore.Rows[i][j] = 1;
                }
                else
                {
                    dtStore.Rows[i][j] = 0;
                }
            }
        }
        if (radRole.Checked)
        {
            BuildAccessString.SetAccessString(dtStore, tvModel.SelectedValue, drpRole.SelectedValue, UC_Type.Role);
        }
        if (radUser.Checked)
        {
            BuildAccessString.SetAccessString(dtStore, tvModel.SelectedValue, txtUser.Text.Trim(), UC_Type.User);
        }
        // The saved values are stored back so that Cancel restores them rather than the values
        // first loaded.
        ViewState["Permission"] = dtStore;
        DisplayClientMessageByKey("SYSTEM_PERMISSION_SUCCESS");
    }
    /// <summary>
    /// 将选择角色赋值于当前用户
    /// </summary>
    /// <param name="sender">System.Object</param>
    /// <param name="e">System.EventArgs</param>
    protected void btnOKRole_Click(object sender, EventArgs e)
    {
        InitData initData = InitData.GetInstance();
        // labUser.Text was filled by btnFind_Click and is carried across postbacks by the label's
        // state.
        initData.TransferToUser(drpChooseRole.SelectedValue, labUser.Text);
        DisplayClientMessageByKey("SYSTEM_PERMISSION_ROLE");
    }
    /// <summary>
    /// 取消保存的权限信息
    /// </summary>
    /// <param name="sender">System.Object</param>
    /// <param name="e">System.EventArgs</param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Rebinding from the stored table discards any checkbox changes made since the last load
        // or save.
        DataTable dtStore = ViewState["Permission"] as DataTable;
        gvPermission.DataSource = dtStore;
        gvPermission.DataBind();
    }
    /// <summary>
    /// 用户组更改
    /// </summary>
    /// <param name="sender">System.Object</param>
    /// <param name="e">System.EventArgs</param>
    protected void btnOKGroup_Click(object sender, EventArgs e)
    {
        InitData initData = InitData.GetInstance();
        // labRole.Text holds the role description shown in drpRole, not its ID, and it is sent
        // with the chosen group value.
        initData.UpdateGroup(drpGroup.SelectedValue, labRole.Text.Trim());
        DisplayClientMessageByKey("SYSTEM_PERMISSION_GROUP");
    }
}
/// <summary>
/// 模板列，实现显示CheckBox
/// </summary>
public class CheckBoxTemplate : System.Web.UI.Control, ITemplate
{
    private string _dataField;
    public string DataField
    {
        get
        {
            // The getter always reads ViewState, so it throws if DataField was never assigned.
            _dataField = ViewState["datafield"].ToString();
            return _dataField;
        }
        set
        {
            _dataField = value;
            ViewState["datafield"] = _dataField;
        }
    }
    /// <summary>
    /// Each cell gets one fresh CheckBox whose value is set only when the row is data-bound.
    /// </summary>
    public void InstantiateIn(System.Web.UI.Control container)
    {
        CheckBox cb = new CheckBox();
        cb.DataBinding += new EventHandler(this.BindData);
        container.Controls.Add(cb);
    }
    public void BindData(object sender, System.EventArgs e)
    {
        CheckBox cb = (CheckBox)sender;
        GridViewRow row = (GridViewRow)cb.NamingContainer;
        // The row's DataItem must be a DataRowView, and the named column must hold a bool, or the
        // casts throw.
        cb.Checked = (bool)((DataRowView)(row.DataItem))[this.DataField];
    }
}
