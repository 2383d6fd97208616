/*
 * Builds a personal dashboard of six grids for the signed-in employee: bulletins, new customers,
 * sales opportunities, pending appointments, service requests and complaints, and events for a
 * chosen time window. On the first load, Page_Load sets the localized grid headers, then fills
 * each panel once. Each Bind method checks a view right, fetches rows through the shared
 * LoadPagePanelBL, hides its panel when nothing comes back, and enables its "more" link when rows
 * were dropped. The RowDataBound handlers then attach a dialog link to every row, in edit or view
 * mode. They read edit rights that the Bind methods stored in ViewState, so a Bind method must run
 * before its grid binds.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common.Controls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.Customer;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;

public partial class TodayErrand : PageBase
{
    /// <summary>
    /// Shared loader used by every panel; GetList takes a list code ("0" through "3" below) plus
    /// the employee number, and GetHandingEvent serves the event grid.
    /// </summary>
    LoadPagePanelBL LP = new LoadPagePanelBL();
    #region ´¦ÀíPage.LoadÊÂ¼þ
    /// <summary>
    /// Binding happens only on the first request; on postbacks the grids keep their view-state
    /// contents unless a click handler below rebinds them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Headers are set before any DataBind, and ddlTimeRange is filled here so the event
            // filter has its choices on the first render.
            InitMutilLanguage();

            //¼ÓÔØÆô¶¯¹«¸æÑé¶ÔµÄÄÚÈÝ
            BindBul();
            //¼ÓÔØÐÂ¿ÍÏî
            BindCust();
            //ÆÜÉÌ»ú»á
            BindSRF();
            //´ý°²ÅÅÅÄ·Ã
            BindApp();
            //´¦Àí¹¤×÷
            BindService();

            // The event grid starts on the same window as the "Today" case of
            // ddlTimeRange_SelectedIndexChanged (range value 1), so the first render matches that
            // choice.
            gvHandingEventBind();
        }
    }
    #endregion

    /// <summary>
    /// Header text is set by fixed column index, so reordering columns in the markup needs matching
    /// changes here.
    /// </summary>
    private void InitMutilLanguage()
    {
        gvBul.Columns[0].HeaderText = GetMutillanguage("Studio_Title");
        gvBul.Columns[1].HeaderText = GetMutillanguage("Studio_ReleasedTime");
        gvBul.Columns[2].HeaderText = GetMutillanguage("Studio_ReleasedBy");

        gvNewCust.Columns[0].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvNewCust.Columns[1].HeaderText = GetMutillanguage("CustomerResource_CreatedTime");

        gvVistCust.Columns[0].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvVistCust.Columns[1].HeaderText = GetMutillanguage("TodayErrand_VisitTime");

        gvOpportunity.Columns[0].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvOpportunity.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_OpportunitySubject");

        gvProcess.Columns[0].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvProcess.Columns[1].HeaderText = GetMutillanguage("TodayErrand_processtype");

        gvHandingEvent.Columns[0].HeaderText = GetMutillanguage("HandingEvent_Title");
        gvHandingEvent.Columns[1].HeaderText = GetMutillanguage("HandingEvent_DateTime");

        // The item values bound here are compared with the literal case strings in
        // ddlTimeRange_SelectedIndexChanged; a value that matches no case falls into that method's
        // default path.
        UIHelper.BindCodesToDdl(ddlTimeRange, "HandingEvent_TYPE", false);

    }

    //ÆôÊ¾¹«¸æÑé¶ÔÄÚÈÝ
    private void BindBul()
    {
        //»ñÈ¡µÇÂ¼ÕßÄÚÈÝÇ©ÊÕµÄÊ¢³¤Ãû³Æ
        Lorrolio.CRMS.BLL.Studio.BulletinBL blBulcon = new Lorrolio.CRMS.BLL.Studio.BulletinBL();
        // Starts as an empty table, so a user without the view right reaches the zero-row check
        // below and the panel is hidden.
        DataTable dt = new DataTable();
        bool moreflag = false;

        // The bulletin loader reports through the ref flag whether more rows exist than it
        // returned; this method does no trimming itself.
        if (Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.STUDIO_TODAYERRAND_BULLETIN, ConstantEnum.Operate.VIEW))
        {
            dt = blBulcon.GetErrandBulltins(UserInfo.EMP_EMP_NO,ref moreflag);
            gvBul.DataSource = dt;
            gvBul.DataBind();
        }
        // This check runs after binding, so the grid is filled even when the panel is then hidden.
        if (dt.Rows.Count == 0)
        {
            divbulltin.Visible = false;
            return;
        }
        
        // The link state is set only when rows exist, because the empty case has already returned.
        if (moreflag == true)
        {
            lkMorebul.Enabled = true;
        }
        else
        {
            lkMorebul.Enabled = false;
        }
    }

    //°ó¶¨ÐÂ¿ÍÏî
    private void BindCust()
    {
        // Each of the three list panels below follows one pattern: an empty table when the view
        // right is missing, a hidden panel on zero rows, and otherwise the "more" link enabled
        // when the count is above four.
        DataTable dt = new DataTable();
        int custcount = 0;

        //È¨ÏÞÅÐ¶Ï
        if (Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSTOMERRESOURCE_CUSTOMERINFO, ConstantEnum.Operate.VIEW))
        {
            // The edit right is stored in ViewState because gvNewCust_RowDataBound reads it per
            // row; it is written only on this path, which is also the only path that binds rows,
            // so the row handler always finds it.
            bool Editright = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSTOMERRESOURCE_CUSTOMERINFO, ConstantEnum.Operate.ALTER);
            ViewState["CustEditAuth"] = Editright ? "1" : "0";
            // List code "0" selects the rows for this grid.
            dt = LP.GetList("0", UserInfo.EMP_EMP_NO);
            custcount = dt.Rows.Count;
        }
        // For example, a count of 0 hides the panel, a count of 3 binds all three rows with the
        // link off, and a count of 6 enables the link and removes the row at index 4 before
        // binding.
        if (custcount == 0)
        {
            divnewcust.Visible = false;
            return;
        }
        else if (custcount > 4)
        {
            lkMoreCust.Enabled = true;
            // RemoveAt deletes just the one row at index 4, so the rows left in the grid are the
            // first four plus any after the fifth.
            dt.Rows.RemoveAt(4);
        }
        else
        {
            lkMoreCust.Enabled = false;
        }
        // DataBind raises gvNewCust_RowDataBound once per data row.
        gvNewCust.DataSource = dt;
        gvNewCust.DataBind();
    }
    /// <summary>
    /// Same pattern as BindCust, using list code "1" and the sales-opportunity rights.
    /// </summary>
    private void BindSRF()
    {
        DataTable dt = new DataTable();
        int srfcount = 0;

        //È¨ÏÞÅÐ¶Ï
        if (Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SCRT_SALESREF, ConstantEnum.Operate.VIEW))
        {
            bool Editright = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SCRT_SALESREF, ConstantEnum.Operate.ALTER);
            // Read per row by gvOpportunity_RowDataBound, which may still downgrade edit to view
            // based on the record's status.
            ViewState["SalesReffEditAuth"] = Editright ? "1" : "0";

            dt = dt = LP.GetList("1", UserInfo.EMP_EMP_NO);
            srfcount = dt.Rows.Count;
        }
        if (srfcount == 0)
        {
            divsaleopp.Visible = false;
            return;
        }
        else if (srfcount > 4)
        {
            lkMoreOpportunity.Enabled = true;
            dt.Rows.RemoveAt(4);
        }
        else
        {
            lkMoreOpportunity.Enabled = false;
        }
        
        gvOpportunity.DataSource = dt;
        gvOpportunity.DataBind();
    }
    /// <summary>
    /// Same pattern as BindCust with list code "2"; no edit right is stored because
    /// gvVistCust_RowDataBound always opens the view mode.
    /// </summary>
    private void BindApp()
    {
        DataTable dt = new DataTable();
        int appcount = 0;

        //È¨ÏÞÅÐ¶Ï
        if (Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.APPOINTMENT, ConstantEnum.Operate.VIEW))
        {
            dt = dt = LP.GetList("2", UserInfo.EMP_EMP_NO);
            appcount = dt.Rows.Count;
        }
        if (appcount == 0)
        {
            divvisitcust.Visible = false;
            return;
        }
        else if (appcount > 4)
        {
            lkMoreWaitVist.Enabled = true;
            dt.Rows.RemoveAt(4);
        }
        else
        {
            lkMoreWaitVist.Enabled = false;
        }
        
        gvVistCust.DataSource = dt;
        gvVistCust.DataBind();
    }
    /// <summary>
    /// Requests and complaints share one grid; the panel is hidden at once only when the user lacks
    /// the view right for both.
    /// </summary>
    private void BindService()
    {
        if (!Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSREQUEST, ConstantEnum.Operate.VIEW)
            && !Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.COMPLAIN, ConstantEnum.Operate.VIEW))
        {
            divsurvey.Visible = false;
            return;
        }

        DataTable dt = new DataTable();
        // List code "3" returns both kinds; the processtype column tells them apart, '0' for
        // requests and '1' for complaints, as the Select filters and gvProcess_RowDataBound use
        // it.
        dt = LP.GetList("3", UserInfo.EMP_EMP_NO);
        bool requestmore = false;
        bool complainmore = false;

        int req = 0;
        int comp = 0;
        // Counts are taken on the full table before any row is removed; they are compared later
        // with the counts left after trimming to decide whether each "more" link is enabled.
        req = dt.Select("processtype='0'").Length;//ÔÝ´æÕÒ¹ýÌá³öµÄ¿Í·þÉêÇëÊý¾ÝÐÐºÅ
        // Every row that is not processtype '0' is counted here, not only the '1' rows.
        comp = dt.Rows.Count - req;              //ÔÝ´æÕÒ¹ýÌá³öµÄ¿Í·þÉêÇëÊý¾ÝÐÐºÅ
        // Without the request view right, request rows are removed and their link hidden, so only
        // complaints remain.
        if (!Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSREQUEST, ConstantEnum.Operate.VIEW))
        {
            //Èç¹ûÃ»ÓÐ¿Í·þÉêÇëµÄÈ¨ÏÞ£¬²»ÏÔÊ¾Ìá³öµÄ¿Í·þÉêÇëÏî
            lkMoreReq.Visible = false;
            //Ò³ÃæÏÔÊ¾µÄÌáÐÑÊý¾Ý£¬½«Ìá³öµÄ¿Í·þÉêÇëÊý¾Ý¸ÉµôsÌìÕâ¿Õ¹ý
            //»ñÈ¡¿Í·þÉêÇëÐÐºÅ
            DataRow[] masterRows = dt.Select("processtype='0'");
            if (masterRows.Length > 0)
            {
                foreach (DataRow tempRow in masterRows)
                {
                    // The matching rows were collected by Select into an array first, so removing
                    // them from the table does not disturb this loop.
                    dt.Rows.Remove(tempRow);
                }
            }
        }
        // Same removal for complaints; the separator between the two links is hidden too, since
        // only the request link can remain.
        if (!Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.COMPLAIN, ConstantEnum.Operate.VIEW))
        {
            //Èç¹ûÃ»ÓÐ¿Í·þ¿óËßµÄÈ¨ÏÞï¼£¬²»ÏÔÊ¾Ìá³öµÄ¿Í·þ¿óËßÏî
            lkMoreComp.Visible = false;
            spanSplit.Visible = false;
            //Ò³ÃæÏÔÊ¾µÄÌáÐÑÊý¾Ý£¬½«Ìá³öµÄ¿Í·þ¿óËßÊýÈ¥³ý
            //»ñÈ¡¿Í·þ¿óËßÐÐºÅ
            DataRow[] masterRows = dt.Select("processtype='1'");
            if (masterRows.Length > 0)
            {
                foreach (DataRow tempRow in masterRows)
                {
                    dt.Rows.Remove(tempRow);
                }
            }
        }

        if (dt.Rows.Count > 4)
        {
            // Rows are removed from the end to keep the lower indexes stable; with 7 rows the loop
            // removes indexes 6, 5 and 4 and leaves the first four.
            for (int i = dt.Rows.Count; i > 4; i--)
            {
                dt.Rows.RemoveAt(i - 1);
            }
        }
        int req0 = 0;
        int comp0 = 0;
        // Counts are taken again on what will be shown; a kind has more data when its original
        // count is larger than its shown count.
        req0 = dt.Select("processtype='0'").Length;
        comp0 = dt.Rows.Count - req0;
        // Example: 3 requests and 5 complaints, trimmed to 3 requests and 1 complaint, gives
        // requestmore false (3 > 3) and complaintmore true (5 > 1). If request rows were removed
        // for lack of rights, requestmore is true, but that link is already hidden.
        requestmore = req > req0;
        complainmore = comp > comp0;

        #region ¶àÓïÑÔÏî
        // Text in the CDE_CODE_DESCR column goes through the localization helper before binding,
        // so the grid shows the localized description.
        GetMutillanguageDataTable(dt, "CDE_CODE_DESCR");
        #endregion¶àÓïÑÔÏî

        gvProcess.DataSource = dt;
        gvProcess.DataBind();
        // The grid is bound before this check, and the panel is hidden if rights-based removal
        // left no rows.
        if (dt.Rows.Count == 0)
        {
            divsurvey.Visible = false;
            return;
        }

        //ÐÂ¿ÍÉêÇëÓÐ¸ü¶àÊý¾Ý
        lkMoreReq.Enabled = requestmore;
        //ÐÂ¿Í¿óËßÓÐ¸ü¶àÊý¾Ý
        lkMoreComp.Enabled = complainmore;
    }

    /// <summary>
    /// Loads today's events: the window runs from local midnight to one second before the next
    /// midnight.
    /// </summary>
    private void gvHandingEventBind()
    {
        int timeRange = 1;
        // Midnight is found by formatting today's date with the current culture and parsing it
        // back with a time of 0:00:00.
        DateTime sTime = Convert.ToDateTime(System.DateTime.Now.ToShortDateString() + " 0:00:00");
        // For today at midnight, AddDays(1) minus one second gives 23:59:59 of the same day, so
        // the window covers the whole day.
        DateTime eTime = sTime.AddDays(timeRange).AddSeconds(-1);

        // The bounds are sent as text in yyyy-MM-dd HH:mm:ss format together with the range value.
        DataTable dt = LP.GetHandingEvent(timeRange, UserInfo.EMP_EMP_NO, sTime.ToString("yyyy-MM-dd HH:mm:ss"), eTime.ToString("yyyy-MM-dd HH:mm:ss")); 

        gvHandingEvent.DataSource = dt;
        gvHandingEvent.DataBind();
    }

    #region ÐÂ¿ÍÊý¾Ý
    //ÐÂ¿ÍÃû³Æcommandname
    protected void gvNewCust_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped; only data rows carry the key label and link.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblcustKey = (Label)e.Row.FindControl("custkey");
            LinkButton lklinkCust = (LinkButton)e.Row.FindControl("linknewcust");
            // ToString is called without a null check; BindCust stores this value before any row
            // can bind.
            bool Edit = ViewState["CustEditAuth"].ToString() == "1";
            if (Edit)
            {
                // Edit and view open the same customer page with the key taken from the hidden
                // label; only the op value and the dialog height (740 or 712) differ.
                ShowModalDialog2(lklinkCust, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=edit&custkey=" + lblcustKey.Text.Trim(), 928, 740, true);
            }
            else
            {
                ShowModalDialog2(lklinkCust, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lblcustKey.Text.Trim(), 928, 712, true);
            }
        }
    } 
    #endregion

    #region »Ø·Ã¼Ç¼
    //¿Í»§Ãû³Æ
    protected void gvVistCust_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Appointments always open read-only, whatever rights the user holds.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblappkey = (Label)e.Row.FindControl("appiontmentkey");
            LinkButton lkvisit = (LinkButton)e.Row.FindControl("linkvisit");

            ShowModalDialog2(lkvisit, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=view&key=" + lblappkey.Text.Trim(),
                600, 400, true);
        }
    } 
    #endregion

    #region ÉÌ»ú»æÖÆ
    //¿Í»§Ãû³Æ
    protected void gvOpportunity_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Edit needs both the stored alter right and a record status of 0; any other status forces
        // view mode.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lbloppkey = (Label)e.Row.FindControl("oppkey");
            LinkButton lkopp = (LinkButton)e.Row.FindControl("linkopp");

            bool Edit = ViewState["SalesReffEditAuth"].ToString() == "1";
            OpportunityBL oppBl = new OpportunityBL();
            OpportunityData oppData = new OpportunityData();
            // One business-layer lookup is made per bound row; a null result leaves the stored
            // right unchanged.
            oppData = oppBl.GetModel(lbloppkey.Text.Trim());
            if (oppData != null)
            {
                if (oppData.SRF_STATUS != 0)
                {
                    Edit = false;
                }
            }
            if (Edit)
            {
                ShowModalDialog2(lkopp, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=edit&key=" + lbloppkey.Text.Trim(), 630, 360, true);
            }
            else
            {
                ShowModalDialog2(lkopp, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=view&key=" + lbloppkey.Text.Trim(), 630, 360, true);
            }
        }
    } 
    #endregion

    #region ¸öÈË¹¤×÷¼ÆÊý(¿í´î¹¤×÷)
    /// <summary>
    /// The row's processtype label picks the page: "1" opens the complaint page and "0" the request
    /// page.
    /// </summary>
    protected void gvProcess_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblprocesskey = (Label)e.Row.FindControl("processkey");
            Label lblpayType = (Label)e.Row.FindControl("processtype");
            LinkButton lkprocess = (LinkButton)e.Row.FindControl("linkprocess");  
            // Alter right gives edit mode and view right alone gives view mode; with neither right
            // the link gets no dialog.
            if (lblpayType.Text.Trim() == "1")
            {
                //¿Í»§¿óËßµÄ±à¼­È¨ÏÞ
                if (Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.COMPLAIN, ConstantEnum.Operate.ALTER))
                {
                    ShowModalDialog2(lkprocess, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=edit&compKey=" + lblprocesskey.Text, 770, 690, true);
                }
                else if (Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.COMPLAIN, ConstantEnum.Operate.VIEW))
                {
                    ShowModalDialog2(lkprocess, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=view&compKey=" + lblprocesskey.Text, 770, 690, true);
                }
            }
            else if (lblpayType.Text.Trim() == "0")
            {
                //¿Í»§ÉêÇëµÄ±à¼­È¨ÏÞ
                if (Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSREQUEST, ConstantEnum.Operate.ALTER))
                {
                    ShowModalDialog2(lkprocess, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=edit&reqKey=" + lblprocesskey.Text.Trim(), 820, 801, true);
                }
                else if (Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSREQUEST, ConstantEnum.Operate.VIEW))
                {
                    ShowModalDialog2(lkprocess, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=view&reqKey=" + lblprocesskey.Text.Trim(), 820, 801, true);
                }

            }
        }
    } 
    #endregion

    #region Æô¶¯¹«¸æÑé¶Ô
    //±êÌâÁ´
    protected void gvBul_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The title link's CommandArgument carries the row's read value; "0" shows the title
            // in bold, and the same value is passed to the page as isreaded.
            LinkButton lkNum = e.Row.FindControl("lbtnTitle") as LinkButton;
            HiddenField hfBulKey = e.Row.FindControl("hfKey") as HiddenField;
            string isRead = lkNum.CommandArgument;
            if (isRead == "0")
            {
                lkNum.Font.Bold = true;
            }
            // The bulletin key comes from a hidden field rather than a label.
            ShowModalDialog2(lkNum, "Studio_Bulletin", "Studio/BulletinInfo.aspx?op=0&key=" + hfBulKey.Value + "&isreaded=" + lkNum.CommandArgument, 600, 560, true);
        }
    } 
    #endregion

    #region ÁÙÊ±ÊÂÏî
    /// <summary>
    /// Each event type prefixes the title with a localized label and opens the matching detail page
    /// for the row's key; an unknown type leaves the link unchanged.
    /// </summary>
    protected void gvHandingEvent_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblHandingEventKey = e.Row.FindControl("lblEventKey") as Label;
            Label lblHandingEventType = e.Row.FindControl("lblEventType") as Label;
            LinkButton lkNum = e.Row.FindControl("lbtnHandingEventTitle") as LinkButton;

            string keyValue = lblHandingEventKey.Text;
            // int.Parse throws if the type label is empty or not numeric.
            int eventType = int.Parse(lblHandingEventType.Text);
            switch (eventType)
            {
                case (int)ConstantValue.HandingEvent_EventType.CONTACT_CUST:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_WaitForContactCust"), lkNum.Text);
                    ShowModalDialog2(lkNum, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + keyValue, 928, 712, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.APPOINTMENT:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Appointment"), lkNum.Text);
                    ShowModalDialog2(lkNum, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=view&key=" + keyValue, 600, 400, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.CUST_PAID:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_CustPaid"), lkNum.Text);
                    ShowModalDialog2(lkNum, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=view&&key=" + keyValue, 770, 770, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.REQUEST:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Request"), lkNum.Text);
                    ShowModalDialog2(lkNum, "CustomerService_CustomerRequest", "CustomerService/RequestInfo.aspx?op=view&reqKey=" + keyValue, 820, 801, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.COMPLAINT:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Complaint"), lkNum.Text);
                    ShowModalDialog2(lkNum, "CustomerService_Complaint", "CustomerService/ComplainInfo.aspx?op=view&compKey=" + keyValue, 800, 700, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.REQUIREMENT:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Requirement"), lkNum.Text);
                    ShowModalDialog2(lkNum, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=view&scqKey=" + keyValue, 720, 660, true);
                    break;
                // All the audit types open the same audit page with the key as adid; only their
                // title prefix differs.
                case (int)ConstantValue.HandingEvent_EventType.AUDIT_ORDER:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Audit_Order"), lkNum.Text);
                    ShowModalDialog2(lkNum, "FlowAudit_ToAudit", "FlowAudit/Audit.aspx?adid=" + keyValue, 890, 700, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.AUDIT_CONTRACT:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Audit_Contract"), lkNum.Text);
                    ShowModalDialog2(lkNum, "FlowAudit_ToAudit", "FlowAudit/Audit.aspx?adid=" + keyValue, 890, 700, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.AUDIT_FEE:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Audit_Fee"), lkNum.Text);
                    ShowModalDialog2(lkNum, "FlowAudit_ToAudit", "FlowAudit/Audit.aspx?adid=" + keyValue, 890, 700, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.AUDIT_LEADOUT:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Audit_LeadOut"), lkNum.Text);
                    ShowModalDialog2(lkNum, "FlowAudit_ToAudit", "FlowAudit/Audit.aspx?adid=" + keyValue, 890, 700, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.AUDIT_QUOTATION:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Audit_Quotation"), lkNum.Text);
                    ShowModalDialog2(lkNum, "FlowAudit_ToAudit", "FlowAudit/Audit.aspx?adid=" + keyValue, 890, 700, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.MEMO:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Memo"), lkNum.Text);
                    ShowModalDialog2(lkNum, "Studio_Memo", "Studio/MemoInfo.aspx?op=0&key=" + keyValue, 560, 340, true);
                    break;                
                case (int)ConstantValue.HandingEvent_EventType.AUDIT_MARKET:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Audit_Market"), lkNum.Text);
                    ShowModalDialog2(lkNum, "FlowAudit_ToAudit", "FlowAudit/Audit.aspx?adid=" + keyValue, 890, 700, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.CUST_BIRTHDAY:
                    // The birthday key must hold at least two ';'-separated parts: the first is
                    // sent as key and the second as custkey. Fewer parts make the index throw.
                    string[] keyValues = keyValue.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_CustBirthday"), lkNum.Text);
                    // This case alone uses ShowModalDialog with sizes from PageWidthHeight instead
                    // of ShowModalDialog2 with fixed numbers.
                    ShowModalDialog(lkNum, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + keyValues[1] + "&key=" + keyValues[0], PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
                    break;
                case (int)ConstantValue.HandingEvent_EventType.ACTIVITY:
                    lkNum.Text = string.Format("{0} {1}", GetMutillanguage("HandingEvent_Activity"), lkNum.Text);
                    ShowModalDialog2(lkNum, "SMENUFUNC_MENUTEXT_10003_10", "SalesBehavior/ActivityInfo.aspx?op=0&ACT_KEY=" + keyValue, 750, 715, true);
                    break;
                default:
                    break;
            }

        }
    }
    /// <summary>
    /// Turns the selected range into a range value and start/end bounds, then rebinds the event
    /// grid; sender and e are unused, so the title link handler can call it with nulls.
    /// </summary>
    protected void ddlTimeRange_SelectedIndexChanged(object sender, EventArgs e)
    {
        string timeRange = ddlTimeRange.SelectedValue;
        //Default setting for Today
        int range = 0;
        DateTime sTime = Convert.ToDateTime(System.DateTime.Now.ToShortDateString() + " 0:00:00");
        DateTime eTime = sTime.AddDays(range);
        // If the selected value matches no case, the range value stays 0 and both bounds stay at
        // today's midnight.
        int timeRangeValue = 0;


        switch (timeRange)
        {            
            case "Today":
                timeRangeValue = 1;
                range = 1;
                sTime = Convert.ToDateTime(System.DateTime.Now.ToShortDateString() + " 0:00:00");
                eTime = sTime.AddDays(range).AddSeconds(-1);
                break;
            case "Tomorrow":
                timeRangeValue = 2;
                range = 1;
                // Tomorrow is found by adding one day to the current time before cutting it to
                // midnight, so month and year ends roll over correctly.
                var tmpDate = System.DateTime.Now.AddDays(1);
                sTime = Convert.ToDateTime(tmpDate.ToShortDateString() + " 0:00:00");
                eTime = sTime.AddDays(range).AddSeconds(-1);
                break;
            case "TheLastThreeDays":
                timeRangeValue = 3;
                // The three-day window starts today; from midnight on day one, AddDays(3) minus
                // one second ends at 23:59:59 on day three.
                range = 3;
                sTime = Convert.ToDateTime(System.DateTime.Now.ToShortDateString() + " 0:00:00");
                eTime = sTime.AddDays(range).AddSeconds(-1);
                break;
            case "ThisWeek":
                timeRangeValue = 4;
                range = 7;
                // DayOfWeek counts from Sunday as 0, and the week here starts on Monday. On a
                // Wednesday (3), AddDays(1 - 3) goes back two days to Monday, and the window ends
                // Sunday 23:59:59.
                var weekday = (int)System.DateTime.Now.DayOfWeek;
                // Sunday would give AddDays(1), which is the next Monday, so it goes back six days
                // to reach the current week's Monday.
                if (weekday == 0) //µÚÒ»ÖÜÎªÖÜÈÕ£¬ÔòÈ¡¼õÒ»ÖÜÊý¾Ý
                {
                    sTime = Convert.ToDateTime((System.DateTime.Now.AddDays(-6)).ToShortDateString() + " 0:00:00");
                }
                else
                {
                    sTime = Convert.ToDateTime((System.DateTime.Now.AddDays(1-weekday)).ToShortDateString() + " 0:00:00");
                }
                eTime = sTime.AddDays(range).AddSeconds(-1);
                break;
            case "ThisMonth":
                timeRangeValue = 5;
                // The month length is read from sTime while it still holds today's midnight, so it
                // is the current month. For a 30-day month the window runs from the 1st at 0:00:00
                // to the 30th at 23:59:59.
                range = DateTime.DaysInMonth(sTime.Year, sTime.Month);
                // The first-of-month date is built as a year-month-01 string and parsed with
                // Convert.ToDateTime.
                sTime = Convert.ToDateTime(System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-01 0:00:00");
                eTime = sTime.AddDays(range).AddSeconds(-1);
                break;
            default:
                break;
        }

        // Same loader and bound format as gvHandingEventBind; only the range value and the bounds
        // differ.
        DataTable dt = LP.GetHandingEvent(timeRangeValue, UserInfo.EMP_EMP_NO, sTime.ToString("yyyy-MM-dd HH:mm:ss"), eTime.ToString("yyyy-MM-dd HH:mm:ss"));

        gvHandingEvent.DataSource = dt;
        gvHandingEvent.DataBind();
    }
    #endregion

    #region ×ÔÉíÊÂ¼þ
    #region ÁÙÊ±ÊÂÏî
    protected void lbtnHandingEventTitle_Click(object sender, EventArgs e)
    {
        // Rebinds the event grid for the current drop-down choice, so the list stays on the user's
        // selected window.
        ddlTimeRange_SelectedIndexChanged(null, null); 
    }
    #endregion

    #region ÐÂ¿ÍÊý¾Ý
    //ÐÂ¿ÍÃû³Æcommandname
    protected void linknewcust_Click(object sender, EventArgs e)
    {
        // Each link click rebinds its own panel, which also refreshes that panel's stored edit
        // right and its "more" link.
        BindCust();
    }
    #endregion

    #region ÉÌ»ú»æÖÆ
    //¿Í»§Ãû³Æ
    protected void linkopp_Click(object sender, EventArgs e)
    {
        BindSRF();
    }
    #endregion

    #region ¸öÈË¹¤×÷¼ÆÊý(¿í´î¹¤×÷)
    protected void linkprocess_Click(object sender, EventArgs e)
    {
        // Rebuilds the whole request and complaint panel, checking the view rights and trimming
        // the list again.
        BindService();
    }
    #endregion

    #region Æô¶¯¹«¸æÑé¶Ô
    protected void lbtnTitle_Click(object sender, EventArgs e)
    {
        // Reloads the bulletins, so the bold state of each title follows the read value the loader
        // now returns.
        BindBul();
    }
    #endregion
    #endregion
}
