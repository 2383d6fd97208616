/*
 * Shows up to five plans or tasks of the current employee in Repeater1 when the user may view
 * them, and hides hf otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
public partial class Studio_Usercontrols_PlanOrTask : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding happens only on the first request; on postbacks the repeater's items come back
        // from view state.
        if (!this.IsPostBack)
        {
            if (Authorization.Validate(User_ID,Lorrolio.CRMS.Common.Function.TDD0010603 , Operate.view))///查看计划或任务
            {
                GetPlanList(5);
            }
            else
            {
                hf.Visible = false;
            }
        }

    }
    private void GetPlanList(int showNum)
    {
        string userId = this.UserInfo.EmployeeID;
        myTask mt = new myTask();
        MyTaskData mydd = new MyTaskData();

        // SearchPlanOrTask fills mydd, and its MY_TASK table is then bound.
        mt.SearchPlanOrTask(userId, showNum, mydd);
        Repeater1.DataSource = mydd.Tables["MY_TASK"];
        Repeater1.DataBind();
    }
}
