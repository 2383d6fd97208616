/*
 * Implements IAssingCustomer by passing the customer list, assign flag, filter and return URL
 * straight through from the AssignCustomer1 control. Any page that reads IAssingCustomer from this
 * handler therefore gets the control's values.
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

public partial class CustomerResource_CustomerManage_TransferCustomer : PageBase, IAssingCustomer
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // First load throws NoRourceAssignException unless the user has view rights on the
            // AssignCustomer function; postbacks skip this check.
            if (!Authorization.Validate(UserInfo.UserID, Function.AssignCustomer, Operate.View)) throw new NoRourceAssignException();
        }
    }

    #region IAssingCustomer 成员

    public virtual DataTable CustomerList()
    {
        return this.AssignCustomer1.CustomerList();
    }

    public bool Assign
    {
        get { return AssignCustomer1.Assign; }
    }

    public string CustomerWhere
    {
        get { return this.AssignCustomer1.CustomerWhere; }
    }

    public string FrontPageUrl
    {
        get { return AssignCustomer1.FrontPageUrl; }
    }

    #endregion
}
