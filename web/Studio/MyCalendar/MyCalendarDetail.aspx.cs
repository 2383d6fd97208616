/*
 * Shows one calendar entry's date, title and content in a popup window. It first checks that the
 * user may view personal schedules, then that the user owns the entry. If either check fails, it
 * shows a permission message and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Common;

public partial class Studio_MyCalendar_MyCalendarDetail : PageBase
{
	protected void Page_Load(object sender, EventArgs e)
	{
		// An expiry of -1 marks the response as already expired, so the browser fetches the
		// details fresh each time.
		Response.Expires = -1;
		//权限判读
		AuthorizationReview(Function.MYSTUDIO_PERSONAL_SCHEDULE);
		// When view permission is missing, a startup script closes the window, and the return
		// skips loading any entry.
		if (!Authorization.Validate(this.User_ID, Function.MYSTUDIO_PERSONAL_SCHEDULE, Operate.VIEW))
		{
			this.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
			this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
			return;

		}
		else if (Request.QueryString["id"].ToString() != "")
		{
			GetDetailByCalendarId(Int32.Parse(Request.QueryString["id"].ToString()));
		}
	}

	/// <summary>
	/// 带出日历详细信息
	/// </summary>
	/// <param name="id">日历,主键id</param>
	public void GetDetailByCalendarId(int id)
	{
		MyCalendar mycalendar = new MyCalendar();
		MyCalendarData myCalendarData = new MyCalendarData();
		myCalendarData = mycalendar.GetRealByCalendarId(id);

		// Only the first row of the MY_CALENDAR table is read.
		DataRow dr = myCalendarData.Tables["MY_CALENDAR"].Rows[0];
		// Both employee numbers are trimmed so padded stored values still match; a mismatch closes
		// the window before any label is filled.
		if (dr["MC_EMP_NO"].ToString().Trim() != this.UserInfo.EmployeeID.Trim())
		{
			this.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
			this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
			return;
		}

		// Each column is shown through ToString, so a DBNull value appears as empty text.
		this.lblCalendarDate.Text = dr["MC_DT"].ToString();
		this.lblTitle.Text = dr["MC_TITLE"].ToString();
		this.lblContent.Text = dr["MC_CONTENT"].ToString();
	}
}
