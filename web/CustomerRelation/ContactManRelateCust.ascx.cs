/*
 * Lists the customers related to one contact, whose key comes from the contact_key query string.
 * The grid is rebound from that key on every request, postbacks included, and paging and the
 * refresh button rebind it again. The add button opens a modal dialog to create a new customer
 * relation for the same key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;

public partial class CustomerRelation_ContactManRelateCust : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Set only on the first request; OnClientClick keeps its value across postbacks.
            // Without contact_key the dialog URL gets an empty ccm_key.
            btnAddCustRel.OnClientClick
                      = string.Format("javascript:window.showModalDialog('{0}?ccm_key={1}','','dialogWidth=680px;dialogHeight=230px')", ResolveUrl("~/CustomerResource/ContactManManage/CreateCustAndContactRel.aspx"), GetCcmKey());
        }
        // Binds on every request whenever the key is present, so the grid shows fresh data even
        // before an event handler rebinds it.
        if (Request.QueryString["contact_key"] != null)
        {
            BindRelCustomer(Convert.ToString(Request.QueryString["contact_key"]));
        }
    }

    protected string GetCcmKey()
    {
        if (Request.QueryString["contact_key"]!=null)
        {
           return  Convert.ToString(Request.QueryString["contact_key"]);
        }
        return string.Empty;
    }
    #region 获取联系人的绑定
    /// <summary>
    /// 获取联系人的绑定
    /// </summary>
    protected void BindRelCustomer(string ccmKey)
    {
        //绑定联系人关联的数据列表
        Lorrolio.CRMS.BLL.CustCcmRel relCustomer = new Lorrolio.CRMS.BLL.CustCcmRel();
        DataSet dsRelCustomers = relCustomer.GetRelCustList(ccmKey);
        gvCustList.DataSource = dsRelCustomers;      
        gvCustList.DataBind();
   
    }
    #endregion
    protected void gvCustList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvCustList.PageIndex = e.NewPageIndex;
        // PageIndex is set before the rebind so DataBind shows the requested page.
        BindRelCustomer(Request.QueryString["contact_key"]);
    }

    #region 客户类型
    public string GetCustomerType(string typeId)
    {
        // Trimmed codes "1" and "2" get their own type text; anything else gets the default text.
        switch (typeId.Trim())
        {
            case "1":
                return Resource.GetString("CUST_TYPE_PER");
            case "2":
                return Resource.GetString("CUST_TYPE_NON");
            default:
                return Resource.GetString("CUST_TYPE_DEFAULT");
        }
    }
    #endregion
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["contact_key"]!=null)
        {
            // Goes back to the first page and reloads the relations, so a newly added relation
            // shows up; without contact_key nothing happens.
            gvCustList.PageIndex = 0;
            BindRelCustomer(GetCcmKey());
        }
    }
}
