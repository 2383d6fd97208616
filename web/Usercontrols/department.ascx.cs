/*
 * Lets the user pick a department from a tree. BindTreeView loads the department list from
 * DepartmentSetBL under a company root node whose value is 0. Each node's link calls the client
 * function setdeptvalue with the ID, the escaped name and the span ID. deptID and deptName read
 * the hidden fields hfdeptid and hfdeptname, which SetDepartmentInfo and ClearDepartment set from
 * server code. ValidationProperty makes page validators check deptName.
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

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;

[ValidationProperty("deptName")]
public partial class Usercontrols_department : UserControlBase
{
    #region 变量

    DepartmentSetBL deptBL = new DepartmentSetBL();
    private int _deptid; //部门ID号
    private string _deptname;//部门名称

    #endregion

    #region 部门属性

    public int deptID
    {
        // An empty hidden field yields 0; otherwise its text is parsed as an int.
        get { 
            if(!string.IsNullOrEmpty(this.hfdeptid.Value)){
                 return Convert.ToInt32(this.hfdeptid.Value); }
                 
                 return 0;
                 }
        set { this._deptid = value; }
    }

    public string deptName
    {
        get { return this.hfdeptname.Value; }
        set { this._deptname = value; }
    }
    #endregion

    #region 部门控件宽度

    public string width
    {
        get
        {
            if (this.ViewState["width"] != null)
            {
                return this.ViewState["width"].ToString();
            }
            return "";
        }
        set
        {
            this.ViewState["width"] = value;
        }
    }
    #endregion

    #region Department是否可用
    public bool IsEnabled
    {
        get
        {
            // Unset counts as enabled; only a stored false disables the control.
            if (this.ViewState["IsEnabled"] != null)
            {
                if (Convert.ToBoolean(this.ViewState["IsEnabled"]))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }
        set
        {
            this.ViewState["IsEnabled"] = value;
        }
    }
    #endregion

    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // Expires -1 marks the response as already expired, so browsers fetch it again instead of
        // using a cached copy.
        Response.Expires = -1;
        // Copies width into a hidden field on every request, postbacks included.
        this.hfwidth.Value = this.width;
        if (!this.Page.IsPostBack)
        {
            if (!this.IsEnabled)
            {
                this.divshow.Attributes["readonly"] = "readonly";
                this.tips.Attributes["readonly"] = "readonly";
            }
            BindTreeView(true);
        }
    }
    #endregion

    #region 绑定部门组织结构树

    /// <summary>
    /// 绑定部门组织结构树
    /// </summary>
    protected void BindTreeView(bool expand)
    {
        tvGroupList.Nodes.Clear();

        #region 获得部门结构信息
        List<DepartmentSet> deptDS = deptBL.GetDeptStructInfo();
        #endregion

        #region 添加部门信息到树

        //公司根目录节点
        TreeNode rootNode = new TreeNode();
        rootNode.Text = GetMutillanguage("System_DeptSet_Company");
        rootNode.Value = "0";
        // The span ID "spnode_<value>" links a node to hfselecid; for the root it is "spnode_0".
        string spanid = "spnode_" + rootNode.Value;

        string NavigateUrl = rootNode.Text;
        // Escapes backslashes and quotes so the name can sit inside a single-quoted JavaScript
        // string, and turns &nbsp; into a space. For example, O'Neil becomes O\'Neil.
        NavigateUrl = NavigateUrl.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\\'").Replace("&nbsp;"," ");
        rootNode.NavigateUrl = "javascript:setdeptvalue('" + rootNode.Value + "','" + NavigateUrl + "','" + spanid + "')";
        rootNode.Text = "<span class=\"TB_Button_Disabled\" style='cursor:hand' id='" + spanid + "'>" + rootNode.Text + "</span>";
        rootNode.SelectAction = TreeNodeSelectAction.SelectExpand;//选中节点时会自动展开子节点
        tvGroupList.Nodes.Add(rootNode);

        #region 具体部门信息

        //循环部门结构，生成树结构
        foreach (DepartmentSet ds in deptDS)
        {
            // FindNode takes a value path from the root and returns null when nothing matches.
            // DEPT_PARENT_PATH must therefore name a node already added, e.g. "0" for a top-level
            // department, so parents must come before their children in deptDS.
            TreeNode parentNode = tvGroupList.FindNode(ds.DEPT_PARENT_PATH);
            TreeNode childNode = new TreeNode();
            childNode.Text = HtmlEcodeToText(ds.DEPT_NAME);//防止用户输入的DEPT_NAME带有特殊字符
            childNode.Value = ds.DEPT_ID.ToString();
            spanid = "spnode_" + childNode.Value;
            NavigateUrl = childNode.Text;
            NavigateUrl = NavigateUrl.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\\'").Replace("&nbsp;", " ");
            childNode.NavigateUrl = "javascript:setdeptvalue('" + childNode.Value + "','" + NavigateUrl + "','" + spanid + "')";
            childNode.Text = "<span style='cursor:hand' id='" + spanid + "'>" + childNode.Text + "</span>";

            parentNode.ChildNodes.Add(childNode);

            // With expand set, every parent that receives a child is expanded, which opens the
            // whole tree.
            if (expand)//如果展开，就展开当前节点
            {
                parentNode.Expand();
            }
        }

        #endregion

        #endregion

        //选择节点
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
        // When disabled, the tree itself is disabled as well as the display field being marked
        // read-only.
        if (!this.IsEnabled)
        {
            tvGroupList.Enabled = false;
        }
    }
    #endregion

    /// <summary>
    /// 清空部门
    /// </summary>
    public void ClearDepartment()
    {
        // Resets the hidden fields, so deptID then reads 0 and deptName reads an empty string.
        this.hfdeptid.Value = "0";
        this.hfdeptname.Value = "";
        this.divshow.Value = "";
        this.deptID = 0;
        this.deptName = "";
    }

    /// <summary>
    /// 部门信息赋值
    /// </summary>
    /// <param name="deptid"></param>
    public void SetDepartmentInfo(int deptid)
    {
        DepartmentSet deptBaseInfo = deptBL.GetDeptBaseInfo(deptid);
        // Nothing changes when the looked-up department has no name. Otherwise the hidden fields,
        // the display box and hfselecid are set; e.g. department 12 gives hfselecid "spnode_12",
        // matching the span of its tree node.
        if (!string.IsNullOrEmpty(deptBaseInfo.DEPT_NAME))
        {
            this.hfdeptid.Value = deptBaseInfo.DEPT_ID.ToString();
            this.hfdeptname.Value = deptBaseInfo.DEPT_NAME.ToString();
            hfselecid.Value = "spnode_" + this.hfdeptid.Value;
            this.divshow.Value = deptBaseInfo.DEPT_NAME;
        }
    }
}
