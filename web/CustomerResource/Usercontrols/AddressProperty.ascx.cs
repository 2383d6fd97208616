/*
 * Lists one customer's addresses in a paged grid and lets the user add, edit or delete them
 * through modal dialogs. The customer id is kept in ViewState, so every rebind queries the Address
 * business object for that same customer. Checked rows are gathered into a key list for deletion.
 * A client script toggles all enabled checkboxes at once, and rows keyed "0" are kept out of both
 * deletion and select-all.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using System.Text;

public partial class CustomerResource_Usercontrols_AddressProperty : UserControlBase
{
    #region 全局变量
    /// <summary>
    /// One Address business object per control instance, used both to load the list and to delete
    /// rows.
    /// </summary>
    Address addr = new Address();
    #endregion
    #region 属性
    /// <summary>
    /// 客户标识
    /// </summary>
    /// <value>The customer id.</value>
    public string CustomerId
    {
        get
        {
            // Returns an empty string when no id has been stored, so the list query and the dialog
            // URLs then carry an empty customer id.
            return ViewState["CustId"] != null ? ViewState["CustId"].ToString() : string.Empty;
        }
        set
        {
            ViewState["CustId"] = value;
        }
    }
    #endregion

    #region Method
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding and dialog wiring run only on first load. The new-address URL captures
        // CustomerId at this point, so the host must set it before this control loads.
        if (!Page.IsPostBack)
        {
            Response.Expires = -1;
            DataBindControl();
            //检索模式
            PageBase.ShowModalDialog(btnNew, "新建客户地址", @"CustomerResource/CustomerManage/NewAddress.aspx?model=new&CustId=" + this.CustomerId, 500, 400, true);

            //绑定分页大小
            this.AspNetPager1.PageSize = 10;
        }

        // Registered on every request, including postbacks, so the select-all script is present on
        // each rendered page.
        RegisterSelectAllCheckBox();
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string key = string.Empty;

        //循环检测选中行
        foreach (GridViewRow row in this.gvAddress.Rows)
        {
            CheckBox chk = row.FindControl("chkSelect") as CheckBox;
            if (chk != null && chk.Checked)
                key += this.gvAddress.DataKeys[row.RowIndex].Value.ToString() + ",";
        }
        // Builds a comma-separated key list: checked rows with keys 3 and 7 give "3,7" once the
        // trailing comma is cut. With nothing checked, the empty string is passed on.
        key = string.IsNullOrEmpty(key) ? "" : key.Substring(0, key.Length - 1);

        // A false result shows the INFOR_0009 message filled with the word for address, and the
        // grid is rebound either way.
        if (!this.addr.DeleteByKeyList(key))
        {
            this.DisplayClientMessage(string.Format(this.GetMessageByKey("INFOR_0009"), "地址"));
        }
        DataBindControl();
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Only rebinds, so a postback from this button shows the addresses as currently stored.
        DataBindControl();
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        DataBindControl();
    }
    protected void gvAddress_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        ImageButton btnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
        // Only data rows carry a data key, so header and footer rows are skipped here.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string id = gvAddress.DataKeys[e.Row.RowIndex].Value.ToString();
            //当默认送货标识为是默认送货地址时,不允许删除
            if (id == "0")
            {
                // Rows keyed "0" get their checkbox disabled, so they can't be picked for deletion
                // and the select-all script passes over them.
                CheckBox chk = e.Row.FindControl("chkSelect") as CheckBox;
                if (!object.Equals(chk, null))
                {
                    chk.Enabled = false;
                }
            }
            //编辑弹出窗口
            if (btnEdit != null)
            {
                // Each row's dialog opens in Update mode with its own address key, and the
                // customer id is passed as CustKey.
                string url = "CustomerResource/CustomerManage/NewAddress.aspx?AddrId=" + this.gvAddress.DataKeys[e.Row.RowIndex].Value + "&model=Update&CustKey=" + this.CustomerId;
                PageBase.ShowModalDialog(btnEdit, "编辑客户地址", url, 500, 400, true);
            }
        }
    }
    /// <summary>
    /// 注册编辑全选功能客户端脚本
    /// </summary>
    private void RegisterSelectAllCheckBox()
    {
        StringBuilder scriptBlock = new StringBuilder();
        scriptBlock.Append("<script Language='javascript'> ");
        scriptBlock.Append("function showChecked(obj){");
        scriptBlock.Append("for(var i=0;i<document.form1.elements.length;i++){");
        scriptBlock.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        // Only enabled checkboxes are set, which keeps the rows locked in RowDataBound unchecked.
        scriptBlock.Append("if( !document.form1.elements[i].disabled) {document.form1.elements[i].checked=obj.checked;}}}}");
        scriptBlock.Append("</script>");
        // Using the same type and key means the block is emitted once per page, even if it is
        // registered more than once.
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectAll", scriptBlock.ToString());
    }
    #endregion
    /// <summary>
    /// 显示数据
    /// </summary>
    private void DataBindControl()
    {
        DataTable dt = new DataTable();
        dt = this.addr.GetAddrList(this.CustomerId);
        this.gvAddress.DataSource = dt;
        this.gvAddress.DataBind();
        // RecordCount is the total number of rows returned, not the number shown on one page.
        AspNetPager1.RecordCount = dt.Rows.Count;
    }
    protected void AspNetPager1_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Stores the chosen page before rebinding so the pager reflects it.
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        DataBindControl();
    }
}
