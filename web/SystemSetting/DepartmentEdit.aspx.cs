/*
 * Edits or creates one department in a form. On the first request the query string picks edit or
 * new mode, fills the text boxes and stores the mode in ViewState. The save button then builds a
 * department from the boxes and sends it to the business layer to update or insert. The mode and
 * deptId fields last only one request, so the ViewState copy is what carries the choice to the
 * postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_DepartmentEdit : PageBase
{
    /// <summary>
    /// Set from the query string on the first request only ("1" new, "2" edit), so it is empty
    /// again on every postback.
    /// </summary>
    string mode = string.Empty;

    string deptId = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // With no query string nothing is stored in ViewState, so a later save writes nothing.
            if (Request.QueryString.Count == 0)
            {
                return;
            }

            // Two parameters mean edit: the department is loaded by deptId and shown in the form.
            if (Request.QueryString.Count == 2)
            {
                deptId = Request.QueryString["deptId"];
                mode = Request.QueryString["mode"];

                Department deptBll = new Department();
                DepartmentData dept = deptBll.GetDepartmentByDepartmentId(deptId);

                Header.Title = GetMessageByKey("DEPT_TITEL_EDIT");
                // Kept in ViewState so btnSave_Click can tell update from insert after the
                // postback.
                ViewState["mode"] = mode;

                BindControl(dept);
            }

            if (Request.QueryString.Count == 1)
            {
                mode = Request.QueryString["mode"];
                Header.Title = GetMessageByKey("DEPT_TITEL_NEW");
                ViewState["mode"] = mode;

                // In new mode the creator is the current user and the create date is today.
                txtCreateBy.Text = base.User_ID;
                txtCreateDt.Text = System.DateTime.Now.ToShortDateString();
            }

        }
    }

    private void BindControl(DepartmentData dept)
    {
        // Reads the mode field, so Page_Load must set it before calling; in edit mode the
        // department number box is locked.
        if (mode == "2")
        {
            txtDeptNo.Enabled = false;
        }

        txtDeptNo.Text = ObjectToString(dept.DeptNo);
        txtDeptName.Text = ObjectToString(dept.DeptName);
        txtCreateBy.Text = ObjectToString(dept.DeptCreateBy);
        txtCreateDt.Text = ObjectToString(dept.DeptCreateDt);
        txtModiBy.Text = ObjectToString(dept.DeptLstMaintBy);
        txtModiDt.Text = ObjectToString(dept.DeptLstMaintDt);
        txtDesc.Text = ObjectToString(dept.DeptDesc);

        txtModiDt.ReadOnly = true;
        txtCreateDt.ReadOnly = true;
    }

    public string ObjectToString(object o)
    {
        // Maps both database nulls and null references to an empty string; other values use their
        // own ToString.
        if (o is System.DBNull || o == null)
            return "";
        else
            return o.ToString();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        DepartmentData dept = new DepartmentData();

        dept.NewRow();

        dept.DeptNo = this.txtDeptNo.Text;
        dept.DeptName = this.txtDeptName.Text;
        dept.DeptDesc = this.txtDesc.Text;
        dept.DeptCreateBy = this.txtCreateBy.Text;
        dept.DeptLstMaintBy = this.txtModiBy.Text;

        Department deptBll = new Department();

        // A missing mode, as when the page was opened without a query string, skips both branches
        // and saves nothing.
        if (ViewState["mode"] != null)
        {
            if (ViewState["mode"].ToString().ToLower() == "2")
            {
                bool isSuccess = deptBll.UpdateDepartment(dept);

                if (isSuccess)
                {
                    // On success a script is written into the response that closes the browser
                    // window.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("<script language=\"javascript\" type=\"text/javascript\">");
                    sb.Append("window.execScript('window.close()');</script>");
                    Response.Write(sb.ToString());
                }
                else
                {
                    // On failure the window stays open and the message for key INFOR_0010 is
                    // shown.
                    DisplayClientMessageByKey(string.Format("INFOR_0010", ""));
                }
            }

            if (ViewState["mode"].ToString().ToLower() == "1")
            {
                bool isSuccess = deptBll.InsertDepartment(dept);

                if (isSuccess)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("<script language=\"javascript\" type=\"text/javascript\">");
                    sb.Append("window.execScript('window.close()');</script>");
                    Response.Write(sb.ToString());
                }
                else
                {
                    DisplayClientMessageByKey(string.Format("INFOR_0008", ""));
                }
            }
        }
    }
}
