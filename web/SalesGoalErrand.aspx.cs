/*
 * Sales goal home page that, on first load, localizes the two options of rblSales and stores the
 * user's employee number in a hidden field. Users whom DepartmentSetBL does not report as
 * principal get the team option list hidden and a reduced spacer height.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL.SystemSetting;




public partial class SalesGoalErrand : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitMutilLanguage();

            hdnEmpNo.Value = UserInfo.EMP_EMP_NO;
            // The check uses the hidden field just filled, so the same value also reaches the
            // client.
            if (!dsbl.IsPincipal(hdnEmpNo.Value))
            {
                // 如果没有领导权限
                rblSales.Style.Add("display", "none");
                gray.Style.Add("height", "10");
            }
        }

    }

    private void InitMutilLanguage()
    {
        // Index 0 is the salesperson view and index 1 the team view; the list needs at least two
        // items.
        rblSales.Items[0].Text = GetMutillanguage("SalesGoalErrand_SalespersonProduction");
        rblSales.Items[1].Text = GetMutillanguage("SalesGoalErrand_TeamProduction");
    }

    DepartmentSetBL dsbl = new DepartmentSetBL();
}
