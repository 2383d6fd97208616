/*
 * Lists customer consultations that match the search controls, and enables each button according
 * to the user's permissions on PostConsultation. On first load it drops the cached search result,
 * sets up the controls, and searches only if the function may be displayed. GetDataSource reads
 * the filters, falls back to default dates when the input does not parse, and queries
 * CustConsultation. SearchList, the pager handler and the btnPostBask handler each rebind the grid
 * from that query. The hidden field hidFieldPageIndex keeps the current page across postbacks.
 * Deleting gathers the checked rows' numbers into a quoted list, deletes them, then searches
 * again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Text;
using Lorrolio.CRMS.Entities.SystemSetting;
using Resources = Lorrolio.CRMS.Common.Resources;

public partial class CustomerServiceCenter_Consultation_Consulatin : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 makes the response expire at once, so the browser does not show a stale
        // copy of the list.
        Response.Expires = -1;
        // The return value is discarded; the call only makes sure the page emits the postback
        // script, so client script can post back through btnPostBask.
        ClientScript.GetPostBackEventReference(btnPostBask, "");
        if (!IsPostBack)
        {
            // Cache is application-wide, so this clears a result any earlier request may have
            // stored under this key.
            if (Cache["SearchResult"] != null)
                Cache.Remove("SearchResult");
            Initialize();
            // If Display returns false, the grid stays unbound.
            if (Display(Function.PostConsultation))
            {
                SearchList();
            } 
        }        
    }
    protected void Initialize()
    {
        AuthorizationReview(Function.PostConsultation);
        // Each of the Add, Delete and Search permissions controls one button, and a disabled
        // button cannot raise its click event.
        if (Authorization.Validate(UserInfo.UserID, Function.PostConsultation,
                                   Operate.Add))
        {
            btnNew.Enabled = true;
        }
        else
        {
            btnNew.Enabled = false;
        }

        if (Authorization.Validate(UserInfo.UserID, Function.PostConsultation,
                        Operate.Delete))
        {
            btnDelete.Enabled = true;
        }
        else
        {
            btnDelete.Enabled = false;
        }

        if (Authorization.Validate(UserInfo.UserID, Function.PostConsultation,
                                    Operate.Search))
        {
            btnQuery.Enabled = true;
        }
        else
        {
            btnQuery.Enabled = false;
        }


        txtRequestStartDate.Attributes["onclick"] = "calendar()";
        txtRequestEndDate.Attributes["onclick"] = "calendar()";
        // The script shows or hides the client panel 'moreCondition' using the hidden field's
        // client ID, and its two false returns stop the button from posting back.
        btnMoreCondition.Attributes["onclick"] = string.Format("DisplayControl('moreCondition','{0}');event.returnValue = false;return false;",
            hfMoreCondition.ClientID);
        // The default range runs from one month ago to today; AddMonths clamps the day, so on the
        // 31st the start falls on the last day of a 30-day month.
        DateTime monthAgo = DateTime.Now.AddMonths(-1);
        DateTime now = DateTime.Now;
        txtRequestStartDate.Text = monthAgo.ToShortDateString();
        txtRequestEndDate.Text = now.ToShortDateString();
        // Both localized delete messages are handed to the client function OnDelete.
        btnDelete.Attributes["onclick"] = string.Format("OnDelete('{0}','{1}')",
            Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE_CONFIRM"),
            Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));
        //new
        ShowModalDialog2(btnNew, "新建客户咨询", "CustomerServiceCenter/Consultation/NewConsulatin.aspx?Action=ADD", 500, 430, true);

        CodeDescription codeBLL = new CodeDescription();
        UIHelper.BindCodesToDdl(ddlConsuType, "CCN_CONS_TYPE_CD", true);
        UIHelper.BindCodesToDdl(ddlUrgency, "CCMP_EMER_CD", true);
        UIHelper.BindCodesToDdl(ddlStatus, "CCMP_STATUS_CD", true);

        // The pager's page size is copied from the grid so their pages line up.
        pagerItem.PageSize = grList.PageSize;

        ///select
        ShowModalDialog(imgCreater, "选择员工", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
        ShowModalDialog(imgSelectProcesser, "选择员工", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {

    }
    protected void btnQuery_Click1(object sender, EventArgs e)
    {       
        SearchList();
    }
    protected void imgEdit_Click(object sendre, EventArgs e)
    {
        SearchList();
    }
    protected void SearchList()
    {
        // A new search always starts at page 1, so a later btnPostBask postback reloads from the
        // first page.
        hidFieldPageIndex.Value = "1";
        DataSet ds = GetDataSource();
        grList.DataSource = ds;
        //计算分页信息
        pagerItem.RecordCount = ds.Tables[0].Rows.Count;
        grList.DataBind();
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);

        //打印框
        ShowModalDialog2(btnPrint, "打印", "Print.aspx?reportID=" + ((int)Function.PostConsultation).ToString("D"), 800, 500, true);

        String gridHead = "";
        // A Service for this user and function builds header text from grList's columns and adds a
        // template field for the customer name column, then stores that header.
        Service ser = new Service(User_ID, Function.PostConsultation);
        gridHead = ser.BuildGridviewHead(grList, 2);
        gridHead = ser.SetGridviewTemplateField("客户名称,CUS_NM_LINE", 3, gridHead);//设置添加硬链接单元格
        //设置grdView的head
        ser.SetGridviewHead(gridHead);

        // Filters are cleared first, so only the values set below remain recorded.
        ser.ClearFilter();

        // The Service records the dropdowns' display text, not the code values that GetDataSource
        // sends to the query.
        ser.SetFilter("客户名称", txtCustName.Text);
        ser.SetFilter("咨询类型", ddlConsuType.SelectedItem.Text);
        ser.SetFilter("咨询开始时间", txtRequestStartDate.Text);
        ser.SetFilter("咨询结束时间", txtRequestEndDate.Text);
        ser.SetFilter("是否请求处理", ddlRequestAnswer.SelectedItem.Text);
        ser.SetFilter("是否已解答", ddlHasAnswer.SelectedItem.Text);
        ser.SetFilter("紧急程度", ddlUrgency.SelectedItem.Text);
        ser.SetFilter("咨询状态", ddlStatus.SelectedItem.Text);
        ser.SetFilter("解答人", txtProcessor.Text);
        ser.SetFilter("创建人", txtCreater.Text);
    }
    /// <summary>
    /// 得到选择查询的Dataset
    /// </summary>
    /// <returns></returns>
    private DataSet GetDataSource()
    {
        CustConsultation client = new CustConsultation();
        System.DateTime startDate, endDate;

        // Both dates get defaults here, and each catch sets the same default again when parsing
        // fails.
        startDate = DateTime.Now.AddMonths(-1);
        endDate = DateTime.Now;
        try
        {
            // An empty or unparsable box makes Convert.ToDateTime throw, so the start date falls
            // back to one month ago.
            startDate = Convert.ToDateTime(txtRequestStartDate.Text);
        }
        catch
        {
            startDate = DateTime.Now.AddMonths(-1);
        }
        try
        {
            endDate = Convert.ToDateTime(txtRequestEndDate.Text);
        }
        catch
        {
            endDate = DateTime.Now;
        }
        // The dates actually used are written back without their time part, so the boxes show the
        // real range of the query.
        txtRequestStartDate.Text = startDate.ToShortDateString();
        txtRequestEndDate.Text = endDate.ToShortDateString();

        // The first status item means no filter and maps to an empty string.
        string status = ddlStatus.SelectedIndex == 0 ? string.Empty : ddlStatus.SelectedValue;

        string processer = string.Empty;
        string creater = string.Empty;
        // The processor and creator filters apply only while the more-conditions flag is "1";
        // otherwise text typed in those boxes is ignored.
        if (hfMoreCondition.Value.Equals("1"))
        {
            processer = UIHelper.CorrectText(txtProcessor.Text.Trim());
            creater = UIHelper.CorrectText(txtCreater.Text.Trim());
        }
        // The two answer dropdowns must hold integer values, or Convert.ToInt32 throws. The search
        // is also scoped by the employee ID and HasAllCustPermisson.
        DataSet ds = client.SearchConsuList(txtCustName.Text, ddlConsuType.SelectedValue,
            startDate, endDate, Convert.ToInt32(ddlRequestAnswer.SelectedValue), Convert.ToInt32(ddlHasAnswer.SelectedValue),
            ddlUrgency.SelectedValue, status, processer, creater,
            UserInfo.EmployeeID, HasAllCustPermisson, true);
        return ds;
    }

    #region attributes
    /// <summary>
    /// This returns the row checkbox ID "cbItem", the same ID that RowDataBound and Button3_Click
    /// look up.
    /// </summary>
    public string cbItemName
    {
        get
        {
            return "cbItem";
        }
    }
    public string cbAlterItemName
    {
        get
        {
            return "cbAlterItem";
        }
    }
    #endregion

    /// <summary>
    /// A row's checkbox is enabled only when its status is "0" and the current employee created it.
    /// Its edit button is enabled only when the status is "0" and the user has Modify permission;
    /// in that case it is wired to an edit dialog for that consultation number. Rows with a null
    /// status are left untouched.
    /// </summary>
    protected void grList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        string itemName = "cbItem";
        if (e.Row.RowType == DataControlRowType.DataRow)
        {           
            DataRowView dr = e.Row.DataItem as DataRowView;
            ImageButton imgEdit = e.Row.FindControl("imgEdit") as ImageButton;
            CheckBox cbItem = e.Row.FindControl(itemName) as CheckBox;

            if (!Convert.IsDBNull(dr["CCN_STATUS_CD"]))
            {
                string status = dr["CCN_STATUS_CD"].ToString();
                string create_id = dr["CCN_CREATE_BY"].ToString();
                if (cbItem != null)
                {
                    if (status == "0")
                    {
                        if (create_id == UserInfo.EmployeeID)
                        {
                            cbItem.Enabled = true;
                        }
                        else
                            cbItem.Enabled = false;
                    }
                    else
                        cbItem.Enabled = false;
                }
                if (imgEdit != null)
                {                    
                    if (status == "0")
                    {
                        if (Authorization.Validate(UserInfo.UserID, Function.PostConsultation,
                                               Operate.Modify))
                        {
                            imgEdit.Enabled = true;
                            ShowModalDialog2(imgEdit, "咨询编辑",
                                string.Format("CustomerServiceCenter/Consultation/NewConsulatin.aspx?Action=EDIT&CCNNO={0}",Convert.ToString(dr["CCN_CONS_NO"])), 500, 500, true);
                        }
                        else
                        {
                            imgEdit.Enabled = false;
                            imgEdit.ImageUrl = "~/Images/disedit.png";
                        }
                    }
                    else
                    {
                        imgEdit.Enabled = false;
                        imgEdit.ImageUrl = "~/Images/disedit.png";
                    }                    
                }
            }
        }
    }
    /// <summary>
    /// The pager is 1-based and the grid is 0-based, so pager page 3 sets grid index 2. The full
    /// result is queried again on every page change.
    /// </summary>
    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataSet ds = GetDataSource();
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        grList.PageIndex = e.NewPageIndex - 1;
        grList.DataSource = ds.Tables[0].DefaultView;
        grList.DataBind();
        //hidden
        hidFieldPageIndex.Value = e.NewPageIndex.ToString();
    }
    /// <summary>
    /// Exposes the hidden page index to the page markup.
    /// </summary>
    protected string PageIndex
    {
        get
        {
            return hidFieldPageIndex.Value;
        }
    }
    /// <summary>
    /// Rebinds the grid at the page stored in the hidden field, which must hold an integer. This
    /// lets a client-driven postback reload the current page with fresh data.
    /// </summary>
    protected void btnPostBask_Click(object sender, EventArgs e)
    {
        DataSet ds = GetDataSource();
        pagerItem.CurrentPageIndex = Convert.ToInt32(hidFieldPageIndex.Value);
        grList.PageIndex = pagerItem.CurrentPageIndex - 1;
        grList.DataSource = ds;
        pagerItem.RecordCount = ds.Tables[0].Rows.Count;
        grList.DataBind();
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
            pagerItem.RecordCount, pagerItem.PageCount);
    }
    /// <summary>
    /// Deletes the checked consultations. Each number is quoted with single quotes doubled, so A1
    /// and B'2 become 'A1','B''2' once the trailing comma is removed.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        StringBuilder sb = new StringBuilder();
        string itemName = "cbItem";
        foreach (GridViewRow row in grList.Rows)
        {
            CheckBox cbItem = row.FindControl(itemName) as CheckBox;
            if (cbItem.Checked)
            {
                Label lblSerialNo = row.FindControl("lblNO") as Label;
                if (lblSerialNo != null)
                {
                    sb.AppendFormat("'{0}',", lblSerialNo.Text.Trim().Replace("'", "''"));
                }

            }
        }
        // If no row was checked, the user gets the warning message and nothing is deleted.
        if (sb.Length > 0)
            sb.Remove(sb.Length - 1, 1);
        else
        {
            DisplayClientMessage(Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));
            return;
        }

        CustConsultation consultationClient = new CustConsultation();       
        try
        {
            CustDealService custDealClient = new CustDealService();
            // The consultations are deleted first, then the matching deal records are deleted
            // under type "1"; an exception in either step shows the failure message and skips the
            // refresh.
            consultationClient.Delete(sb);
            //处理明细状态为删除
            custDealClient.Delete("1", sb);
        }
        catch
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
            return;
        }
        DisplayClientMessageByKey("COMMON_MESSAGE_DELETE" );
        // A successful delete reloads the list from page 1.
        SearchList();
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        SearchList();
    }
    /// <summary>
    /// Resets every filter, including the hidden employee IDs, to its default without running a
    /// search.
    /// </summary>
    protected void btnClear_Click1(object sender, EventArgs e)
    {
        txtCustName.Text = string.Empty;
        ddlConsuType.SelectedIndex = 0;
        DateTime monthAgo = DateTime.Now.AddMonths(-1);
        DateTime now = DateTime.Now;
        txtRequestStartDate.Text = monthAgo.ToShortDateString();
        txtRequestEndDate.Text = now.ToShortDateString();
        ddlRequestAnswer.SelectedIndex = 0;
        ddlHasAnswer.SelectedIndex = 0;
        ddlUrgency.SelectedIndex = 0;
        ddlStatus.SelectedIndex = 0;
        hfProcesserID.Value = string.Empty;
        txtProcessor.Text = string.Empty;
        hfCreater.Value = string.Empty;
        txtCreater.Text = string.Empty;
    }
    /// <summary>
    /// Reads the employee that the selection dialog left in session, fills in the name and hidden
    /// ID, and removes the key so a later click cannot reuse it; if there is no entry, both fields
    /// are cleared.
    /// </summary>
    protected void imgSelectProcesser_Click(object sender, ImageClickEventArgs e)
    {
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend emp = Session["EmployeeExtend"] as EmployeeExtend;
            hfProcesserID.Value = emp.EmployeeId;
            txtProcessor.Text = emp.Name;
            Session.Remove("EmployeeExtend");
        }
        else
        {
            hfProcesserID.Value = string.Empty;
            txtProcessor.Text = string.Empty;
        }
    }
    /// <summary>
    /// Does the same as the processor picker, but fills the creator fields.
    /// </summary>
    protected void imgSelectCreater_Click(object sender, ImageClickEventArgs e)
    {
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend emp = Session["EmployeeExtend"] as EmployeeExtend;
            hfCreater.Value = emp.EmployeeId;
            txtCreater.Text = emp.Name;
            Session.Remove("EmployeeExtend");
        }
        else
        {
            hfCreater.Value = string.Empty;
            txtCreater.Text = string.Empty;
        }
    }

    /// <summary>
    /// True only when the user has View permission on OtherCustInfoQuery; the value is passed on to
    /// SearchConsuList.
    /// </summary>
    protected bool HasAllCustPermisson
    {
        get 
        {
            bool hasPermisson = true;
            if (!Authorization.Validate(UserInfo.UserID,
                    Function.OtherCustInfoQuery, Operate.View))
                hasPermisson = false; 
            return hasPermisson; 
        }
    }
}
