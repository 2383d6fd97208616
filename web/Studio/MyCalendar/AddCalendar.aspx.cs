/*
 * Lets the signed-in employee add a calendar memo for one day. The first load checks rights,
 * stores the starting day in ViewState["initDay"], fills the hour and minute lists, and initPage
 * copies that day into the date box. Saving joins the date box with the chosen hour and minute,
 * stores one MY_CALENDAR row through AddCalendar and resets the form. A flag query value marks the
 * page as opened from CalendarList. It then shows the gray layer and goes back to that list
 * instead of closing its window.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Common;

public partial class MyStudio_MyCalendar_AddCalendar : PageBase
{
	protected void Page_Load(object sender, EventArgs e)
	{
		//权限判读
		AuthorizationReview(Function.MYSTUDIO_PERSONAL_SCHEDULE);
		// Runs on every request, postbacks included, so a user without SELECT rights never reaches
		// the save handler. The reply is plain text when flag is set and a close script otherwise.
		if (!Authorization.Validate(this.User_ID, Function.MYSTUDIO_PERSONAL_SCHEDULE, Operate.SELECT))
		{
			this.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
			if (Request.QueryString["flag"] != null)
			{
				Response.Write("无权操作!");
			}
			else
			{
				this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
			}
			return;
		}
		if (!this.Page.IsPostBack)
		{
			// Set only on first load; ViewState keeps it across postbacks for initPage. All three
			// query values must be present and non-blank, else today's short date stays; year=Y,
			// month=M, day=D gives "Y-M-D".
			this.ViewState["initDay"] = DateTime.Now.ToShortDateString();
			if (Request.QueryString["year"] != null
				&& Request.QueryString["month"] != null
				&& Request.QueryString["day"] != null
				&& Request.QueryString["year"].Trim() != ""
				&& Request.QueryString["month"].Trim() != ""
				&& Request.QueryString["day"].Trim() != ""
			)
			{
				this.ViewState["initDay"] = Request.QueryString["year"].Trim() + "-" + Request.QueryString["month"].Trim() + "-" + Request.QueryString["day"].Trim();
			}
			TimeDDLBind();
			initPage();
			lblMsg.Text = string.Empty;
		}

		btnSave.Attributes.Add("onclick", "return FormCheck();");

		if (Request.QueryString["flag"] != null)
		{
			showGrayDiv.Visible = true;//灰掉层
		}
		else
		{
			showGrayDiv.Visible = false;//灰掉层
		}
	}

	//================================================================二级下拉绑定小时,分钟 
	private void TimeDDLBind()
	{
		for (int i = 0; i < 24; i++)
		{
			ddlHour.Items.Add(converNum(i));
		}

		for (int i = 0; i < 60; i++)
		{
			ddlMinite.Items.Add(i.ToString());
		}

		// Hours are padded by converNum and minutes are not, so index 8 is "08" and index 30 is
		// "30": a new memo defaults to 08:30.
		ddlHour.Items[8].Selected = true;
		ddlMinite.Items[30].Selected = true;
	}

	//================================================================转换个位数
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

	//================================================================保存添加的日历
	protected void btnSave_Click(object sender, EventArgs e)
	{
		string empNo = this.UserInfo.EmployeeID;
		MyCalendarData myCalendarData = new MyCalendarData();
		MyCalendar mycalendar = new MyCalendar();

		DataRow dr = myCalendarData.Tables["MY_CALENDAR"].NewRow();
		// Joined as "<date> HH:m" and parsed with the current culture; text that does not parse
		// throws here, before the try block.
		DateTime date = DateTime.Parse(this.txtDate.Value.Trim() + " " + this.ddlHour.SelectedValue.ToString() + ":" + this.ddlMinite.SelectedValue.ToString());

		dr["MC_DT"] = date;
		dr["MC_CREATE_DT"] = System.DateTime.Now;
		dr["MC_TITLE"] = UIHelper.CorrectText(txtTheme.Text.Trim());
		dr["MC_CONTENT"] = UIHelper.CorrectText(txtContent.Text.Trim());
		dr["MC_EMP_NO"] = empNo;
		myCalendarData.Tables["MY_CALENDAR"].Rows.Add(dr);

		try
		{
			if (Request.QueryString["flag"] == null)
			{
				mycalendar.AddCalendar(myCalendarData);								
				this.ExecuteClientFunction("AddContinueConfirm2('日程备忘',5)");
				initPage();
			}
			else
			{
				mycalendar.AddCalendar(myCalendarData);
				string returnPage = "";//返回的页面
				// Without a year value, today's year, month and day are used, so the list still
				// opens on a concrete day.
				if (Request.QueryString["year"] != null)
				{
					returnPage = "CalendarList.aspx?year=" + Request.QueryString["year"].ToString() + "&month=" + Request.QueryString["month"].ToString() + "&day=" + Request.QueryString["day"].ToString();
				}
				else
				{
					returnPage = "CalendarList.aspx?year=" + System.DateTime.Now.Year.ToString() + "&month=" + System.DateTime.Now.Month.ToString() + "&day=" + System.DateTime.Now.Day.ToString();
				}

				this.ExecuteClientFunction("AddContinueConfirm_Return('日程备忘','" + System.Web.HttpUtility.JavaScriptStringEncode(returnPage) + "',5)");
				initPage();
			}
		}
		catch (Exception ex)
		{
			// HandleException decides whether the error propagates; a bare throw keeps the
			// original stack trace.
			if (ExceptionManager.HandleException(ex, "CRMS"))
			{
				throw;
			}
		}
	}

	/// <summary>
	/// 初始化页面
	/// </summary>
	public void initPage()
	{
		this.txtContent.Text = "";
		// Reads ViewState["initDay"], so it relies on Page_Load having set it on the first
		// request.
		this.txtDate.Value = this.ViewState["initDay"].ToString();
		this.txtTheme.Text = "";
	}

	//================================================================回到主框架界面
	protected void btnCancel_Click(object sender, EventArgs e)
	{
		returnList();
	}

	private void returnList()
	{
		if (Request.QueryString["flag"] != null)
		{
			string returnPage = "CalendarList.aspx?year=" + Request.QueryString["year"].ToString() + "&month=" + Request.QueryString["month"].ToString() + "&day=" + Request.QueryString["day"].ToString();
			Response.Redirect(returnPage);
		}
		else
		{
			this.ClientScript.RegisterStartupScript(typeof(string), "close", "<script language=javascript>window.close();</script>");
		}
	}

	
}
