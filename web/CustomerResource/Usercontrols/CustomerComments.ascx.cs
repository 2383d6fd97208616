/*
 * Shows a customer's comments in a paged grid, with modal dialogs for adding and editing and a
 * checkbox-driven delete. The customer id held in ViewState drives every data load, and with no id
 * the grid is left unbound. Each rebind maps the pager's page index minus one onto the grid's
 * PageIndex. Enabled switches the whole control panel on or off.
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
public partial class CustomerResource_Usercontrols_CustomerComments : UserControlBase
{
    #region 全局变量
    /// <summary>
    /// Shared business object for loading and deleting this customer's comments.
    /// </summary>
    CustomerComments comments = new CustomerComments();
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
            return ViewState["CustId"] != null ? ViewState["CustId"].ToString() : string.Empty;
        }
        set
        {
            ViewState["CustId"] = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CustomerResource_Usercontrols_CustomerComments"/> is enabled.
    /// </summary>
    /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
    public bool Enabled
    {
        // Forwards to pnlControl, so turning this off disables the child controls inside the
        // panel.
        get { return this.pnlControl.Enabled; }
        set { this.pnlControl.Enabled = value; }
    }
    #endregion

    #region Method
    protected void Page_Load(object sender, EventArgs e)
    {
        // The dialog URL captures CustomerId on first load, so the host must have set it already.
        if (!Page.IsPostBack)
        {
            Response.Expires = -1;
            DataBindControl();
            //检索模式
            PageBase.ShowModalDialog(btnNew, "新建客户意见", "CustomerResource/CustomerManage/NewCustomerComments.aspx?model=new&CustId=" + CustomerId, 360, 360, true);

            //绑定分页大小
            this.AspNetPager1.PageSize = 10;
        }

    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string key = string.Empty;
        //循环检测选中行
        foreach (GridViewRow row in this.gvComments.Rows)
        {
            CheckBox chk = row.FindControl("chkSelect") as CheckBox;
            if (chk != null && chk.Checked)
                key += this.gvComments.DataKeys[row.RowIndex].Value.ToString() + ",";
        }
        // Joins the checked keys with commas, so 4 and 9 give "4,9". If none are checked, the key
        // list is empty.
        key = string.IsNullOrEmpty(key) ? "" : key.Substring(0, key.Length - 1);
        // A false result from Delete shows the INFOR_0009 message naming user comments. The list
        // is rebound whether or not the delete succeeded.
        if (!this.comments.Delete(key))
        {
            this.DisplayClientMessage(string.Format(this.GetMessageByKey("INFOR_0009"), "用户意见"));
        }
        DataBindControl();
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        DataBindControl();
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        DataBindControl();
    }
    protected void gvComments_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        ImageButton img = e.Row.FindControl("ibtnEdit") as ImageButton;
        // There is no RowType check here. Any row that contains ibtnEdit is wired to edit its own
        // CommId, and no customer id is passed.
        if (img != null)
        {
            PageBase.ShowModalDialog(img, "编辑客户意见", "CustomerResource/CustomerManage/NewCustomerComments.aspx?model=Update&CommId=" + this.gvComments.DataKeys[e.Row.RowIndex].Value, 360, 360, true);
        }
    }
    #endregion

    private void DataBindControl()
    {
        // Without a customer id, nothing is queried and the grid keeps whatever it last showed.
        if (string.IsNullOrEmpty(this.CustomerId))
        {
            return;
        }
        DataTable dt = new DataTable();
        dt = this.comments.GetCommentsListByCustomerId(this.CustomerId);
        this.gvComments.DataSource = dt;
        // Pager index 2 gives grid PageIndex 1, while 0 and 1 both give 0.
        this.gvComments.PageIndex = AspNetPager1.CurrentPageIndex - 1 < 0 ? 0 : AspNetPager1.CurrentPageIndex - 1;
        this.gvComments.DataBind();
        // RecordCount is set to the total number of rows, which the pager uses to size its page
        // list.
        AspNetPager1.RecordCount = dt.Rows.Count;
    }
    protected void AspNetPager1_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        DataBindControl();
    }
}
