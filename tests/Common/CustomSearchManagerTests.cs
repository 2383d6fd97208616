/*
 * Seeds saved queries for an unused module ID and checks how CustomSearchManager.BindDrpSearch
 * fills and selects a drop-down for one employee. The list holds a blank first item, the system
 * queries and the employee's own queries, and leaves out another employee's. The employee's
 * default is picked unless a query value is passed.
 */
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    [Collection("site")]
    public class CustomSearchManagerTests
    {
        [Fact]
        public void SavedQueryList_SelectsTheEmployeesDefaultUnlessOneIsChosen()
        {
            // Module 9901 is not used by the program: one system query, one of the employee's own (his default), one of another employee.
            SqlHelper db = SqlHelper.GetInstance();
            // Deletes the relation rows before the queries they point at, so every run starts from
            // the same three rows.
            db.ExecuteNonquery("DELETE FROM EMPLOYEE_QUERY_REL WHERE EQR_ModuleID = 9901");
            db.ExecuteNonquery("DELETE FROM USER_QUERY WHERE UQ_ModuleID = 9901");
            db.ExecuteNonquery("INSERT INTO USER_QUERY (UQ_ModuleID, UQ_QueryName, EMP_NO, UQ_SystemFg) VALUES (9901, N'LoginPage_Button_Login', NULL, 1)");
            db.ExecuteNonquery("INSERT INTO USER_QUERY (UQ_ModuleID, UQ_QueryName, EMP_NO, UQ_SystemFg) VALUES (9901, N'mine', N'EMP900001', 0)");
            db.ExecuteNonquery("INSERT INTO USER_QUERY (UQ_ModuleID, UQ_QueryName, EMP_NO, UQ_SystemFg) VALUES (9901, N'theirs', N'EMP900002', 0)");
            // The subquery fetches the ID the database gave the mine row, so the default link
            // needs no hard-coded ID.
            db.ExecuteNonqueryWithParam("INSERT INTO EMPLOYEE_QUERY_REL (EQR_EmpNo, EQR_ModuleID, EQR_QueryID, EQR_DefaultFg) SELECT N'EMP900001', 9901, UQ_QueryID, 1 FROM USER_QUERY WHERE UQ_ModuleID = 9901 AND UQ_QueryName = @n", new SqlParameter("@n", "mine"));

            EMPLOYEE user = new EMPLOYEE();
            user.EMP_EMP_NO = "EMP900001";
            DropDownList drp = new DropDownList();
            // null passes no chosen query, so the employee's default is selected.
            CustomSearchManager.BindDrpSearch(user, 9901, null, drp);

            // An empty choice, then the system query (its name is a language key) and the employee's own.
            Assert.Equal(3, drp.Items.Count);
            Assert.Equal("", drp.Items[0].Text);
            Assert.Equal("登录", drp.Items[1].Text);
            Assert.Equal("mine", drp.Items[2].Text);
            Assert.Equal("mine", drp.SelectedItem.Text);

            // Passing the system item's value selects it instead of the default.
            CustomSearchManager.BindDrpSearch(user, 9901, drp.Items[1].Value, drp);
            Assert.Equal("登录", drp.SelectedItem.Text);
        }
    }
}
