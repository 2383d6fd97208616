/*
 * Shows one user's details and lets an administrator edit that user's permissions, one tree node
 * (module) at a time, through a grid of checkboxes. On the first request that carries a UserID
 * query string, the page fills the info labels, adds one tree node per module row and builds the
 * grid columns from the Term elements of the XML file. It then selects the first node and loads
 * that node's permissions. Selecting a node fetches a permission table, binds it to the grid and
 * keeps it in ViewState. btnOK_Click writes the checkbox states back into that stored table by row
 * and column position and saves it under the selected node.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;

public partial class SystemSetting_UserManage_UserPermission : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Sends an already-expired response so the browser fetches fresh data each time instead of
        // showing a cached copy.
        Response.Expires = -1;
        // Without a UserID in the query string, nothing is filled and the tree stays empty.
        if (!Page.IsPostBack && Request.QueryString["UserID"] != null)
        {
            #region 显示用户信息
            UserLogic user = UserLogic.GetInstance();
            DataTable dataUserInfo = user.GetUserInfoInPermisssion(Request.QueryString["UserID"]);

            // Reads only the first row, so an empty result throws here.
            labUserID.Text = dataUserInfo.Rows[0]["user_id"].ToString();
            labEmployeeName.Text = dataUserInfo.Rows[0]["emp_name"].ToString();
            labRole.Text = dataUserInfo.Rows[0]["ur_desc"].ToString();
            labState.Text = dataUserInfo.Rows[0]["state"].ToString();
            #endregion
            #region 添加树节点
            InitData id = InitData.GetInstance();
            // The variable is reused for the module list. Column 0, passed through
            // GetMutillanguage, becomes the node text, and column 1 becomes the node value used
            // later as the module key.
            dataUserInfo = id.InitTreeView();
            foreach (DataRow row in dataUserInfo.Rows)
            {
                tvModel.Nodes.Add(new TreeNode(GetMutillanguage(row[0].ToString()), row[1].ToString()));
            }
            #endregion
            #region 添加GridView列
            InitGridViewColumns();
            #endregion

            // Needs at least one tree node. Select() does not raise SelectedNodeChanged, so the
            // handler is called directly to load the first module's permissions.
            tvModel.Nodes[0].Select();
            tvModel_SelectedNodeChanged(tvModel, e);
        }
    }

    private void InitGridViewColumns()
    {
        #region 初始化权限
        //根据权限模板.xml添加checkbox类
        #region 说明
        /*
         ********************************
         *1.权限拓展方法：
         *         <Term></Term>
         *        （在节点中添加）
         *示例：
         *    <Term id="7" name="导出" datafield="Export" />
         *id属性：权限的ID
         *name属性：权限的显示名称
         *datafield属性：权限的标识字段
         *2.权限的关闭方法：
         *        把节点注释掉
         *示例：
         *    <!--<Term id="7" name="导出" datafield="Export" />-->
         *3.检查用户权限模块应当使用权限的datafield属性
         *示例：
         *    根据XML的文件的datafield="Export"属性检查是否有导出权限
         *********************************
         */
        #endregion
        BoundField hideField = new BoundField();
        // The first grid column is hidden and bound to uc_prog, so the checkbox columns follow it
        // in the order of the Term elements.
        hideField.DataField = "uc_prog";
        hideField.Visible = false;
        this.gvPermission.Columns.Add(hideField);
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(Server.MapPath("~/SystemSetting/Files/PermissionTerm.xml"));
        XmlNodeList nodeLit = xmlDoc.GetElementsByTagName("Term");
        CustomCheckBoxField cbxField;
        foreach (XmlNode node in nodeLit)
        {
            cbxField = new CustomCheckBoxField();
            // Each Term must carry both datafield and name attributes; a missing one leaves the
            // indexer null and throws.
            cbxField.DataField = node.Attributes["datafield"].Value;
            cbxField.HeaderText = GetMutillanguage(node.Attributes["name"].Value);
            this.gvPermission.Columns.Add(cbxField);
        }
        xmlDoc = null;
        #endregion
        ImageField ifd = new ImageField();
    }
    protected void tvModel_SelectedNodeChanged(object sender, EventArgs e)
    {
        DataTable dataUserPermission = null;
        // The PerminssionLength setting is passed unchanged to GetAccessString.
        string spaceLength = ConfigurationManager.AppSettings["PerminssionLength"];
        InitData id = InitData.GetInstance();
        // When validation fails, the permission area is hidden, the table stays null, and no
        // binding happens.
        if (id.ValidateUserID(labUserID.Text) == true)
        {
            dataUserPermission = BuildAccessString.GetAccessString(tvModel.SelectedValue, labUserID.Text.Trim(), UC_Type.User, spaceLength);
        }
        else
        {
            permission.Visible = false;
            DisplayClientMessageByKey("SYSTEM_PERMISSION_ERROR");
        }
        if (dataUserPermission != null)
        {
            gvPermission.DataSource = dataUserPermission;
            gvPermission.DataBind();
        }
        // Stored even when null, replacing the previous node's table, so the save always works on
        // the currently selected node's data.
        ViewState["Permission"] = dataUserPermission;
    }

    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Grid row i is matched with table row i, so the grid rows and the stored table must be in
        // the same order.
        DataTable dataUpdatePermission = ViewState["Permission"] as DataTable;
        for (int i = 0; i <= gvPermission.Rows.Count - 1; i++)
        {
            // Starts at table column 2 and reads grid cell j for table column j, so cell and
            // column positions must line up.
            for (int j = 2; j <= dataUpdatePermission.Columns.Count - 1; j++)
            {
                // Expects the first control in each of these cells to be a CheckBox.
                CheckBox ck = gvPermission.Rows[i].Cells[j].Controls[0] as CheckBox;
                // Encodes each permission as 1 for checked and 0 for unchecked, or 2 when the
                // checkbox is disabled. For example, an enabled, unticked box stores 0.
                if (ck.Enabled)
                {
                    if (ck.Checked)
                    {
                        dataUpdatePermission.Rows[i][j] = 1;
                    }
                    else
                    {
                        dataUpdatePermission.Rows[i][j] = 0;
                    }

                }
                else
                {
                    dataUpdatePermission.Rows[i][j] = 2;
                }
            }
        }

        BuildAccessString.SetAccessString(dataUpdatePermission, tvModel.SelectedValue, labUserID.Text.Trim(), UC_Type.User);
        // Keeps the saved table so a second OK click without reselecting a node works from the
        // same data.
        this.ViewState["Permission"] = dataUpdatePermission;
        DisplayClientMessageByKey("SYSTEM_PERMISSION_SUCCESS");
    }
}
