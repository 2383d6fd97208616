/*
 * Lists the signed-in employee's calendar memos for one day and lets them page, search by date
 * range, delete, add and edit. gvBind loads the day given by the year, month and day query values,
 * using today's parts for missing ones, and prefills both search boxes with it. A search stores
 * "start,end" in ViewState["IsSearch"]. From then on, paging and deleting rebind through
 * FilterData with that range instead of gvBind. Rights checked in Page_Load switch off the add and
 * delete buttons and, through ViewState["Update"], the edit button on each row.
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

/// <summary>
/// 描述：个人工作室模块 -> 我的工作日志 -> 日程备忘录页面
/// </summary>
public partial class Studio_MyCalendar_CalendarList : PageBase
{

	#region 页面初始载入
	protected void Page_Load(object sender, EventArgs e)
	{
		// A negative Expires marks the response as already expired, so the browser fetches the
		// list again instead of showing a cached copy.
		Response.Expires = -1;
		//权限判读
		AuthorizationReview(Function.MYSTUDIO_PERSONAL_SCHEDULE);
		if (!Authorization.Validate(this.User_ID, Function.MYSTUDIO_PERSONAL_SCHEDULE, Operate.SELECT))
		{
			this.btnAdd.Enabled = false;
		}
		if (!Authorization.Validate(this.User_ID, Function.MYSTUDIO_PERSONAL_SCHEDULE, Operate.DELETE))
		{
			this.btnDel.Enabled = false;
		}
		if (!Authorization.Validate(this.User_ID, Function.MYSTUDIO_PERSONAL_SCHEDULE, Operate.UPDATE))
		{
			this.ViewState["Update"] = "false";
		}
		// Only the first request binds the grid, and only when a user id is known; the postback
		// handlers rebind on their own.
		if (!this.Page.IsPostBack && !string.IsNullOrEmpty(this.User_ID))
		{
			gvBind(UserInfo.EmployeeID);
		}	
		btnDel.Attributes.Add("onclick", "return ShowConfirm()");
		// Reset on every request; Page_Load runs before click handlers, so btnDel_Click can still
		// switch it to "save" for this response.
		txtPrompt.Value = "justShow";
		RegistScript();
	}

	private void RegistScript()
	{
		string script = "<script language=javascript>PromptWind('{0}','{1}')</script>";
		script = string.Format(script, GetMessageByKey("COMMON_MESSAGE_DELETE"), "");
		if (!ClientScript.IsStartupScriptRegistered("goto"))
			ClientScript.RegisterStartupScript(typeof(string), "goto", script);
	}
	#endregion
	#region 绑定
	/// <summary>
	/// 绑定列表
	/// </summary>
	/// <param name="userId">当前登录用户</param>
	public void gvBind(string userId)
	{
		int forYear, forMonth, forDay;
		// Each part falls back to today's value on its own: with only year=Y the list shows year Y
		// with the current month and day. int.Parse throws on non-numeric text.
		forYear = (Request .QueryString["year"]!=null)?  int.Parse ( Request .QueryString["year"]) : DateTime.Now.Year;
		forMonth = (Request.QueryString["month"] != null) ? int.Parse(Request.QueryString["month"]) : DateTime.Now.Month;
		forDay = (Request.QueryString["day"] != null) ? int.Parse(Request.QueryString["day"]) : DateTime.Now.Day;
		string url = "~/Studio/MyCalendar/AddCalendar.aspx?year=" + forYear + "&month=" + forMonth + "&day=" + forDay;
		string script = "return OpenerSubFeature('" + this.Page.ResolveUrl(url) + "','600','300')";
	
		this.btnAdd.Attributes.Add("onclick", script);
		// The search boxes take the raw query text, not the parsed numbers, and start equals end,
		// so an unchanged search repeats this one-day view.
		this.txtEndDate.Text = (Request.QueryString["year"] != null) ? (Request.QueryString["year"] + "-" + Request.QueryString["month"] + "-" + Request.QueryString["day"]) : DateTime.Now.ToShortDateString();//查询日期起始条件
		this.txtStartDate.Text = this.txtEndDate.Text;


		MyCalendar myCalendar = new MyCalendar();
		DataTable dt = myCalendar.GetListByDate(forYear, forMonth, forDay, userId).Tables["MY_CALENDAR"];
		gvCalendar.DataSource = dt;
		gvCalendar.DataBind();
		//设置分页控件属性
		this.pagerItem.PageSize = gvCalendar.PageSize;
		this.pagerItem.RecordCount = dt.Rows.Count;
		this.pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
						dt.Rows.Count.ToString(),
						this.pagerItem.PageCount.ToString()
				);
		this.pagerItem.DataBind();
	}

	/// <summary>
	/// 分页事件
	/// </summary>
	/// <param name="src"></param>
	/// <param name="e"></param>
	protected void pagerItem_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
	{
		pagerItem.CurrentPageIndex = e.NewPageIndex;
		// The pager counts from 1 and the grid from 0: pager page 3 maps to grid PageIndex 2. It
		// is set before rebinding so the new page is shown.
		gvCalendar.PageIndex = e.NewPageIndex - 1;
		if (this.ViewState["IsSearch"] == null)
		{
			gvBind(this.UserInfo.EmployeeID);
			return;
		}
		else
		{
			string dateString = this.ViewState["IsSearch"].ToString();
			string[] arrayDate = dateString.Split(new char[] { ',' });
			MyCalendar calendar = new MyCalendar();
			DataTable dt= calendar.FilterData(arrayDate[0], arrayDate[1], this.UserInfo.EmployeeID);
			gvCalendar.DataSource = dt;
			gvCalendar.DataBind();
			//设置分页控件属性
			this.pagerItem.PageSize = gvCalendar.PageSize;
			this.pagerItem.RecordCount = dt.Rows.Count;
			this.pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
					dt.Rows.Count.ToString(),
					this.pagerItem.PageCount.ToString()
				);
			this.pagerItem.DataBind();
		}
	}
	#endregion
	#region 删除选中的日历
	/// <summary>
	/// 删除交易
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void btnDel_Click(object sender, EventArgs e)
	{
		// Returns at once when no row is checked, so nothing is deleted or rebound.
		if (!isSelectItem())
			return;


		foreach (GridViewRow gvr in gvCalendar.Rows)
		{
			CheckBox chkSelect = (CheckBox)gvr.FindControl("chkSelect");

			if (chkSelect.Checked == true)
			{
				// Each checked row is deleted on its own. A failure shows a message and, unless
				// HandleException asks for a rethrow, the loop goes on to the next row.
				try
				{
					Label ItemKey = (Label)gvr.FindControl("ItemKey");
					if (ItemKey != null)
					{
						DelCalendarById(Int32.Parse(ItemKey.Text.ToString()));
						txtPrompt.Value = "save"; //删除成功后弹出提示窗口

					}
				}
				catch (Exception exp)
				{
					DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
					if (ExceptionManager.HandleException(exp, "CRMS"))
					{
						throw exp;
					}
				}
			}
		}
		//重新绑定
		if (this.ViewState["IsSearch"] == null)
		{
			// Rebinding follows the same rule as paging: the stored search range if a search ran,
			// otherwise the day view.
			gvBind(this.UserInfo.EmployeeID);
			return;
		}
		else
		{
			string dateString = this.ViewState["IsSearch"].ToString();
			string[] arrayDate = dateString.Split(new char[] { ',' });
			MyCalendar calendar = new MyCalendar();
			DataTable dt = calendar.FilterData(arrayDate[0], arrayDate[1], this.UserInfo.EmployeeID);
			gvCalendar.DataSource = dt;
			gvCalendar.DataBind();
			//设置分页控件属性
			this.pagerItem.PageSize = gvCalendar.PageSize;
			this.pagerItem.RecordCount = dt.Rows.Count;
			this.pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
					dt.Rows.Count.ToString(),
					this.pagerItem.PageCount.ToString()
				);
			this.pagerItem.DataBind();
		}

	}

	/// <summary>
	/// 判断是否有选中选项
	/// </summary>
	/// <returns></returns>
	private bool isSelectItem()
	{
		bool flag = false;
		for (int i = 0; i < gvCalendar.Rows.Count; i++)
		{
			CheckBox chkSelect = (CheckBox)gvCalendar.Rows[i].FindControl("chkSelect");
			if (chkSelect != null && chkSelect.Checked == true)
			{
				// Besides answering, this replaces the delete button's client handler with a
				// confirm prompt for the next render.
				btnDel.Attributes.Add("onclick", "javascript:return window.confirm('确认要删除吗?');");
				flag = true;
				break;
			}
		}
		return flag;
	}

	/// <summary>
	/// 删除指定日程交易信息
	/// </summary>
	/// <param name="id"></param>
	private void DelCalendarById(int id)
	{
		MyCalendar mycalendarBll = new MyCalendar();
		mycalendarBll.DeleteCalendar(id);

	}

	protected void gvCalendar_RowCommand(object sender, GridViewCommandEventArgs e)
	{
	}

	protected void gvCalendar_RowDataBound(object sender, GridViewRowEventArgs e)
	{
		if (e.Row.RowType == DataControlRowType.DataRow)
		{
			CheckBox chkSelect = (CheckBox)e.Row.FindControl("chkSelect");
			if (chkSelect.Enabled == true)
			{
				ImageButton detailBt = e.Row.FindControl("ibtnEdit") as ImageButton;
				if (detailBt != null)
				{
					 // Without UPDATE rights the edit button is disabled and shows the grayed
					 // image; returning skips the popup wiring.
					 if (ViewState["Update"] != null && ViewState["Update"].Equals("false"))
                    {
                        detailBt.Enabled = false;
                        detailBt.ImageUrl = "~/Images/disedit.png";
                        return;
                    }

					detailBt.Attributes["onclick"] = "javascript:return OpenerSubFeature('EditCalendar.aspx?id=" + (detailBt.CommandArgument.Trim()) + "','600','300');";
				}
			}
			else
			{
				this.DisplayClientMessageByKey(this.GetMessageByKey("STUDIO_FORBIT_EDIT"));
			}
		}
	}
	#endregion

	#region 新增的日历
	protected void btnAdd_Click(object sender, EventArgs e)
	{
		txtPrompt.Value = "justShow";
		// Reloads the day view through gvBind, ignoring any stored search range, then calls the
		// client RefreshLeftWind(5).
		gvBind(this.UserInfo.EmployeeID);
		this.ExecuteClientFunction("RefreshLeftWind(5)");
	}
	#endregion

	#region 编辑日历

	protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
	{
		txtPrompt.Value = "justShow";
		gvBind(this.UserInfo.EmployeeID);
		this.ExecuteClientFunction("RefreshLeftWind(5)");
	}
	#endregion

	#region 按时间查询
	//================================================================按时间查询
	protected void btnSearch_Click(object sender, EventArgs e)
	{
		MyCalendar mycalendar = new MyCalendar();
		// The raw text of both boxes goes to FilterData; the grid returns to its first page and
		// the pager to page 1 to match.
		DataTable dt = mycalendar.FilterData(txtStartDate.Text, txtEndDate.Text, this.UserInfo.EmployeeID);

		gvCalendar.PageIndex = 0;
		gvCalendar.DataSource = dt;
		gvCalendar.DataBind();

		//设置分页控件属性
		this.pagerItem.CurrentPageIndex = 1;
		this.pagerItem.PageSize = gvCalendar.PageSize;
		this.pagerItem.RecordCount = dt.Rows.Count;
		this.pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
					dt.Rows.Count.ToString(),
					this.pagerItem.PageCount.ToString()
			);
		this.pagerItem.DataBind();

		// Stored last, so later paging and deletes reuse this range for as long as the page's
		// ViewState lives.
		this.ViewState["IsSearch"] = txtStartDate.Text + "," + txtEndDate.Text;
	}
	#endregion
}
