/*
 * Marks the days of the current user's schedule on the Calendar1 control, which is hidden without
 * the view-calendar permission. On the first DayRender call of a request it works out the
 * previous, current and next month from the first rendered day. It loads each month's event days
 * once through GetArrCalendarByDay and keeps them in fields for the later cells. Each cell then
 * gets a link to the calendar list page, styled to show whether it has events.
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

public partial class Studio_Usercontrols_Calendar : UserControlBase
{
    /// <summary>
    /// The three months shown in the grid; preMonth stays 0 until the first cell is rendered, and
    /// that first cell triggers the loading.
    /// </summary>
    int currentMonth, preMonth, nexMonth;
    /// <summary>
    /// Day numbers with events for each month, ended by a 0 entry.
    /// </summary>
    int[] arrCurrentDays, arrPreDays, arrNextDays;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Authorization.Validate(User_ID,Lorrolio.CRMS.Common.Function.TDD0010604, Operate.view))///查看右侧日历
        {
            this.Calendar1.Visible = false;
        }
        
    }
    protected void Calendar1_PreRender(object sender, EventArgs e)
    {

    }
    protected void Calendar1_DayRender(object sender, DayRenderEventArgs e)
    {
        string userId = this.UserInfo.EmployeeID;
        int year1, year2, year3;
        CalendarDay day = e.Day;
        TableCell cell = e.Cell;
        int i = 0;

        // The first rendered day is taken to belong to the previous month. Example: if it falls in
        // December of year Y, currentMonth wraps to 1, year1 and year3 become Y+1, nexMonth is 2
        // and year2 stays Y.
        if (preMonth == 0)
        {
            preMonth = day.Date.Month;
            year1 = day.Date.Year;
            year2 = day.Date.Year;
            year3 = day.Date.Year;
            currentMonth = preMonth + 1;

            if (currentMonth > 12)
            {
                currentMonth = 1;
                year1 = year1 + 1;
                year3 = year3 + 1;
            }

            nexMonth = currentMonth + 1;

            if (nexMonth > 12)
            {
                nexMonth = 1;
                year3 = year3 + 1;
            }

            if (year1 == 1)
            {
                preMonth = 12;
                year2 = year1 - 1;
            }

            //当月有日程的数据
            arrCurrentDays = GetArrCalendarByDay(year1, currentMonth, userId);

            //上月有日程的数据
            arrPreDays = GetArrCalendarByDay(year2, preMonth, userId);

            //下月有日程的数据
            arrNextDays = GetArrCalendarByDay(year3, nexMonth, userId);
        }

        // The search index starts again at 0 for each cell.
        i = 0;
        cell.Controls.Clear();

        // This default link stays for days outside the three months and for current-month days
        // without events.
        cell.Controls.Add(new LiteralControl("<a href=./Studio/MyCalendar/CalendarList.aspx?year=" + day.Date.Year + "&month=" + day.Date.Month + "&day=" + day.Date.Day + "&flag=left target=main>" + day.Date.Day + "</a>"));

        if (day.IsToday)
        {
            cell.CssClass = "calendar-today";
        }

        // Previous-month and next-month days get the calendar-NoEvent link with flag=left unless
        // found in their month's list; days with events get the calendar-event link without the
        // flag.
        if (day.Date.Month.Equals(preMonth))
        {
            cell.Controls.Clear();
            cell.Controls.Add(new LiteralControl("<a href=./Studio/MyCalendar/CalendarList.aspx?year=" + day.Date.Year + "&month=" + day.Date.Month + "&day=" + day.Date.Day + "&flag=left target='main'><font class='calendar-NoEvent'>" + day.Date.Day + "</font></a>"));

            // Scanning stops at the first 0, the end marker after the filled days.
            while (!arrPreDays[i].Equals(0))
            {
                if (day.Date.Day.Equals(arrPreDays[i]))
                {
                    cell.Controls.Clear();
                    cell.Controls.Add(new LiteralControl("<a href=./Studio/MyCalendar/CalendarList.aspx?year=" + day.Date.Year + "&month=" + day.Date.Month + "&day=" + day.Date.Day + " target=main><font class='calendar-event'>" + day.Date.Day + "</font></a>"));
                    break;
                }
                i++;
            }
        }

        else if (day.Date.Month.Equals(currentMonth))
        {

            while (!arrCurrentDays[i].Equals(0))
            {
                if (day.Date.Day.Equals(arrCurrentDays[i]))
                {
                    cell.Controls.Clear();
                    cell.Controls.Add(new LiteralControl("<a href=./Studio/MyCalendar/CalendarList.aspx?year=" + day.Date.Year + "&month=" + day.Date.Month + "&day=" + day.Date.Day + " target=main><font class='calendar-event'>" + day.Date.Day + "</font></a>"));
                    break;
                }
                i++;
            }

        }
        else if (day.Date.Month.Equals(nexMonth))
        {
            cell.Controls.Clear();
            cell.Controls.Add(new LiteralControl("<a href=./Studio/MyCalendar/CalendarList.aspx?year=" + day.Date.Year + "&month=" + day.Date.Month + "&day=" + day.Date.Day + "&flag=left target='main'><font class='calendar-NoEvent'>" + day.Date.Day + "</font></a>"));
            while (!arrNextDays[i].Equals(0))
            {
                if (day.Date.Day.Equals(arrNextDays[i]))
                {
                    cell.Controls.Clear();
                    cell.Controls.Add(new LiteralControl("<a href=./Studio/MyCalendar/CalendarList.aspx?year=" + day.Date.Year + "&month=" + day.Date.Month + "&day=" + day.Date.Day + " target=main><font class='calendar-event'>" + day.Date.Day + "</font></a>"));
                    break;
                }
                i++;
            }
        }
    }

    /// <summary>
    /// 返回相应月份所需要的事件(眼色标注)
    /// </summary>
    public int[] GetArrCalendarByDay(int year, int month, string userId)
    {
        // There are 31 slots, one for each possible day; unused slots stay 0, which no real day
        // uses, so they act as the end marker.
        int[] arrCalendarByDay = new int[31];

        MyCalendar myCalendarFacade = new MyCalendar();
        MyCalendarData myCalendarDataEntity = new MyCalendarData();
        DataSet dt = new DataSet();

        if (year.ToString() != "" && month.ToString() != "")
        {
            dt = myCalendarFacade.GetListOfMonth(year, month, userId);
        }

        DataTable calendarTable = new DataTable();

        calendarTable = dt.Tables["MY_CALENDAR"];

        if (calendarTable.Rows.Count > 0)
        {
            int j = 0;
            // A day is stored only if it differs from the last stored one, so duplicates are
            // dropped only when they are adjacent, and the list stays unique only if rows come
            // ordered by MC_DT. Example: days 3, 3, 7 give [3, 7, 0, ...].
            for (int i = 0; i < calendarTable.Rows.Count; i++)
            {
                if (i == 0)
                {
                    arrCalendarByDay[j] = DateTime.Parse(calendarTable.Rows[i]["MC_DT"].ToString()).Day;
                    j++;
                }
                else if (arrCalendarByDay[j - 1] != DateTime.Parse(calendarTable.Rows[i]["MC_DT"].ToString()).Day)
                {
                    arrCalendarByDay[j] = DateTime.Parse(calendarTable.Rows[i]["MC_DT"].ToString()).Day;
                    j++;
                }
            }
        }
        return arrCalendarByDay;
    }
    /// <summary>
    /// 选中某一天后的事件处理
    /// </summary>
    protected void Calendar1_SelectionChanged(object sender, EventArgs e)
    {
    }
}
