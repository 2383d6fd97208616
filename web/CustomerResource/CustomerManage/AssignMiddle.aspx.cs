/*
 * On first load, reads the customer list, assign flag, filter and return URL from the current
 * handler, which implements IAssingCustomer, and feeds them to the AssignMiddle1 control. Assign
 * and Url live in ViewState, so they survive postbacks. The table field holds the list only for
 * the current request. On every load, the employee picker dialog and the return button are wired
 * to the stored URL.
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

public partial class CustomerResource_CustomerManage_AssignMiddle : PageBase
{

    private DataTable table = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The cast throws InvalidCastException if the current handler does not implement
            // IAssingCustomer.
            IAssingCustomer ia = (IAssingCustomer)(Context.Handler);
            CustomerList = ia.CustomerList();
            Assign = ia.Assign;
            AssignMiddle1.DataSource = CustomerList;
            AssignMiddle1.CustomerWhere = ia.CustomerWhere;
            Url = ia.FrontPageUrl;
            if (Assign) AssignMiddle1.Text = "分配给:";
            else AssignMiddle1.Text = "分配给:";
        }
        PageBase.ShowModalDialog2(AssignMiddle1.SelectEmployee, "选择员工", "SystemSetting/EmployeeSelect.aspx?Sales=true", 800, 600, true);
        AssignMiddle1.ReturnButton.OnClientClick = " window.document.location.href = '" + Url + "'; return false;";
        this.SessionState["ZYFP"] = " window.location = '" + Url + "';";
    }
    public DataTable CustomerList
    {
        get { return table; }
        set { table = value; }
    }
    public Boolean Assign
    {
        // A missing ViewState entry reads as false.
        get { return this.ViewState["AssignStatus"] != null && Convert.ToBoolean(this.ViewState["AssignStatus"].ToString()); }
        set { this.ViewState["AssignStatus"] = value; }
    }
    public string Url
    {
        get
        {
            if (this.ViewState["URL"] != null) return this.ViewState["URL"].ToString();
            else return string.Empty;
        }
        set
        {
            this.ViewState["URL"] = value;
        }
    }
}
