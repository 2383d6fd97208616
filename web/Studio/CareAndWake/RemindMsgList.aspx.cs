/*
 * Lists reminder messages for the signed-in employee, filtered by type, read state, date range and
 * content text. On first load the view-permission check gates both the filter setup in Initialize
 * and the first SearchList. SearchList queries through GetDataSource, caches the DataSet in
 * Session["SearchResult"] and binds page one. Paging reuses that cached set, or re-queries if the
 * session lost it. Each row gets a read or unread icon and a link to the detail page, and
 * GetDetailPageURL picks a target per reminder type from its configured URL pattern.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ValraLix;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
using System.Text;

/// <summary>
/// 消息列表
/// </summary> 
public partial class Studio_CareAndWake_RemindMsgList : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The returned reference is discarded; the call only makes the page render the client
        // postback script tied to btnPostBask.
        this .ClientScript .GetPostBackEventReference(this.btnPostBask,"");
        AuthorizationReview(Function.FuntionSchedule);
        if (!this.IsPostBack)
        {
            // Dropping a cached result from an earlier visit keeps paging from showing stale rows
            // before the new search replaces it.
            if (Session["SearchResult"] != null)
            {
                Session.Remove("SearchResult");
            }
            Initialize();

            if (Authorization.Validate(UserInfo.UserID, Function.FuntionSchedule, Operate.View))
            {
                SearchList();
            }
     
        }
     
    }
    
    #region 
    /// <summary>
    /// 初始化界面
    /// </summary>
    protected void Initialize()
    {
        // Without view permission the search button is disabled and the date and type filters are
        // left unset.
        if (!Authorization.Validate(UserInfo.UserID, Function.FuntionSchedule, Operate.View))
        {
            DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("SYSTEM_PERMISSION_HAVENOT"));
            btnSearch.Enabled = false;
            return;
        }

        txtStartTime.Attributes["onclick"] = "calendar()";
        txtEndTime.Attributes["onclick"] = "calendar()";
        DateTime endDayOfThisMonth = DateTime.Now;

        // Look-back window in days, which stays 30 if the type setting can't be loaded or RMDTYPE
        // isn't a number, since the catch swallows both; with SrBefDay 7 the start date becomes
        // today minus 7 days.
        int period = 30;
        if (Request.QueryString["RMDTYPE"] != null)
        {
            try
            {
                SetRemidData setinfo = new SetRemid().GetModel(Convert.ToInt16(Request.QueryString["RMDTYPE"]));
                period = setinfo.SrBefDay;
            }
            catch { }
            txtStartTime.Text = DateTime.Now.AddDays(-period).ToString("yyyy-MM-dd");
        }
        else
        {
            // Without a type in the query string the window reaches back one calendar month from
            // today.
            txtStartTime.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
        }
        // endDayOfThisMonth holds DateTime.Now, so the end date is today.
        txtEndTime.Text = endDayOfThisMonth.ToString("yyyy-MM-dd");
        txtContent.Text = string.Empty;
        UIHelper.BindCodesToDdl(ddlAlertType, "RMD_TYPE_CD", true);
        // Item 0 of the bound codes is relabeled as the localized all option; GetDataSource treats
        // index 0 as no type filter.
        ddlAlertType.Items[0].Text = GetMutillanguage("全部");
        if (Request.QueryString["RMDTYPE"] != null)
        {
            // Clearing the selection first keeps the dropdown from holding two selected items,
            // which ASP.NET rejects; if no code matches, nothing is marked and the list falls back
            // to its first item.
            ddlAlertType.SelectedIndex = -1;
            ListItem item = ddlAlertType.Items.FindByValue(Request.QueryString["RMDTYPE"].ToString());
            if (item != null)
            {
                item.Selected = true;
            }
        }
        else
        {
            ddlAlertType.SelectedIndex = 0;
        }

    }
    #endregion

    #region 查询数据
    /// <summary>
    /// 查询数据
    /// </summary>
    protected void SearchList()
    {
        // Every new search returns to page one; pagerItem_PageChanged later stores the current
        // page here.
        hidFieldPageIndex.Value = "1";
        DataSet result = GetDataSource();
        Session["SearchResult"] = result;
        grList.DataSource = result;

        // The record count is the full row count of the first table, and the info text formats it
        // together with the pager's page count.
        pagerItem.RecordCount = result.Tables[0].Rows.Count;
        grList.DataBind();
        pagerItem.CustomInfoText = string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);
    }
    /// <summary>
    /// 查找数据
    /// </summary>
    /// <returns>数据结果集</returns>
    private DataSet GetDataSource()
    {
        SysRemind remind = new SysRemind();

        //处理查询内容中存在的单引号以防止SQL注入
        string message = UIHelper.CorrectText(txtContent.Text);

        string alertType = string.Empty;
        // Index 0 is the all item, so an empty type is passed for it.
        if (ddlAlertType.SelectedIndex > 0)
        {
            alertType = ddlAlertType.SelectedValue;
        }

        string receiveFlag = radlReceived.SelectedValue;

        // The third radio option sends an empty received flag instead of its own value.
        if (radlReceived.SelectedIndex == 2)
        {
            receiveFlag = string.Empty;
        }
        // Empty or unparseable date boxes fall back to one month ago and now, and the dates are
        // then written back as yyyy-MM-dd so the boxes show what was actually searched.
        DateTime startTime = DateTime.Now.AddMonths(-1);
        DateTime endTime = DateTime.Now;

        try
        {
            startTime = Convert.ToDateTime(txtStartTime.Text);
        }
        catch
        {
            startTime = DateTime.Now.AddMonths(-1);
        }

        try
        {
            endTime = Convert.ToDateTime(txtEndTime.Text);
        }
        catch
        {
            endTime = DateTime.Now;
        }

        txtStartTime.Text = startTime.ToString("yyyy-MM-dd");
        txtEndTime.Text = endTime.ToString("yyyy-MM-dd");

        // The employee filter comes from GetEmployeeID, so a user without an employee code
        // searches under the literal Admin.
        return remind.SearchRemindMsg(alertType, receiveFlag, GetEmployeeID(), startTime, endTime, message);

    }
    /// <summary>
    /// 获取当前登录的客服员工代码
    /// </summary>
    /// <returns>当前登录的客服员工代码</returns>
    protected string GetEmployeeID()
    {
        if (!string .IsNullOrEmpty (UserInfo.EmployeeID ))
        {
            return UserInfo.EmployeeID;
        }
        return "Admin";
    }
    #endregion
    protected void btnPostBask_Click(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        SearchList();    
    }
    protected void btnChangeReaded_Click(object sender, EventArgs e)
    {
      
    }


    #region 数据绑定
    /// <summary>
    /// 数据行数据绑定
    /// </summary>
    /// <param name="sender">事件触发源</param>
    /// <param name="e">事件</param>
    protected void grList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        string imageID = "imgHasReaded";
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Image imghasReaded = e.Row.FindControl(imageID) as Image;
            DataRowView row = e.Row.DataItem as DataRowView;
           
            // A null received flag leaves the image as the markup declares it; otherwise
            // bool.Parse needs the text True or False, which is what a bit column converts to.
            if ((!Convert.IsDBNull(row["RMD_RECEIVED_FG"])))
            {
                bool receiveFlag = bool.Parse(row["RMD_RECEIVED_FG"].ToString());
                if (imghasReaded != null)
                {
                    if (!receiveFlag)
                    {
                        imghasReaded.ImageUrl = "~/Images/NotReaded.jpg";
                        imghasReaded.ToolTip = "未读";
                    }
                    else
                    {
                        imghasReaded.ImageUrl = "~/Images/Readed.jpg";
                        imghasReaded.ToolTip = "已读";

                    }
                }
            }                   
            // lkRemind must exist in every data row, since it is used without a null check; its
            // click calls the client ViewInfo function with this row's RMD_NO in the detail page
            // URL.
            string rmdNO = DataBinder.Eval(e.Row.DataItem, "RMD_NO").ToString();
            LinkButton lkRemind = e.Row.FindControl("lkRemind") as LinkButton;
            lkRemind.Attributes.Add("onclick", "ViewInfo('SysRemindDetail.aspx?RMDNO=" + rmdNO + "')");
        }
    }
    /// <summary>
    /// 分页控件，当前页变更
    /// </summary>
    /// <param name="src">事件源</param>
    /// <param name="e">事件参数</param>
    protected void pagerItem_PageChanged(object src, PageChangedEventArgs e)
    {
        DataSet result;
        if (Session["SearchResult"] != null)
        {
            // The cached DataSet spares a query on every page change; if the session lost it, the
            // query re-runs with the current filter values.
            result = Session["SearchResult"] as DataSet;
        }
        else
        {
            result = GetDataSource();
        }

        pagerItem.CurrentPageIndex = e.NewPageIndex;
        // The pager counts from 1 and the GridView from 0, so pager page 3 shows grid index 2.
        grList.PageIndex = e.NewPageIndex - 1;
        grList.DataSource = result.Tables[0].DefaultView;
        grList.DataBind();
        this.hidFieldPageIndex.Value = e.NewPageIndex.ToString();
    }
    /// <summary>
    /// 消息内容缩略
    /// </summary>

    protected string TrimContent(object oContent)
    {
        // Null or DBNull becomes an empty string; a 25-character text keeps its first 20
        // characters plus ..., 23 in total.
        string strContent = Convert.ToString(oContent);
        if (strContent.Length > 20)
        {
            strContent = strContent.Substring(0, 20) + "...";
        }
        return strContent;

    }
    #endregion
    protected void lkRemind_Click(object sender, EventArgs e)
    {
        SearchList();
    }
    /// <summary>
    /// Looks up the reminder type's settings and builds the link from SrUrl, used as a format
    /// pattern with the key as {0}.
    /// </summary>
    protected string GetDetailPageURL(object oAlterType,object oKey,object rmdNO)
    {
        int alertType = Convert.ToInt32(oAlterType);
        string key = Convert.ToString(oKey);
        SetRemid remindBLL = new SetRemid();
        SetRemidData remindData = remindBLL.GetModel(alertType);

        if ((remindData != null) && (remindData.Tables[0].Rows.Count > 0)
            && !string.IsNullOrEmpty(remindData.SrUrl))
        {
            // Type 2 links straight to the resolved pattern and appends RMDNO with &, so that
            // pattern must already hold a query string.
            if (Convert.ToInt32(oAlterType) == 2)
            {
                return string.Format("{0}&RMDNO={1}", this.Page.ResolveUrl(string.Format(remindData.SrUrl, key)), Convert .ToString (rmdNO) );
            }
            else if (Convert.ToInt32(oAlterType) == 1)
            {
                // Type 1 passes the formatted pattern as the query string of Responsepage, which
                // reads Type and ServerNO from it.
                return string.Format("{0}?{1}&RMDNO={2}", this.Page.ResolveUrl("~/Studio/CareAndWake/Responsepage.aspx"), string.Format(remindData.SrUrl, key), Convert.ToString(rmdNO));                          
            }
            // Other types go through RemindMsgRedirector, which takes the resolved target in URL
            // and the message number in RMDNO.
            return string.Format("{0}?URL={1}&RMDNO={2}", this.Page.ResolveUrl("~/Studio/CareAndWake/RemindMsgRedirector.aspx"), this.Page.ResolveUrl(string.Format(remindData.SrUrl, key)), Convert.ToString(rmdNO));
        }
        // With no settings row or no URL pattern, the link becomes script that shows an alert and
        // closes the window.
        return "javascript:alert(\"未指定详情页面!\");window.close();";
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Resets the filters to all types and the second received option; the grid keeps its
        // current rows until the next search.
        ddlAlertType.SelectedIndex = 0;
        radlReceived.SelectedIndex = 1;
        txtStartTime.Text = string.Empty;
        txtEndTime.Text = string.Empty;
        txtContent.Text = string.Empty;
    }
}
