/*
 * Lists the comments of one customer in a paged grid with add, edit and delete. DataBindControl is
 * the single refresh path: it reloads every comment for CustomerId, maps the pager's 1-based page
 * to the grid's 0-based index, and updates the record count. Add and edit open a modal dialog on
 * the client; when it returns, the server click handler rebinds.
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

public partial class CustomerResource_CustomerManage_UserComments :PageBase
{
    #region fields
    CustomerComments comments = new CustomerComments();
    #endregion

    #region public property
    public string CustomerId
    {
        get
        {
            if (ViewState["CustId"] != null)
            {
                return ViewState["CustId"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set { ViewState["CustId"] = value; }
    }

    #endregion

    #region page event & private function
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // On first load CustomerId is always the fixed value shown rather than one taken from
            // the request; ViewState carries it to later postbacks.
            this.CustomerId = "CUST0002";
            DataBindControl();
            btnNew.OnClientClick = "return window.showModalDialog('../CustomerManage/NewCustomerComments.aspx?CustId=" +
                this.CustomerId + "','','dialogWidth=360px;dialogHeight=360px')";
            // The pager shows ten records per page.
            AspNetPager1.PageSize = 10;
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string Ids = string.Empty;
        foreach (GridViewRow row in gvComments.Rows)
        {
            CheckBox ck = row.FindControl("chkSelect") as CheckBox;
            if (ck != null && ck.Checked)
            {
                // Each checked row contributes its DataKeys value; keys 4 and 9 give "4,9" after
                // the trailing comma is cut. With nothing checked, an empty string is passed to
                // Delete.
                Ids = Ids + gvComments.DataKeys[row.RowIndex].Value.ToString() + ",";
            }
        }
        Ids = string.IsNullOrEmpty(Ids) ? "" : Ids.Substring(0, Ids.Length - 1);

        // A false result shows a failure message, and the grid rebinds either way.
        if (!comments.Delete(Ids))
        {
            this.DisplayClientMessage(string.Format(this.GetMessageByKey("INFOR_0009"), "用户意见"));
        }
        DataBindControl();
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        this.DataBindControl();
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        this.DataBindControl();
    }
    protected void gvComments_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
        if (ibtnEdit != null)
        {
            // The edit dialog receives the row's key and model=Update.
            ibtnEdit.OnClientClick = "return window.showModalDialog('../CustomerManage/NewCustomerComments.aspx?CommId=" +
                gvComments.DataKeys[e.Row.RowIndex].Value +
                "&model=Update','','dialogWidth=360px;dialogHeight=360px')";
        }
    }
    private void DataBindControl()
    {
        DataTable dt = new DataTable();
        dt = comments.GetCommentsListByCustomerId(this.CustomerId);

        gvComments.DataSource = dt;
        // Pager page 1 becomes grid index 0, and any value below 1 is clamped to 0.
        gvComments.PageIndex = AspNetPager1.CurrentPageIndex - 1 < 0 ? 0 : AspNetPager1.CurrentPageIndex - 1;
        gvComments.DataBind();
        AspNetPager1.RecordCount = dt.Rows.Count;
    }
    protected void AspNetPager1_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The new page is stored before the rebind so that DataBindControl reads it.
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        DataBindControl();
    }
    #endregion
}
