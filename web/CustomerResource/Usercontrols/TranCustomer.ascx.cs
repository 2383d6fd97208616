/*
 * Lets a user filter customers, page through them, tick rows and hand the ticked customers to an
 * assignment page. The search button and the pager all rebuild the grid through gvCustListBind,
 * which also stores the current page's rows in ViewState. btnAssign_Click turns the ticked keys
 * into a filter and copies the matching stored rows into List. It then transfers the request, and
 * CustomerList, Assign and FrontPageUrl expose the result through IAssingCustomer.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common.Resources;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.CustomerData;
using System.Text;

public partial class CustomerResource_Usercontrols_TranCustomer : UserControlBase,IAssingCustomer
{
    /// <summary>
    /// Static, so this one-entry cache of the last looked-up employee is shared by every instance.
    /// Consecutive rows for the same employee reuse it; for example, owners A, A, B, A cost three
    /// lookups.
    /// </summary>
    private static EmployeeExtend EmployeeInfo;
    Lorrolio.CRMS.BLL.Customer cust = new Lorrolio.CRMS.BLL.Customer();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (Authorization.Validate(UserInfo.UserID, Function.CUSTOMER, Operate.EMPLOYEE_ASSIGN))
            {
                //具备客户分配权限的用户,能够查询所有客户
                IsManager = true;
            }
            InitData();
            gvCustListBind(1);
        }
        // Registered on every request, including postbacks, because client script blocks are not
        // kept across postbacks.
        RegisterSelectAllCheckBox();
    }
    /// <summary>
    /// 组合查询条件
    /// </summary>
    /// <returns></returns>
    private string BringWhere()
    {
        StringBuilder str = new StringBuilder();
        // Each filled box adds a clause that starts with " and", and an empty box adds a space.
        // Single quotes in user text are doubled.
        str.Append(string.IsNullOrEmpty(txtCustName.Text) ? " " : " and (CUS_NM_LINE like '%" + txtCustName.Text.Replace("'","''") + "%')");
        str.Append(string.IsNullOrEmpty(txtPhoneNo.Text) ? " " : " and (CUS_PHONE_NO like '%" + txtPhoneNo.Text.Replace("'", "''") + "%')");
        // Assignment value 1 keeps customers with no CUS_EMP_ID and value 2 keeps those that have
        // one. Any other value adds no filter.
        if (ddlAssignStatus.SelectedValue.Equals("1", StringComparison.CurrentCultureIgnoreCase))
        {
            str.Append(" and  (isnull(CUS_EMP_ID,'')='') ");
        }
        if (ddlAssignStatus.SelectedValue.Equals("2", StringComparison.CurrentCultureIgnoreCase))
        {
            str.Append(" and  (isnull(CUS_EMP_ID,'')<>'') ");
        }
        str.Append(string.IsNullOrEmpty(txtLink.Text) ? " " : " and (CUST_KEY in(select CCM_CUST_KEY from CUST_CONTACTMAN where CCM_NAME like '%" + txtLink.Text.Replace("'", "''") + "%'))");
        str.Append(string.IsNullOrEmpty(txtAddress.Text) ? " " : " and (CUS_ADDR_LINE1  like  '%" + txtAddress.Text.Replace("'", "''") + "%')");
        // Only type values 1 and 2 filter, and the value is appended unquoted.
        str.Append(ddlCustType.SelectedValue == "1" || ddlCustType.SelectedValue == "2" ? " and CUS_TYP_CD = " + ddlCustType.SelectedValue : " ");
        string sWarhe = str.ToString().Trim();
        if (!String.IsNullOrEmpty(sWarhe))
        {
            // After trimming, a non-empty result always starts with "and", which is cut off. For
            // example, only the name Li gives " (CUS_NM_LINE like '%Li%')", and all-empty inputs
            // give an empty string.
            sWarhe = sWarhe.IndexOf("and", 0, 3, StringComparison.CurrentCultureIgnoreCase) == 0 ? sWarhe.Substring(3) : sWarhe;
        }
        return sWarhe;
    }

    public bool IsManager
    {
        get
        {
            // Set on the first load for users with the customer assign permission, then passed to
            // SearchCustomerAssign as its manager flag.
            return ViewState["manager"] != null && Convert.ToBoolean(ViewState["manager"]);
        }
        set
        {
            ViewState["manager"] = value;
        }
    }
    private void InitData()
    {
        UIHelper.BindCodesToDdl(this.ddlAssignStatus, "CCR_ASS_TYP_CD", false);

        UIHelper.BindCodesToDdl(this.ddlCustType, "CUS_TYP_CD", true);
    }

    private void gvCustListBind(int curPageIndex)
    {
        int custCount = 0;
        CustData custDs = new CustData();
        string employeeID = UserInfo.UserID;
        // Fills custDs with one page of rows, and the returned count becomes the pager's
        // RecordCount. The first-load call passes 1 for the first page.
        custCount = cust.SearchCustomerAssign(employeeID, BringWhere(), IsManager, pageCustomer.PageSize, curPageIndex, custDs, " ORDER BY CUS_EMP_ID");
        gvCustomer.DataSource = custDs.Tables["CUST"];
        gvCustomer.DataBind();
        pageCustomer.RecordCount = custCount;
        pageCustomer.CustomInfoText = string.Format(ResourceManager.Resource.GetString("COMMON_PAGE_CUSTOMER_TEXT"), pageCustomer.RecordCount, pageCustomer.PageCount);
        // The bound page is stored in ViewState so that btnAssign_Click can pick the selected rows
        // from it on a later postback.
        this.DataSource = custDs.Tables["CUST"];
    }

    //查询
    protected void btSearch_Click(object sender, EventArgs e)
    {
        gvCustListBind(1);
    }
    //翻页
    protected void pageCustomer_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The new index is stored on the pager before rebinding, so the pager and the grid show
        // the same page.
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        gvCustListBind(pageCustomer.CurrentPageIndex);
    }
    /// <summary>
    /// 注册客户端的 checkbox js
    /// </summary>
    private void RegisterSelectAllCheckBox()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script Language='javascript'> ");
        sb.Append("function showChecked(obj){");
        sb.Append("for(var i=0;i<document.form1.elements.length;i++){");
        sb.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        sb.Append("if(!document.form1.elements[i].disabled)");
        sb.Append("document.form1.elements[i].checked=obj.checked;}}}");
        sb.Append("</script>");
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectAll", sb.ToString());
    }
    /// <summary>
    /// 根据概要表的员工ID 取出 员工的姓名
    /// </summary>
    /// <param name="employeeid"></param>
    /// <returns></returns>
    public string GetEmployeeName(string employeeid)
    {
        // Unassigned customers yield an empty name without a lookup.
        if (string.IsNullOrEmpty(employeeid))//未分配
        {
            return string.Empty;
        }
        EmployeeExtend info = EmployeeInfo;
        if (info == null || info.EmployeeId != employeeid)
        {
            info = new Lorrolio.CRMS.BLL.SystemSetting.Employee().GetEmployeeExtendById(employeeid);
            EmployeeInfo = info;
        }
        return info.Name;
    }
    /// <summary>
    /// 根据概要表客户的分配状态  返回 分配状态的显示文本
    /// </summary>
    /// <param name="employeeId"></param>
    /// <returns></returns>
    public string GetCustomerAssignStatus(string employeeId)
    {
        if (string.IsNullOrEmpty(employeeId))
        {
            // Needs ddlAssignStatus to hold at least three items. Index 1 is used for an empty
            // employee ID and index 2 otherwise.
            return ddlAssignStatus.Items[1].Text;
        }
        return ddlAssignStatus.Items[2].Text;
    }

    protected void btnAssign_Click(object sender, EventArgs e)
    {
        string custKey = string.Empty;
        foreach (GridViewRow row in gvCustomer.Rows)
        {
            CheckBox ch = row.FindControl("chkSelect") as CheckBox;
            if (null != ch && ch.Checked && ch.Enabled)
            {
                // Builds a DataTable.Select filter such as CUST_KEY = 'a' or CUST_KEY = 'b' from
                // the DataKeys of checked, enabled rows. The trailing "or" is removed afterwards.
                custKey = custKey + " CUST_KEY = '" + gvCustomer.DataKeys[row.RowIndex].Value + "' or ";
            }
            
        }
        if (!String.IsNullOrEmpty(custKey))
        {
            custKey = custKey.Trim().LastIndexOf("or") == (custKey.Trim().Length - 2) ? custKey.Trim().Substring(0, custKey.Trim().Length - 2) : custKey.Trim();
        }
        if (String.IsNullOrEmpty(custKey))
        {
            DisplayClientMessage("请选择要分配的客户!");
            return;
        }

        this.CustomerWhere = custKey;

        DataTable data = this.DataSource;
        DataRow[] rows = null;
        if (data!=null)
        {
            // Select returns an empty array when nothing matches. List then becomes an empty table
            // and the transfer still happens.
            rows = data.Select(custKey);
        }
        if (rows !=null)
        {
            // Copy followed by Clear gives an empty table with the same columns, so each ItemArray
            // lands in matching positions.
            DataTable selectedCusts = data.Copy();
            selectedCusts.Rows.Clear();
            foreach (DataRow row in rows)
            {
                selectedCusts.Rows.Add(row.ItemArray);
            }
            this.List = selectedCusts;
        }
        // List stays null here only if DataSource held nothing and no earlier click set it. In
        // that case no transfer happens.
        if (this.List != null) Server.Transfer("../CustomerManage/AssignMiddle.aspx?from=tran");
    }

    public string CustomerWhere
    {
        get
        {
            if (ViewState["CustWhere"] != null)
            {
                return ViewState["CustWhere"].ToString();
            }
            return string.Empty;
        }
        private set
        {
            ViewState["CustWhere"] = value;
        }
    }

    #region Public

    public bool Assign
    {
        get { return true; }
    }

    protected DataTable List
    {
        get
        {
            if (ViewState["CustList"] != null)
                return ViewState["CustList"] as DataTable;
            return null;
        }
        set
        {
            ViewState["CustList"] = value;

        }
    }

    protected DataTable DataSource
    {
        get
        {
            if (ViewState["DataSource"] != null)
                return ViewState["DataSource"] as DataTable;
            return null;
        }
        set
        {
            ViewState["DataSource"] = value;

        }
    }
    /// <summary>
    /// Returns the customers that btnAssign_Click stored, or null before any assign click.
    /// </summary>
    public DataTable CustomerList()
    {
        return this.List;
    }

    public string FrontPageUrl
    {
        get { return "../CustomerManage/CustomerAssign.aspx"; }
    }
    #endregion
}
