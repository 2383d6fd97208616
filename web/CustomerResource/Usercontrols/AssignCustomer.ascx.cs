/*
 * Lets a user search customers, tick rows and pass the ticked rows on to AssignMiddle.aspx. The
 * first load checks the query-only right to set IsManager, fills the filter lists and binds page
 * 1. BringWhere turns the filters into a SQL condition. gvCustListBind sends that condition, with
 * the page size and page index, to the business layer, binds the returned CUST table and keeps it
 * in view state. btnAssign_Click filters that cached page by the ticked keys into List and
 * CustomerWhere, then calls Server.Transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Resources;
using ValraLix;


public partial class CustomerResource_Usercontrols_AssignCustomer : UserControlBase ,IAssingCustomer
{
    private Lorrolio.CRMS.BLL.Customer cust =new Lorrolio.CRMS.BLL.Customer();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (Authorization.Validate(
                   UserInfo.UserID,
                   Function.CUSTOMER_QUERY_ONLY_RIGHT,
                   Operate.SELECT))
            {
                // IsManager is set only when the right validates. Otherwise it stays unset and
                // reads false.
                IsManager = true;
            }

            InitData();
            gvCustListBind(1);
        }

        // Registered on every request, postbacks included.
        RegisterSelectAllCheckBox();
    }
    #region IAssingCustomer
    public bool Assign
    {
        // Always false for this control.
        get { return false;}
    }
    #endregion
    #region Method
    private string BringWhere()
    {
        StringBuilder sb = new StringBuilder();
        // Each filter appends either a single space or a clause that starts with " and", with
        // quotes doubled. For example, the name O'Hara gives " and (CUS_NM_LINE like
        // '%O''Hara%')".
        sb.Append(string.IsNullOrEmpty(txtCustName.Text) ? " " : " and (CUS_NM_LINE like '%" + txtCustName.Text.Replace("'", "''") + "%')");
        sb.Append(string.IsNullOrEmpty(txtPhoneNo.Text) ? " " : " and (CUS_PHONE_NO like '%" + txtPhoneNo.Text.Replace("'", "''") + "%')");
        // Status "1" keeps rows whose CUS_EMP_ID is null or empty, and status "2" keeps rows where
        // it is set. Any other value adds no filter.
        if (ddlAssignStatus.SelectedValue.Equals("1"))
        {
            sb.Append(" and  ISNULL(CUS_EMP_ID,'')='' ");
        }
        if (ddlAssignStatus.SelectedValue.Equals("2"))
        {
            sb.Append(" and  ISNULL(CUS_EMP_ID,'')<>'' ");
        }
        sb.Append(string.IsNullOrEmpty(txtEmployee.Text) ? " " : " and (CUS_EMP_ID in(select emp_emp_no from employee where emp_name like '%" + txtEmployee.Text.Replace("'", "''") + "%'))");
        sb.Append(string.IsNullOrEmpty(txtEmpId.Text) ? " " : " and (CUS_EMP_ID = '" + txtEmpId.Text.Replace("'", "''") + "')");
        sb.Append(string.IsNullOrEmpty(ddlDepart.SelectedValue) ? " " : " and (CUS_EMP_ID in ( select emp_emp_no from employee where EMP_DEPT_NO = '" + ddlDepart.SelectedValue.Replace("'", "''") + "'))");
        sb.Append(string.IsNullOrEmpty(ddlJob.SelectedValue) ? " " : " and (CUS_EMP_ID in ( select emp_emp_no from employee where EMP_JOB_CD = '" + ddlJob.SelectedValue.Replace("'", "''") + "'))");
       
        
        string where = sb.ToString().Trim();
        // Every non-empty result starts with "and", so the three-character search always fits
        // within the string and cuts that leading word. For example, "and (CUS_PHONE_NO like
        // '%138%')" becomes " (CUS_PHONE_NO like '%138%')". If every filter is empty, the result
        // is an empty string.
        if (!string.IsNullOrEmpty(where))
        {
            where = where.IndexOf("and", 0, 3, StringComparison.CurrentCultureIgnoreCase) == 0 ? where.Substring(3) : where;
        }
        return where;
    }
    public bool IsManager
    {
        get { return ViewState["manager"] != null && Convert.ToBoolean(ViewState["manager"]); }
        set { ViewState["manager"] = value; }
    }
    
    
    
    private void InitData()
    {
        UIHelper.BindCodesToDdl(ddlAssignStatus, "CCR_ASS_TYP_CD", false);
        // An empty selected department or job adds no condition in BringWhere.
        UIHelper.BindCodesToDdl(ddlDepart, "DEPARTMENT", true);
        UIHelper.BindCodesToDdl(ddlJob, "EMP_JOB_CD", true);
    }
   
    private void gvCustListBind(int curPageIndex)
    {
        int count = 0;
        CustData custData = new CustData();
        string UserID = UserInfo.UserID;
        // custData is filled in place, and the return value is the match count for the pager. Rows
        // are ordered by CUS_EMP_ID in descending order.
        count =cust.SearchCustomerAssign(UserID,BringWhere(), IsManager, pageCustomer.PageSize, curPageIndex, custData, " ORDER BY CUS_EMP_ID DESC");
        gvCustomer.DataSource = custData.Tables["CUST"];
        gvCustomer.DataBind();
        // RecordCount is set before the info text is built, so the page count in that text is
        // based on it.
        pageCustomer.RecordCount = count;
        pageCustomer.CustomInfoText = string.Format(ResourceManager.Resource.GetString("COMMON_PAGE_CUSTOMER_TEXT"), pageCustomer.RecordCount, pageCustomer.PageCount);

        // Caches only the page now shown. btnAssign_Click selects from this copy, not from the
        // database.
        DataSource = custData.Tables["CUST"];
    }
    
    #endregion
    #region Click Event
    protected void btSearch_Click(object sender, EventArgs e)
    {
        gvCustListBind(1);
    }

    protected void pageCustomer_PageChanged(object src, PageChangedEventArgs e)
    {
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        gvCustListBind(pageCustomer.CurrentPageIndex);
    }
   

    private void RegisterSelectAllCheckBox()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script Language='javascript'> ");
        sb.Append("function showChecked(obj){");
        sb.Append("for(var i=0;i<document.form1.elements.length;i++){");
        sb.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        // Disabled checkboxes keep their state. This matches btnAssign_Click, which skips ticked
        // boxes that are disabled.
        sb.Append("if(!document.form1.elements[i].disabled)");
        sb.Append("document.form1.elements[i].checked=obj.checked;}}}");
        sb.Append("</script>");
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectAll", sb.ToString());
    }
    #endregion
    
    
    /// <summary>
    /// A static field, so one cached employee is shared by every instance of this control and every
    /// request.
    /// </summary>
    private static Lorrolio.CRMS.Common.EmployeeExtend EmployeeInfo;
    /// <summary>
    /// Reuses the cached employee when the id matches and fetches it again otherwise. For example,
    /// the name, department and job calls for E01 fetch once, then a row for E02 fetches again.
    /// </summary>
    public string GetEmployeeName(string employeeid)
    {
        if (String.IsNullOrEmpty(employeeid))
        {
            return string.Empty;
        }

        if (null == EmployeeInfo)
        {
            EmployeeInfo = new Lorrolio.CRMS.BLL.SystemSetting.Employee().GetEmployeeExtendById(employeeid);
        }
        if (EmployeeInfo.EmployeeId != employeeid)
        {
            EmployeeInfo = new Lorrolio.CRMS.BLL.SystemSetting.Employee().GetEmployeeExtendById(employeeid);
        }
        return EmployeeInfo.Name;
    }
    public string GetEmployeeDepartment(string employeeid)
    {
        if (String.IsNullOrEmpty(employeeid))
        {
            return string.Empty;
        }
        if (null == EmployeeInfo)
        {
            EmployeeInfo = new Lorrolio.CRMS.BLL.SystemSetting.Employee().GetEmployeeExtendById(employeeid);
        }
         if (EmployeeInfo.EmployeeId != employeeid)
        {
            EmployeeInfo = new Lorrolio.CRMS.BLL.SystemSetting.Employee().GetEmployeeExtendById(employeeid);
        }
        return EmployeeInfo.DepartText;
    }
    public string GetEmployeeJob(string employeeid)
    {
        if (String.IsNullOrEmpty(employeeid))
        {
            return string.Empty;
        }
        if (null == EmployeeInfo)
        {
            EmployeeInfo = new Lorrolio.CRMS.BLL.SystemSetting.Employee().GetEmployeeExtendById(employeeid);
        }
          if (EmployeeInfo.EmployeeId != employeeid)
        {
            EmployeeInfo = new Lorrolio.CRMS.BLL.SystemSetting.Employee().GetEmployeeExtendById(employeeid);
        }
        return EmployeeInfo.JobText;
    }
    #region IAssingCustomer
    
    /// <summary>
    /// Holds only the rows the user ticked, built by btnAssign_Click.
    /// </summary>
    protected DataTable List
    {
        get { return ViewState["CustList"] as DataTable ; }
        set { ViewState["CustList"] = value; }
    }
    protected DataTable DataSource
    {
        get { return ViewState["DataSource"] as DataTable; }
        set { ViewState["DataSource"] = value; }
    }
    public DataTable CustomerList()
    {
        return List;
    }
    #endregion
    protected void btnAssign_Click(object sender, EventArgs e)
    {
        string whr = string.Empty;
        foreach (GridViewRow gr in gvCustomer.Rows)
        {
            CheckBox ck = gr.FindControl("chkSelect") as CheckBox;
            if (null != ck)
                if (ck.Checked && ck.Enabled)

                {
                    // Builds an OR chain such as "CUST_KEY = 'k1' or CUST_KEY = 'k2' or ".
                    whr += " CUST_KEY = '" + gvCustomer.DataKeys[gr.RowIndex].Value + "' or ";
                }
        }
        if (!string.IsNullOrEmpty(whr))
        {
            // Trims the trailing "or". For example, the chain above becomes "CUST_KEY = 'k1' or
            // CUST_KEY = 'k2'".
            whr = whr.Trim().LastIndexOf("or") == whr.Trim().Length - 2 ? whr.Trim().Substring(0, whr.Trim().Length - 2) : whr.Trim();
        }
        if (string.IsNullOrEmpty(whr))
        {
            DisplayClientMessage("请选择要转移的客户!");
            return;
        }
        CustomerWhere = whr;
        DataTable dtCustomer = DataSource;
        DataRow[] dr = null ;
        if (dtCustomer != null)
        {
            // DataTable.Select evaluates the same condition against the cached page rows.
            dr  = dtCustomer.Select(whr);
        }
        if (dr  != null)
        {
            // Copy followed by Clear keeps the columns but drops the rows, so the ticked rows can
            // be added back with their values.
            DataTable dtCustomerNew= dtCustomer.Copy();
            dtCustomerNew.Rows.Clear();
            foreach (DataRow row in dr )
            {
                dtCustomerNew.Rows.Add(row.ItemArray);
            }
            List = dtCustomerNew;
        }
        if (List != null)
        {
            // Server.Transfer hands the request to AssignMiddle.aspx and ends processing on this
            // page.
            Server.Transfer("../CustomerManage/AssignMiddle.aspx?from=assign");
        }
    }
    public string CustomerWhere
    {
        get 
        {
            if (this.ViewState["CustWhere"] != null)
            {
                return this.ViewState["CustWhere"].ToString() ;
            }
            return string.Empty;
        }
        // Private setter, so only btnAssign_Click writes this value.
        private set
        {
            this.ViewState["CustWhere"] = value;
        }
    }
    public string FrontPageUrl 
    {
        get { return "../CustomerManage/TransferCustomer.aspx"; }
    }
}
