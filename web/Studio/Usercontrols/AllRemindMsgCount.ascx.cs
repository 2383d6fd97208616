/*
 * Shows a link to the reminder list with the total number of today's reminders for the current
 * employee, and hides the link when that total is zero. Page_Load calls DisplayStatistic, which
 * gets per-category statistics from SysRemind and adds them up.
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

public partial class Studio_Usercontrols_AllRemindMsgCount : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DisplayStatistic();
    }

    /// <summary>
    /// 显示统计信息
    /// </summary>
    protected void DisplayStatistic()
    {
        SysRemind msgFacade = new SysRemind();
        // The date passed is today with the time removed, obtained by going through the short date
        // string.
        DataSet ds = msgFacade.GetEmployeeMsgStatistic(GetCurrentEmployeeID(), Convert.ToDateTime(DateTime.Now.ToShortDateString()));

        int msgCountTotal = 0;
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            // Each row holds a NUMBERS count, and the total is their sum: rows of 2 and 3 give 5.
            msgCountTotal += Convert.ToInt32(row["NUMBERS"]);
        }

        if (msgCountTotal == 0)
        {
            this.hlRemindMsgCount.Visible = false;
            return;
        }

        this.hlRemindMsgCount.Target = "main";
        this.hlRemindMsgCount.NavigateUrl = this.Page.ResolveUrl("~/Studio/CareAndWake/RemindMsgList.aspx");
        this.hlRemindMsgCount.Text = string.Format("您当前共有提醒 {0}条", msgCountTotal);
        this.hlRemindMsgCount.Visible = true;
    }

    protected string GetCurrentEmployeeID()
    {
        // When the employee ID is null or empty, the lookup uses the literal ID "Admin".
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
