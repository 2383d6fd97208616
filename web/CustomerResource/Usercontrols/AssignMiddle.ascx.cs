/*
 * Shows a grid of customers to assign and lets the user pick an employee to assign them to. The
 * host sets DataSource and CustomerWhere, then calls GridDataBind. The search button copies the
 * employee held in Session["EmployeeExtend"] into the hidden id box and the name box. The OK
 * button assigns every customer matched by CustomerWhere to that id. It then writes the employee's
 * name into grid column 4 and keeps it in ViewState["one"], so Page_Load can repaint that column
 * on later postbacks. An SMS is also sent when the page was first opened with a "from" query
 * value.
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
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketAnalysis.Marketing;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.SMSService;

public partial class CustomerResource_Usercontrols_AssignMiddle : UserControlBase
{
    #region  变量
    /// <summary>
    /// Static, so one value is shared by every instance of this control in the application domain.
    /// GetEmployeeName uses it as a one-entry cache keyed by employee id.
    /// </summary>
    private static EmployeeExtend EmployeeInfo = null;
    #endregion

    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser requests the
        // page again instead of reusing a cached copy.
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["from"] != null)
            {
                // Kept in view state because btnOk_Click runs on a postback and needs it to decide
                // whether to send the SMS.
                ViewState["from"] = Request.QueryString["from"].ToString();
            }
            // On the first request the grid binds whatever DataSource has been assigned by this
            // point.
            this.GridDataBind();
        }

        //当删除联系人的时候，在回退的时候，相关联的客户名称显示不为空，这样需要重新刷新一下
        if (this.ViewState["one"] != null)
        {
            // Runs on postbacks too. Column 4 is the cell btnOk_Click fills with the assigned
            // employee's name, and it is reset here from the saved name.
            for (int i = 0; i < gvCustomer.Rows.Count; i++)
            {
                this.gvCustomer.Rows[i].Cells[4].Text = this.ViewState["one"].ToString();
            }
        }

    }
    #endregion

    #region  属性

    /// <summary>
    /// 员工搜索按钮
    /// </summary>
    public ImageButton SelectEmployee
    {
        get
        {
            return this.ibtnSearchEmp;
        }
    }

    public Object DataSource
    {
        get
        {
            return this.gvCustomer.DataSource;
        }
        set
        {
            this.gvCustomer.DataSource = value;
        }
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    public void GridDataBind()
    {
        this.gvCustomer.DataBind();
    }
    
    public string Text
    {
        get
        {
            return this.Label1.Text;
        }
        set
        {
            this.Label1.Text = value;
        }
    }

    public string CustomerWhere
    {
        get
        {
            // Stored in view state so the filter set by the host survives until the OK postback.
            // When it was never set, an empty string is returned and passed as is to
            // AssignCustomer.
            if (ViewState["CustWhere"] != null)
            {
                return ViewState["CustWhere"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            ViewState["CustWhere"] = value;
        }
    }

    #endregion
    #region  事件
    /// <summary>
    /// 确认按钮的事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// 主要显示分配成功或失败的提示
    protected void btnOk_Click(object sender, EventArgs e)
    {
        //修改客户为已分配客户
        Customer custBLL = new Customer();
        // The assignment records the current user as operator and the local time as "yyyy-MM-dd
        // HH:mm:ss", so 2:05:09 PM appears as 14:05:09.
        if (custBLL.AssignCustomer(CustomerWhere, txtEmpId.Value, UserInfo.EmployeeID, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")))
        {
            // The displayed name comes from the session employee chosen through the search button,
            // not from txtEmpId. If the session holds none, the loop does not run and
            // ViewState["one"] stays unset.
            EmployeeExtend employee = Session["EmployeeExtend"] as EmployeeExtend;
            for (int i = 0; employee != null && i < gvCustomer.Rows.Count; i++)
            {
                this.gvCustomer.Rows[i].Cells[4].Text = employee.Name;
                this.ViewState["one"] = employee.Name;
            }

            DisplayClientMessage(@"分配成功！");


            // The SMS goes out only when the page was first loaded with a "from" query value.
            if (this.ViewState["from"]!=null)
            {
                SMSServiceBLL sms = new SMSServiceBLL();
                sms.AssignSendsfun(CustomerWhere, txtEmpId.Value, UserInfo.EmployeeID,this.ViewState["from"].ToString());
            }
            //刷新屏幕
            Page.ClientScript.RegisterStartupScript(this.GetType(), "", @"<script>" + SessionState["ZYFP"].ToString() + @"</script>");
        }
        else
        {
            DisplayClientMessage("分配失败！");//错误提示
        }

    }

    #endregion

    #region  方法
    /// <summary>
    /// 给控件填充值
    /// </summary>
    protected void SetContorl()
    {
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend employee = Session["EmployeeExtend"] as EmployeeExtend;
            // The hidden txtEmpId is the value btnOk_Click passes as the target employee. When the
            // session has no employee, both boxes keep their current values.
            this.txtEmpId.Value = employee.EmployeeId;
            this.txtEmployee.Text = employee.Name;
        }
    }
    #endregion

    protected void ibtnSearchEmp_Click(object sender, ImageClickEventArgs e)
    {
        SetContorl();
    }

    public Button ReturnButton
    {
        get
        {
            return this.btnReturn;
        }
    }

    public string GetLinkManByCustomer(string custKey)
    {
        // Returns an empty string for a null or empty key, or when no contact rows come back.
        // Otherwise it returns the CCM_NAME of the first row only.
        if(string.IsNullOrEmpty(custKey))
            return string.Empty;

        LinkMan linkMan = new Lorrolio.CRMS.BLL.CustomerResource.ContactMan.LinkMan();
        DataTable dt = linkMan.GetByCustKey(custKey).Tables[0];
        if (dt.Rows.Count == 0)
            return string.Empty;

        return dt.Rows[0]["CCM_NAME"].ToString();

    }

    public string GetEmployeeName(string employeeid)
    {
        if (string.IsNullOrEmpty(employeeid))
        {
            return string.Empty;
        }
        EmployeeExtend info = EmployeeInfo;
        // A cache hit needs the same id as the last lookup. Any other id queries again and
        // replaces the cached entry, so the sequence A, B, A makes three lookups.
        if (info == null || info.EmployeeId != employeeid)
        {
            info = new Employee().GetEmployeeExtendById(employeeid);
            EmployeeInfo = info;
        }
        return info.Name;
    }
}
