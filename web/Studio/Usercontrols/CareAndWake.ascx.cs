/*
 * Binds the current employee's reminder statistics for today to the rptMsgStatistic repeater, but
 * only when the user may view care and reminders.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Common;
public partial class Studio_Usercontrols_CareAndWake : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Authorization.Validate(User_ID,Lorrolio.CRMS.Common.Function.TDD0010602, Operate.view))///查看关怀与提醒
        {
            DisplayStatistic();
        }
    }

    /// <summary>
    /// 显示统计信息
    /// </summary>
    protected void DisplayStatistic()
    {
        SysRemind msgFacade = new SysRemind();
        // Today's date without the time is passed; an employee ID that is null or empty falls back
        // to "Admin" through GetCurrentEmployeeID.
        DataSet ds = msgFacade.GetEmployeeMsgStatistic(GetCurrentEmployeeID(), Convert.ToDateTime(DateTime.Now.ToShortDateString()));

        this.rptMsgStatistic.DataSource = ds;
        this.rptMsgStatistic.DataBind();
    }

    protected string GetCurrentEmployeeID()
    {
        if (!String.IsNullOrEmpty(UserInfo.EmployeeID))
        {
            return UserInfo.EmployeeID;
        }
        else
        {
            return "Admin";
        }
    }
}
