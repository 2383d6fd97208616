/*
 * Loads one department by the deptId query value into a field read through a property, then sets
 * the modify button to open the edit page in a modal dialog for that department's number and close
 * this window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_DepartmentView : System.Web.UI.Page
{
    #region IsPostback
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // A first request with no query string stops here, so no department is loaded and the
            // button gets no handler.
            if (Request.QueryString.Count == 0)
            {
                return;
            }

            this.Header.Title = "部门详细";
        }
        string deptId = Request.QueryString["deptId"];
        Department department = new Department();
        // This also runs on every postback, so the department is fetched again each time.
        this.dataSourceDept = department.GetDepartmentByDepartmentId(deptId);
        this.btnModify.Attributes["onclick"] = "javascript:window.showModalDialog('DepartmentEdit.aspx?deptId=" + this.ObjectToString(DepatmentDataById.DeptNo) + "&mode=2','','dialogWidth:560px,dialogHeight:100px');window.close();";
    }
    #endregion

    #region var
    DepartmentData dataSourceDept;
    #endregion

    #region 外围变量
    public DepartmentData DepatmentDataById
    {
        get { return this.dataSourceDept; }
    }

    #endregion

    #region objectToString
    public string ObjectToString(object o)
    {
        // Database nulls and null references both become an empty string, so the edit URL gets an
        // empty deptId.
        if (o is DBNull || o == null)
        {
            return "";
        }
        return o.ToString();
    }
    #endregion
}
