/*
 * Holds a customer ID and a customer type as plain string properties for the host page to set.
 * Both start empty and are not kept across postbacks, and Page_Load does nothing.
 */
using System;
using System.Web.UI.WebControls;

public partial class Customer_ShowCustomer : System.Web.UI.UserControl
{
    
    private string customerId = string.Empty;
    private string customerType = string.Empty;

    public string CustomerId
    {
        get 
        { 
            return customerId; 
        }
        set
        {
            customerId = value;
        }
    } 
    public string CustomerType
    {
        get
        {
            return customerType;
        }
        set
        {
            customerType = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
