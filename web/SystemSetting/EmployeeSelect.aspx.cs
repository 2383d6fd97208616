/*
 * Provides an employee search and selection page that runs in several modes chosen by query
 * values. The filter inputs become a Hashtable keyed by "operator,column", which is saved in
 * ViewState. That table and a mode string taken from the Sales query value go to the business
 * layer, and the resulting table is bound to the grid and pager. Paging and rebinding reuse the
 * saved filter, not the current inputs. A selection returns either through the Choise row command,
 * which puts one employee in Session, or through btnOk, which returns the checked rows. Both paths
 * then close the dialog with returnValue 1.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

public class SystemSetting_EmployeeSelect : PageBase
{
    protected HtmlHead Head1;
    protected TextBox txtEmployeeName;
    protected DropDownList drpDepartment;
    protected DropDownList drpJob;
    protected DropDownList drpRole;
    protected TextBox txtPhone;
    protected TextBox txtPartPhone;
    protected DropDownList drpState;
    protected TextBox txtUserID;
    protected Button btnSearch;
    protected GridView gvEmployee;
    protected ValraLix.AspNetPager pagerEmp;
    protected Button btnOk;
    protected HtmlInputButton htmClose;
    protected HtmlInputHidden hidIds;
    protected HtmlInputHidden hidName;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            // With any query value, the checkbox column 0, column 3 and the OK and close buttons
            // are hidden and column 4 stays visible. With no query value, only column 4 is hidden.
            if (Request.QueryString.Count >= 1)
            {
                gvEmployee.Columns[0].Visible = false;
                gvEmployee.Columns[3].Visible = false;
                btnOk.Visible = false;
                htmClose.Visible = false;
            }
            else
            {
                gvEmployee.Columns[4].Visible = false;
            }
            // ReturnTable=true also counts as a query value, so this restores the multi-select
            // layout that the branch above just hid.
            if (Request.QueryString["ReturnTable"] == "true")
            {
                gvEmployee.Columns[0].Visible = true;
                gvEmployee.Columns[3].Visible = true;
                btnOk.Visible = true;
                htmClose.Visible = true;
                gvEmployee.Columns[4].Visible = false;
            }
            // Dropdowns are bound first because FilterData reads their SelectedValue to build the
            // initial search.
            this.BindingControl();
            FilterData();
        }
    }
    /// <summary>
    /// 根据DepttId取得部门名称
    /// </summary>
    /// <param name="DepartId"></param>
    /// <returns></returns>
    public string GetDepartName(string DepartId)
    {
        // Returns an empty string when the department lookup yields no rows; otherwise it returns
        // the department's DeptName.
        Department department = new Department();
        DepartmentData DeptData = department.GetDepartmentByDepartmentId(DepartId);
        if (DeptData.DepartmentTable.Rows.Count <= 0)
        {
            return "";
        }

        return DeptData.DeptName;
    }
    /// <summary>
    /// 绑定部门/角色/职位/用户状态下拉框
    /// </summary>
    public void BindingControl()
    {
        //部门
        UIHelper.BindCodesToDdl(this.drpDepartment, "DEPARTMENT", true);
        //角色
        RoleLogic _roleBL = RoleLogic.GetInstance();
        drpRole.DataTextField = "ur_desc";
        drpRole.DataValueField = "ur_id";
        drpRole.DataSource = _roleBL.GetRole();
        drpRole.DataBind();
        // The blank first entry carries the value "-1", and that value goes into the filter as-is
        // when no role is chosen.
        drpRole.Items.Insert(0, new ListItem("", "-1"));
        //职位
        UIHelper.BindCodesToDdl(this.drpJob, "emp_job_cd", true);
        //用户状态
        UIHelper.BindCodesToDdl(this.drpState, "USER_STATE_CD", true);
    }
    protected void pagerEmp_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager counts pages from 1 and GridView.PageIndex from 0, so pager page 3 shows grid
        // page index 2.
        this.pagerEmp.CurrentPageIndex = e.NewPageIndex;
        this.gvEmployee.PageIndex = e.NewPageIndex - 1;
        string deptCode = this.drpDepartment.SelectedValue.Trim();

        // Uses the filter saved by the last search, so changing the inputs without clicking search
        // does not affect paging. If no search has been saved, the grid is left unchanged.
        Hashtable htable = (Hashtable)ViewState["Parms"];
        if (htable != null)
        {
            Employee Empmp = new Employee();
            DataTable dt = null;
            // The Sales value is passed through as the search mode; a missing or unrecognised
            // value searches with "false".
            switch (Request.QueryString["Sales"])
            {
                case "Auditing":
                    {
                        dt = Empmp.SearchEmployee(htable, "Auditing");
                        this.DataBindingGridView(dt);
                        break;
                    }
                case "Approve":
                    {
                        dt = Empmp.SearchEmployee(htable, "Approve");
                        this.DataBindingGridView(dt);
                        break;
                    }
                case "Service":
                    {
                        dt = Empmp.SearchEmployee(htable, "Service");
                        this.DataBindingGridView(dt);
                        break;
                    }
                case "true":
                    {
                        dt = Empmp.SearchEmployee(htable, "true");
                        this.DataBindingGridView(dt);
                        break;
                    }
                case "Login":
                    {
                        dt = Empmp.SearchEmployee(htable, "Login");
                        this.DataBindingGridView(dt);
                        break;
                    }
                default:
                    {
                        dt = Empmp.SearchEmployee(htable, "false");
                        this.DataBindingGridView(dt);
                        break;
                    }
            }
        }

    }


    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Repeats the saved search through the SearchEmployee overload that takes no mode
        // argument.
        RebindGridView();
    }

    #region "人员查询相关"
    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        FilterData();
    }
    /// <summary>
    /// 过滤数据
    /// </summary>
    private void FilterData()
    {
        // Like-entries get a trailing %, so the inputs act as prefix matches: "ab" becomes "ab%"
        // and an empty box becomes "%". Equality entries carry the raw text or selected value,
        // even when empty.
        Hashtable htable = new Hashtable();
        htable.Add("like,emp_name", this.txtEmployeeName.Text.Trim() + "%");
        htable.Add("like,user_id", this.txtUserID.Text.Trim() + "%");
        htable.Add("=,emp_phone_no", this.txtPhone.Text.Trim());
        htable.Add("=,emp_phone_ext", this.txtPartPhone.Text.Trim());
        htable.Add("=,emp_dept_no", this.drpDepartment.SelectedValue);
        htable.Add("=,emp_job_cd", this.drpJob.SelectedValue);
        htable.Add("=,user_role_id", this.drpRole.SelectedValue);
        htable.Add("=,user_state_cd", this.drpState.SelectedValue);
        // Saved so that paging, FilterData(bool) and RebindGridView can repeat this exact search
        // without rereading the inputs.
        ViewState["Parms"] = htable;
        // A new search always starts at the first page, which is grid index 0 and pager index 1.
        this.gvEmployee.PageIndex = 0;
        this.pagerEmp.CurrentPageIndex = 1;
        Employee _empBL = new Employee();
        DataTable dt = null;
        switch (Request.QueryString["Sales"])
        {
            case "true":
                {
                    dt = _empBL.SearchEmployee(htable, "true");
                    this.DataBindingGridView(dt);
                    break;
                }
            case "Login":
                {
                    dt = _empBL.SearchEmployee(htable, "Login");
                    this.DataBindingGridView(dt);
                    break;
                }
            case "Auditing":
                {
                    dt = _empBL.SearchEmployee(htable, "Auditing");
                    this.DataBindingGridView(dt);
                    break;
                }
            case "Approve":
                {
                    dt = _empBL.SearchEmployee(htable, "Approve");
                    this.DataBindingGridView(dt);
                    break;
                }
            case "Service":
                {
                    dt = _empBL.SearchEmployee(htable, "Service");
                    this.DataBindingGridView(dt);
                    break;
                }
            default:
                {
                    dt = _empBL.SearchEmployee(htable, "false");
                    this.DataBindingGridView(dt);
                    break;
                }
        }
    }

    /// <summary>
    /// 过滤数据
    /// </summary>
    private void FilterData(bool isPager)
    {
        // Reads only the filter saved in ViewState, so a search must have run earlier in the
        // page's life.
        Hashtable htable = (Hashtable)ViewState["Parms"];
        Employee _empBL = new Employee();
        DataTable dt = null;
        switch (Request.QueryString["Sales"])
        {
            case "true":
                {
                    dt = _empBL.SearchEmployee(htable, "true");
                    this.DataBindingGridView(dt);
                    break;
                }
            case "Login":
                {
                    dt = _empBL.SearchEmployee(htable, "Login");
                    this.DataBindingGridView(dt);
                    break;
                }
            case "Auditing":
                {
                    dt = _empBL.SearchEmployee(htable, "Auditing");
                    this.DataBindingGridView(dt);
                    break;
                }
            case "Approve":
                {
                    dt = _empBL.SearchEmployee(htable, "Approve");
                    this.DataBindingGridView(dt);
                    break;
                }
            default:
                {
                    dt = _empBL.SearchEmployee(htable, "false");
                    this.DataBindingGridView(dt);
                    break;
                }
        }
    }
    /// <summary>
    /// 重新绑定GRIDVIEW
    /// </summary>
    private void RebindGridView()
    {
        // The value is null until a search has run, and in that case nothing is rebound.
        Hashtable htable = (Hashtable)ViewState["Parms"];
        if (htable != null)
        {
            Employee _empBL = new Employee();
            DataTable dt = _empBL.SearchEmployee(htable);
            this.DataBindingGridView(dt);
        }
    }

    /// <summary>
    /// GridView数据绑定
    /// </summary>
    /// <param name="dt"></param>
    private void DataBindingGridView(DataTable dt)
    {
        gvEmployee.DataSource = dt;
        gvEmployee.DataBind();
        // The whole result is loaded and the pager is given the full row count and the grid's page
        // size. For example, 45 rows at a page size of 20 give the text "共 45 项数据/共 3 页" when the
        // grid pages.
        pagerEmp.PageSize = gvEmployee.PageSize;
        pagerEmp.RecordCount = dt.Rows.Count;
        pagerEmp.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", dt.Rows.Count, gvEmployee.PageCount);
    }
    #endregion
    protected void gvEmployee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Choise")
        {
            // The command argument is the employee number. The extended record goes to
            // Session["EmployeeExtend"] for the calling window before the dialog closes.
            string empNo = e.CommandArgument as string;
            if (empNo != null)
            {
                Session["EmployeeExtend"] = new Employee().GetEmployeeExtendById(empNo);
                this.ExecuteClientFunction("window.returnValue=1;window.close()");
            }
        }
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        // Without ReturnTable=true, checked rows are appended to the hidden fields with a trailing
        // comma, so two picks give "key1,key2,". The startup script then sets returnValue and
        // calls returnWin in the page.
        if (Request.QueryString["ReturnTable"] != "true")
        {
            foreach (GridViewRow row in this.gvEmployee.Rows)
            {
                CheckBox ckb = (CheckBox)row.FindControl("ckbSelect");
                if (ckb.Checked)
                {
                    // Cell 2 holds the employee key and cell 3 the name. These positions must
                    // match the grid's column layout.
                    string employeeKey = row.Cells[2].Text.Trim();
                    hidIds.Value += employeeKey + ",";
                    string employeeName = row.Cells[3].Text;
                    hidName.Value += employeeName + ",";


                }
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<script language=\"javascript\" type=\"text/javascript\">window.returnValue=1;returnWin()</script>");
            Page.ClientScript.RegisterStartupScript(typeof(string), "returnValue", sb.ToString());
            return;
        }

        // In ReturnTable mode the selection goes back as a two-column table in
        // SessionState["employees"] instead of the hidden fields.
        DataTable dtEmployee = new DataTable();
        dtEmployee.Columns.Add("employeeKey", typeof(string));
        dtEmployee.Columns.Add("employeeName", typeof(string));

        foreach (GridViewRow row in this.gvEmployee.Rows)
        {
            CheckBox ckb = (CheckBox)row.FindControl("ckbSelect");
            if (ckb.Checked)
            {
                DataRow dr = dtEmployee.NewRow();
                dr["employeeKey"] = row.Cells[2].Text.Trim();
                dr["employeeName"] = row.Cells[3].Text;
                dtEmployee.Rows.Add(dr);
            }
        }
        this.SessionState["employees"] = dtEmployee;
        Page.ClientScript.RegisterStartupScript(typeof(string), "returnValue", "<script>window.returnValue=1;window.close();</script>");
    }
}
