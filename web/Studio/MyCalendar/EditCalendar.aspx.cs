/*
 * Edits one calendar memo whose key arrives as the id query value. The first load fills the hour
 * and minute lists. GetDetailByCalendarId then checks that the memo belongs to the current
 * employee and copies its date, title, content, hour and minute into the form. Saving rereads the
 * stored memo, repeats the ownership check and sends a newly built MY_CALENDAR row with the same
 * key to UpdateCalendar. On success it sets window.returnValue to true, shows a message and closes
 * the window.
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

public partial class Studio_MyCalendar_EditCalendar : PageBase
{
	#region 页面初始载入
	protected void Page_Load(object sender, EventArgs e)
	{
		//权限判读
		AuthorizationReview(Function.MYSTUDIO_PERSONAL_SCHEDULE);
		if (!Authorization.Validate(this.User_ID, Function.MYSTUDIO_PERSONAL_SCHEDULE, Operate.UPDATE))
		{
			this.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
			this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
			return;
		}
		// Expects an id query value that parses as an int. TimeDDLBind must run before the memo
		// loads, because hour and minute are selected among those items.
		if (!this.Page.IsPostBack && Request.QueryString["id"].ToString() != "")
		{
			TimeDDLBind();
			GetDetailByCalendarId(Int32.Parse(Request.QueryString["id"].ToString()));
		}
		btnSave.Attributes.Add("onclick", "javascript:return FormCheck();");
	}

	private void TimeDDLBind()
	{
		// Clearing first keeps a repeated bind from duplicating the 24 hours and 60 minutes.
		ddlHour.Items.Clear();
		ddlMinite.Items.Clear();
		for (int i = 0; i < 24; i++)
		{
			ddlHour.Items.Add(converNum(i));
		}
		for (int i = 0; i < 60; i++)
		{
			ddlMinite.Items.Add(i.ToString());
		}
	}

	private string converNum(int i)
	{
		string strNumber = "";
		if (i < 10 && i >= 0)
		{
			strNumber = "0" + i.ToString();
		}
		else
		{
			strNumber = i.ToString();
		}

		return strNumber;
	}

	//================================================================贷出要修改的日程备忘录交易信息
	private void GetDetailByCalendarId(int id)
	{
		MyCalendar mycalendar = new MyCalendar();
		MyCalendarData myCalendarData = new MyCalendarData();
		myCalendarData = mycalendar.GetRealByCalendarId(id);

		// Takes the first row found. A memo of another owner gets a message and a close script,
		// and the form stays empty.
		DataRow dr = myCalendarData.Tables["MY_CALENDAR"].Rows[0];
		if (dr["MC_EMP_NO"].ToString().Trim() != this.UserInfo.EmployeeID.Trim())
		{
			this.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
			this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
			return;
		}
		// Only the date part goes into the text box; the time is shown through the two lists
		// below.
		this.txtDate.Value = (DateTime.Parse (dr["MC_DT"].ToString())).Date.ToShortDateString(); 
		this.txtTheme.Text = dr["MC_TITLE"].ToString();
		this.txtContent.Text = dr["MC_CONTENT"].ToString();

		for (int i = 0; i < ddlHour.Items.Count; i++)
		{
			// Hour items are zero-padded and Hour is not, so both forms are tried. Hour 7 gives
			// "7" (no match), then "07", which matches the eighth item; hour 15 matches "15"
			// directly.
			if (ddlHour.Items[i].Value.Trim() == DateTime.Parse(dr["MC_DT"].ToString()).Hour.ToString()
				|| ddlHour.Items[i].Value.Trim() == "0" + DateTime.Parse(dr["MC_DT"].ToString()).Hour.ToString()
			)
			{
				ddlHour.Items[i].Selected = true;
			}
		}

		for (int i = 0; i < ddlMinite.Items.Count; i++)
		{
			// Minute items are unpadded, so minute 5 matches item "5" directly.
			if (ddlMinite.Items[i].Value.Trim() == DateTime.Parse(dr["MC_DT"].ToString()).Minute.ToString())
			{
				ddlMinite.Items[i].Selected = true;
			}
		}
	}
	#endregion
	#region 保存修改后信息
	protected void btnSave_Click(object sender, EventArgs e)
	{
		string empNo = this.UserInfo.EmployeeID;
		MyCalendarData myCalendarData = new MyCalendarData();
		MyCalendar mycalendar = new MyCalendar();
		MyCalendarData existingData = mycalendar.GetRealByCalendarId(Int32.Parse(Request.QueryString["id"].ToString()));
		// The id is read from the query again here, so ownership is rechecked: a missing row or
		// another owner stops before any update.
		if (existingData.Tables["MY_CALENDAR"].Rows.Count == 0
			|| existingData.Tables["MY_CALENDAR"].Rows[0]["MC_EMP_NO"].ToString().Trim() != empNo.Trim())
		{
			this.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
			return;
		}
		
		DataRow dr = myCalendarData.Tables["MY_CALENDAR"].NewRow();
		DateTime date = DateTime.Parse(this.txtDate.Value.Trim() + " " + this.ddlHour.SelectedValue.ToString() + ":" + this.ddlMinite.SelectedValue.ToString());

		dr["MC_DT"] = date;
		dr["MC_TITLE"] = UIHelper.CorrectText(txtTheme.Text.Trim());
		dr["MC_LST_MAINT_DT"] = System.DateTime.Now;
		dr["MC_CONTENT"] = UIHelper.CorrectText(txtContent.Text.Trim());
		dr["MC_EMP_NO"] = empNo;
		// MC_KEY from the query picks the stored memo that UpdateCalendar changes; MC_CREATE_DT is
		// left unset in this row.
		dr["MC_KEY"] = Request.QueryString["id"].ToString();
		myCalendarData.Tables["MY_CALENDAR"].Rows.Add(dr);
		
		try
		{
			mycalendar.UpdateCalendar(myCalendarData);
			this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
			this.DisplayClientMessage(string.Format ( Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS") ,"日程备忘录" ));
			this.Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
		}
		catch (Exception ex)
		{
			if (ExceptionManager.HandleException(ex, "CRMS"))
			{
				throw;
			}
		}
	}
	#endregion
	#region 返回

	/// <summary>
	/// 返回操作界面
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void btnCancel_Click(object sender, EventArgs e)
	{
		this.Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
	}
	#endregion
}
