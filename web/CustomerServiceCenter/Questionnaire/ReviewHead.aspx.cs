/*
 * Header frame of the review page: on first load it passes the search button and the customer
 * search page to ShowModalDialog and shows the employee and the current customer. It copies that
 * customer into CustomerInfoByKey for Result to use.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.CustomerData;

public partial class CustomerServiceCenter_Questionnaire_ReviewHead : PageBase
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            ShowModalDialog(ibtnSearch, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);
            lblEmployeeName.Text = UserInfo.EmployeeName;
            if(CurrentCust!=null)
            {
                txtCustName.Text = CurrentCust.CustName;

                CustomerInfoByKey = CurrentCust;
            }

        }
    }
    protected void ibtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Shows whichever customer the search left in CustomerInfoByKey.
        CustomerDO customer = CustomerInfoByKey;
        if (customer != null)
        {
            this.txtCustName.Text = customer.CustName;
        }

    }
}
