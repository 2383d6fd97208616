/*
 * Implements a department picker as a TreeView whose nodes call the client function setdeptvalue
 * with the department ID, its JavaScript-escaped name and its span id. The chosen ID and name are
 * held in hidden fields, which deptID and deptName read. Through ValidationProperty, deptName is
 * also the value ASP.NET validators check. SetDepartmentInfo presets a department and
 * ClearDepartment resets it, and each registers a client function that fills or empties the
 * visible text box. The width and IsEnabled settings are kept in ViewState.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;
using System.Data;

[ValidationProperty("deptName")]
public class Usercontrols_department : UserControlBase
{
    protected HiddenField hfdeptid;
    protected HiddenField hfdeptname;
    protected HiddenField hfselecid;
    protected HiddenField hfwidth;
    protected System.Web.UI.HtmlControls.HtmlInputText divshow;
    protected System.Web.UI.HtmlControls.HtmlInputText tips;
    protected TreeView tvGroupList;

    private DepartmentSetBL deptBL = new DepartmentSetBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as already expired, so the browser fetches it again instead of
        // reusing a cached copy.
        Response.Expires = -1;
        hfwidth.Value = this.width;
        if (Page.IsPostBack == false)
        {
            if (this.IsEnabled == false)
            {
                divshow.Attributes["readonly"] = "readonly";
                tips.Attributes["readonly"] = "readonly";
            }
            BindTreeView(true);
        }
    }

    protected void BindTreeView(bool expand)
    {
        tvGroupList.Nodes.Clear();
        List<Lorrolio.CRMS.Entities.SystemSetting.DepartmentSet> deptList = deptBL.GetDeptStructInfo();
        TreeNode rootNode = new TreeNode();
        rootNode.Text = GetMutillanguage("System_DeptSet_Company");
        rootNode.Value = "0";
        string rootControlid = "spnode_" + rootNode.Value;
        // Escapes the text for a single-quoted JavaScript literal. Backslashes are handled first
        // so that the ones added for quotes are not doubled; for example, O'Neil becomes O\'Neil.
        // Each &nbsp; becomes a space.
        string rootText = rootNode.Text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'").Replace("&nbsp;", " ");
        rootNode.NavigateUrl = "javascript:setdeptvalue('" + rootNode.Value + "','" + rootText + "','" + rootControlid + "')";
        rootNode.Text = "<span class=\"TB_Button_Disabled\" style='cursor:hand' id='" + rootControlid + "'>" + rootNode.Text + "</span>";
        rootNode.SelectAction = TreeNodeSelectAction.SelectExpand;
        tvGroupList.Nodes.Add(rootNode);
        foreach (DepartmentSet deptinfo in deptList)
        {
            // FindNode reads DEPT_PARENT_PATH as a value path such as 0/3, so each parent must
            // already be in the tree before its children come up in deptList. An unmatched path
            // leaves parentNode null, and the Add below then throws.
            TreeNode parentNode = tvGroupList.FindNode(deptinfo.DEPT_PARENT_PATH);
            TreeNode tn = new TreeNode();
            tn.Text = UserControlBase.HtmlEcodeToText(deptinfo.DEPT_NAME);
            tn.Value = deptinfo.DEPT_ID.ToString();
            string controlid = "spnode_" + tn.Value;
            string nodetext = tn.Text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'").Replace("&nbsp;", " ");
            tn.NavigateUrl = "javascript:setdeptvalue('" + tn.Value + "','" + nodetext + "','" + controlid + "')";
            tn.Text = "<span style='cursor:hand' id='" + controlid + "'>" + tn.Text + "</span>";
            parentNode.ChildNodes.Add(tn);
            if (expand)
            {
                parentNode.Expand();
            }
        }

        //展开几个节点，使第二级节点点亮
        if (tvGroupList.Nodes.Count > 0)
        {
            // Only the root is added at the top level, so the count here is 1 and the root node is
            // selected.
            if (tvGroupList.Nodes.Count == 1)
            {
                tvGroupList.Nodes[0].Select();
            }
            else
            {
                tvGroupList.Nodes[1].Select();
            }
        }

        if (this.IsEnabled == false)
        {
            tvGroupList.Enabled = false;
        }
    }

    public void ClearDepartment()
    {
        hfdeptid.Value = "0";
        hfdeptname.Value = "";
        //清空显示部门名称框
        string javaScript = "function cleardeptname()";
        // This only defines cleardeptname; the function runs when client code calls it. It shares
        // the key js with SetDepartmentInfo, so only the block registered first in a request is
        // emitted.
        javaScript += "{";
        javaScript += "var divshow=document.getElementById('" + this.divshow.ClientID + "');";
        javaScript += "divshow.value=\"\"";
        javaScript += "}";
        javaScript = "<script>" + javaScript + "</script>";
        Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "js", javaScript);

        // deptID and deptName still return the hidden field values set above, not these fields.
        this.deptID = 0;
        this.deptName = "";
    }

    /// <summary>
    /// 供用户对象调用，在用户对象初始化时设置给用户部门赋初值
    /// </summary>
    public void SetDepartmentInfo(int deptid)
    {
        Lorrolio.CRMS.Entities.SystemSetting.DepartmentSet deptinfo = deptBL.GetDeptBaseInfo(deptid);
        // Nothing changes when the department has no name. Otherwise hfselecid gets the span id
        // that the tree gives this node, spnode_ plus the ID.
        if (!string.IsNullOrEmpty(deptinfo.DEPT_NAME))
        {
            hfdeptid.Value = deptinfo.DEPT_ID.ToString();
            hfdeptname.Value = deptinfo.DEPT_NAME.ToString();
            hfselecid.Value = "spnode_" + hfdeptid.Value;
            string javaScript = "function GetDeptName()";
            javaScript += "{";
            javaScript += "var divshow=document.getElementById('" + this.divshow.ClientID + "');";
            javaScript += "divshow.value='" + deptinfo.DEPT_NAME.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "\\'").Replace("&nbsp;", " ") + "';";
            javaScript += "}";
            javaScript = "<script>" + javaScript + "</script>";
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "js", javaScript);
        }
    }

    private int _deptid = 0;
    public int deptID
    {
        set
        {
            _deptid = value;
        }
        get
        {
            // Parses the hidden field. An empty value gives 0, and a non-numeric value throws
            // FormatException.
            if (!string.IsNullOrEmpty(hfdeptid.Value))
            {
                return Convert.ToInt32(hfdeptid.Value);
            }
            else
            {
                return 0;
            }
        }
    }

    private string _deptname = null;
    public string deptName
    {
        get
        {
            return hfdeptname.Value;
        }
        set
        {
            _deptname = value;
        }
    }

    public string width 
    {
        get
        {
            // Returns an empty string when never set. Page_Load copies this value into hfwidth for
            // the client.
            if (this.ViewState["width"] != null)
                return this.ViewState["width"].ToString();
            else
                return "";
        }
        set
        {
            this.ViewState["width"]=value;
        }
    }

    public bool IsEnabled
    {
        get
        {
            // Defaults to true when unset. A value of false disables the tree, and on first load
            // it also makes both text boxes read-only.
            if (this.ViewState["IsEnabled"] == null)
                return true;
            else
            {
                return Convert.ToBoolean(this.ViewState["IsEnabled"]);
            }
        }
        set
        {
            this.ViewState["IsEnabled"] = value;
        }
    }
}
