/*
 * Shows one customer's contacts in a paged grid and a drop-down, and lets the user add, delete and
 * choose the main contact. On first load it copies the customer id from session into view state,
 * disables buttons the user lacks rights for, and binds page 1. Every action ends in DataBinding,
 * which rebuilds the filter from the stored id and refreshes the grid, pager text and drop-down
 * together.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Common;

public partial class CustomerResource_Usercontrols_CustomerLinkMan : UserControlBase
{
    LinkMan LkmBll= new LinkMan();

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // A negative expiry keeps the browser from reusing a cached copy of the page.
        Response.Expires =  -1;
        if (!this.Page.IsPostBack)
        {
            if (!Authorization.Validate(User_ID, Function.CONTACTMAN_MANAGE, Operate.ADD))
                btnNew.Enabled = false;
            if (!Authorization.Validate(User_ID, Function.CONTACTMAN_MANAGE, Operate.DELETE))
                btnDelete.Enabled = false;
            // Session is read only on first load; later postbacks get the id back from view state
            // through CustomerId.
            if (Session["CustId"] != null)
                CustomerId = Session["CustId"].ToString();
            DataBinding(1);
        }
        // Event wiring does not survive postbacks, so it is attached on every load; a grid edit
        // rebinds the current page just as a closed new-contact dialog does.
        LinkManGridView1.Edit_OnClick += new EventHandler(btnNew_Click);
        // The dialog's return value decides whether the click posts back; a falsy value cancels
        // the postback and so the refresh in btnNew_Click.
        btnNew.OnClientClick = "return window.showModalDialog('../ContactManManage/AddCustomerContact.aspx?CustKey=" + CustomerId + "&mode=new',window,'dialogWidth:840px;dialogHeight:600px');";
    }

    #region Property
    public string CustomerId
    {
        get
        {
            // A missing value yields an empty string, which makes ProcduceWhere produce no filter.
            if (this.ViewState["CustId"] != null)
            {
                return this.ViewState["CustId"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            this.ViewState["CustId"] = value;
        }
    }
    public string Status
    {
        get
        {
            if (this.ViewState["Status"] != null)
            {
                return this.ViewState["Status"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            this.ViewState["Status"] = value;
        }
    }
    #endregion

    #region procedure

    private string ProcduceWhere()
    {
        string strWhere = string.Empty;
        strWhere = CustomerId;
        // Single quotes are doubled so the id stays inside the literal, e.g. O'Neil becomes
        // CCM_CUST_KEY = 'O''Neil'.
        strWhere = string.IsNullOrEmpty(strWhere) ? "" : "  CCM_CUST_KEY = '" + strWhere.Replace("'", "''") + "'";
        return strWhere;
    }
    protected void anpLink_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataBinding(e.NewPageIndex);
    }

    public void DataBinding(int NewPageIndex)
    {
        int RecorderCount = 0;
        string strWhere = ProcduceWhere();
        DataSet ds_LinkMan = LkmBll.GetList(strWhere, NewPageIndex, anpLink.PageSize, out RecorderCount);
        // RecordCount is set before CurrentPageIndex so the pager knows the page count when the
        // index is applied.
        anpLink.RecordCount = RecorderCount;
        LinkManGridView1.DataSource = ds_LinkMan.Tables[0];
        LinkManGridView1.DataBindToShow();
        anpLink.CurrentPageIndex = NewPageIndex;

        anpLink.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), anpLink.RecordCount, anpLink.PageCount); 
        
        drpLinkMans.DataTextField = "CCM_NAME";
        drpLinkMans.DataValueField = "CCM_KEY";
        // The drop-down is filled from the same page-sized table, so it lists only the contacts on
        // the current page.
        drpLinkMans.DataSource = ds_LinkMan.Tables[0];
        drpLinkMans.DataBind();
       
        DataTable dt_LinkMan = ds_LinkMan.Tables[0];
        // The first row flagged as main becomes the selection; if none is on this page, the list's
        // default selection stays.
        DataRow[] dr_Main = dt_LinkMan.Select("CCM_CHIEFLY_FG = 1");
        if (dr_Main.Length != 0)
        {
            drpLinkMans.SelectedValue = dr_Main[0]["CCM_KEY"].ToString();
        }
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        DataBinding(anpLink.CurrentPageIndex);
    }
    #endregion
    
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // No selected item means the list is empty, so there is no contact to set as main.
        if (drpLinkMans.SelectedItem == null)
            return;
        LkmBll.SetMainLinkMan(CustomerId, drpLinkMans.SelectedItem.Value );
        DataBinding(anpLink.CurrentPageIndex);
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Permission is checked again when deleting, not only through the button's enabled state.
        if (!Authorization.Validate(User_ID, Function.CONTACTMAN_MANAGE, Operate.DELETE))
            return;
        if (String.IsNullOrEmpty(LinkManGridView1.SelectRowId))
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_WARN");
            return;
        }

        // The boolean result of the delete picks which message key is formatted.
        if (LkmBll.DeleteByKeyList(LinkManGridView1.SelectRowId))
        { DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0011"), "联系人")); }
        else
        { DisplayClientMessage(string.Format(GetMessageByKey("INFOR_0012"), "联系人")); }
        DataBinding(anpLink.CurrentPageIndex);
    }
}
