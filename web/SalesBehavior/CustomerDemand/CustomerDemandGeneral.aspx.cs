/*
 * Lists customer demand records for the current user in a grid, filtered by customer, recorder,
 * urgency, title, date range and description, with a separate pager control. Page_Load checks
 * rights, fills the urgency list and runs the first search. Later searches, deletes and edits all
 * rebuild the grid through gvBind, which also saves the grid header and filter values for printing
 * through SaveReportInformation. The session key "me" records whether a search has run, and the
 * pager uses it to choose between the filtered gvBind and the unfiltered OnegvBind. Row binding
 * locks the checkbox and edit button of each record according to CanUpdate and the user's rights.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.SalesBehavior;
public partial class SalesBehavior_CustomerDemand_CustomerDemandGeneral : PageBase
{
    /// <summary>
    /// Holds the table from the most recent bind; it lives only for the current request and is
    /// refilled by every bind.
    /// </summary>
    DataTable dataSource;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, before the button rights below are evaluated.
        AuthorizationReview(Lorrolio.CRMS.Common.Function.CUSTOMER_DEMAND_QUERY);
        // The delete and add buttons are disabled rather than hidden when the user lacks those
        // rights.
        if (Authorization.Validate(User_ID, Lorrolio.CRMS.Common.Function.CUSTOMER_DEMAND_QUERY, Lorrolio.CRMS.Common.Operate.DELETE) == false)
        {
            btnDel.Enabled = false;
        }
        if (Authorization.Validate(User_ID, Lorrolio.CRMS.Common.Function.CUSTOMER_DEMAND_QUERY, Lorrolio.CRMS.Common.Operate.ADD) == false)
        {
            Button1.Enabled = false;
        }

        if (!Page.IsPostBack)
        {
            // The marker is cleared here and then set again by the btnSearch_Click call two lines
            // down, so after a fresh load the pager takes the filtered gvBind branch.
            Session["me"] = null;
            InitPage();
            // The handler ignores sender and args, so nulls are fine; this first search uses the
            // empty filter inputs and the blank urgency item that InitPage selects.
            btnSearch_Click(null, null);
            // The report id sent to the print page is the integer value of the same function that
            // SaveReportInformation passes to its Service.
            PageBase.ShowModalDialog2(btnPrint, "打印", "Print.aspx?reportID=" + ((int)Function.CUSTOMER_DEMAND_QUERY).ToString(), 700, 500, true);
        }
        #region 绑定模态窗口
        // Pressing Enter in the filter form triggers the search button.
        form1.DefaultButton = btnSearch.ClientID;
        // The delete postback goes ahead only if the client-side confirmation returns true.
        btnDel.Attributes.Add("onclick", "return ShowConfirm()");
        // Both picker dialogs are wired on every request; their choices come back through the
        // imgSelectCust_Click and imgSelectEmployee_Click postbacks.
        ShowModalDialog(imgSelectCust, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);
        ShowModalDialog(imgSelectEmployee, "Employee_SERCHE_CUST", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
        if (!Page.ClientScript.IsClientScriptBlockRegistered("showMore"))
        {
            // Restores the shown or hidden state of the extra filters from hidValue after each
            // postback; the value is JavaScript-encoded because it is placed inside a quoted
            // script literal.
            Page.ClientScript.RegisterStartupScript(typeof(string), "showMore", "<script language='javascript' type='text/javascript'>showMoreCondition('" + HttpUtility.JavaScriptStringEncode(hidValue.Value) + "');count=1;</script>");
        }
        btnMore.Attributes["onclick"] = "onClick_show('" + hidValue.ClientID + "')";
        PageBase.ShowModalDialog2(Button1, "新建客户需求", "SalesBehavior/CustomerDemand/AddCustomerDemand.aspx", 700, 700, true);
        #endregion
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Marks that the filtered query is in use, so AspNetPager1_PageChanged keeps applying the
        // filter inputs when paging.
        Session["me"] = "gvBind";
        gvBind();
    }
    //查询
    private void gvBind()
    {

        // Filtering uses the hidden customer key, not the displayed name; imgSelectCust_Click
        // fills both and btnCancel_Click clears both.
        string custKey = hidCustNo.Text.Trim(); //客户
        string empNo = UIHelper.CorrectText(iptHidEmpNo.Value.Trim());//问题记录人
        string urgencyNo = UIHelper.CorrectText(ddlUrgency.SelectedValue.Trim());//紧急程度
        string questionTheme = UIHelper.CorrectText(txtQuestionTheme.Text.Trim());//问题主题
        string date1 = UIHelper.CorrectText(iptDate1.Value.Trim());//询问日期1
        string date2 = UIHelper.CorrectText(iptDate2.Value.Trim());//询问日期2
        string description = UIHelper.CorrectText(txtDescript.Text.Trim());//问题描述
        // Sort clause for the query: latest maintenance date first.
        string selectField = " SCQ_LST_MAINT_DT desc ";
        SalesCustQuestion custDemand = new SalesCustQuestion();
        // The whole result set is bound, and gvCustomerDemand.PageIndex, set in
        // AspNetPager1_PageChanged, decides which page shows.
        dataSource = custDemand.GetListByCondition(User_ID, UserInfo.EmployeeID, custKey, empNo, urgencyNo, questionTheme, date1, date2, description, selectField);
        gvCustomerDemand.DataSource = dataSource;
        gvCustomerDemand.DataBind();
        // The pager copies the grid's page size so its page count matches the grid; for example,
        // 45 rows at size 10 give 5 pages, and both numbers go into the info text.
        AspNetPager1.PageSize = gvCustomerDemand.PageSize;
        AspNetPager1.RecordCount = dataSource.Rows.Count;  //查询到的数量
        AspNetPager1.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
           dataSource.Rows.Count.ToString(), AspNetPager1.PageCount.ToString());
        AspNetPager1.DataBind();
        // Called on every bind, so the saved print filters always match the inputs that produced
        // the current list.
        SaveReportInformation();
    }
    //更新
    private void OnegvBind()
    {
        SalesCustQuestion custDemand = new SalesCustQuestion();
        // Queries by user and employee only and ignores every filter input; the rest mirrors
        // gvBind.
        dataSource = custDemand.GetListByCondition(User_ID, UserInfo.EmployeeID);
        gvCustomerDemand.DataSource = dataSource;
        gvCustomerDemand.DataBind();
        AspNetPager1.PageSize = gvCustomerDemand.PageSize;
        AspNetPager1.RecordCount = dataSource.Rows.Count;  //查询到的数量
        AspNetPager1.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
           dataSource.Rows.Count.ToString(), AspNetPager1.PageCount.ToString());
        AspNetPager1.DataBind();
        SaveReportInformation();
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        txtCreator.Value = "";
        iptHidEmpNo.Value = "";
        txtCustName.Value = "";
        hidCustNo.Text = "";
        iptDate1.Value = "";
        iptDate2.Value = "";
        txtDescript.Text = "";
        txtQuestionTheme.Text = "";
        // Reselects the blank item with value -1 that InitPage appends; the grid is not refreshed
        // until the next search.
        for (int i = 0; i < ddlUrgency.Items.Count; i++)
        {
            if (ddlUrgency.Items[i].Value.Trim() == "-1")
            {
                ddlUrgency.SelectedIndex = i;
                break;
            }
        }

    }
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Rebinds with the current filter inputs.
        gvBind();
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        SalesCustQuestion custDemand = new SalesCustQuestion();
        foreach (System.Web.UI.WebControls.GridViewRow row in gvCustomerDemand.Rows)
        {
            // Rows that RowDataBound locked have an unchecked, disabled box, so this loop skips
            // them.
            CheckBox chkSel = (CheckBox)row.FindControl("chkSelect");

            if (chkSel.Checked)
            {
                try
                {
                    Label labCode = (Label)row.FindControl("ItemKey");

                    if (labCode != null)
                    {
                        SalesCustQuestionData custData = custDemand.GetListByDemandKey(labCode.Text);
                        // The attachment rows are fetched before the record is deleted, and files
                        // are removed from disk only when Delete reports success; column 3 of each
                        // row is used as the file name inside the File folder.
                        DataTable dtUpFileTB = custDemand.GetUpFilesBLL(labCode.Text);
                        string filedir = Server.MapPath("File") + "\\";
                        if (custDemand.Delete(labCode.Text.Trim()))
                        {
                            if (dtUpFileTB.Rows.Count != 0)
                            {
                                for (int i = 0; i < dtUpFileTB.Rows.Count; i++)
                                {
                                    // Each file is removed inside its own try, so one failing file
                                    // does not stop the others.
                                    try
                                    {
                                        if (System.IO.File.Exists(filedir + dtUpFileTB.Rows[i][3].ToString()))//判断是否存在
                                        {
                                            System.IO.File.Delete(filedir + dtUpFileTB.Rows[i][3].ToString());//删除文件
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // A failure on one row shows the failure message, and the loop goes on to the
                    // next selected row.
                    DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
                }
            }
        }
        DisplayClientMessageByKey("COMMON_MESSAGE_DELETE");
        // Rebinds with the current filters so deleted rows drop out of the list.
        gvBind();
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        gvBind();
    }
    /// <summary>
    /// NewPageIndex is one-based and the grid's PageIndex is zero-based, hence the minus one: pager
    /// page 3 becomes grid index 2.
    /// </summary>
    protected void AspNetPager1_PageChanged(object src, ValraLix.PageChangedEventArgs e) //如果不是浏览页面AspNetPger1_PageChanged的话是，页面跳回首页，内容还会在第二页
    {
        // Takes the filtered gvBind once a search has set the marker, otherwise the unfiltered
        // OnegvBind.
        if (Session["me"] != null)
        {
            AspNetPager1.CurrentPageIndex = e.NewPageIndex;
            gvCustomerDemand.PageIndex = e.NewPageIndex - 1;
            gvBind();
        }
        else
        {
            AspNetPager1.CurrentPageIndex = e.NewPageIndex;
            gvCustomerDemand.PageIndex = e.NewPageIndex - 1;
            OnegvBind();
        }
    }

    protected void imgSelectEmployee_Click(object sender, ImageClickEventArgs e)
    {
        // Takes the employee chosen in the picker from session and removes it, so a later click
        // does not reuse the same choice.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend row = Session["EmployeeExtend"] as EmployeeExtend;
            txtCreator.Value = row.Name;
            iptHidEmpNo.Value = row.EmployeeId;
            Session.Remove("EmployeeExtend");
        }
    }
    protected void imgSelectCust_Click(object sender, ImageClickEventArgs e)
    {
        // When CustomerInfoByKey is null, the name and key fields keep their current values.
        CustomerDO custChoose = CustomerInfoByKey; //跟客户选择的方法有关联
        if (custChoose != null)
        {
            txtCustName.Value = custChoose.CustName.Trim();
            hidCustNo.Text = custChoose.Custkey.Trim();
        }

    }
    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitPage()
    {
        CodeDescription codeDesc = new CodeDescription();
        // Fills the urgency list with codes of type SCS_QUEST_LEVEL_CD in the current language,
        // then appends a blank item with value -1 and selects it, so the list starts on an empty
        // choice.
        ddlUrgency.DataSource = codeDesc.GetCodeDescrByTypeID("SCS_QUEST_LEVEL_CD", MutiLanguageHelper.GetCurrentLangID());//--紧急程度
        ddlUrgency.DataTextField = "CDE_CODE_DESCR";
        ddlUrgency.DataValueField = "CDE_CODE";
        ddlUrgency.DataBind();
        ddlUrgency.Items.Add(new ListItem("", "-1"));
        ddlUrgency.Items[ddlUrgency.Items.Count - 1].Selected = true;

    }
    #region
    protected void gvCustomerDemand_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Runs for every row type, but CanUpdate is only called for data rows, once per row.
        SalesCustQuestion custDemand = new SalesCustQuestion();
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox selCont = (CheckBox)e.Row.FindControl("chkSelect");
            ImageButton btnUpdate = (ImageButton)e.Row.FindControl("ibtnEdit");  //查看或编辑该行操作
            string CustDemandKey = "";
            Label labCode = (Label)e.Row.FindControl("ItemKey");
            CustDemandKey = labCode.Text.Trim();
            // Status 0 leaves the row open to changes. Any other status locks it, and only 1 and 2
            // fill the STUDIO_FORBIT_EDIT tooltip, with "solved" and "not your customer" text
            // respectively.
            string status = custDemand.CanUpdate(UserInfo.EmployeeID, CustDemandKey).ToString();
            if (status != "0")
            {
                if (selCont != null)
                {
                    selCont.Enabled = false;
                    selCont.Checked = false;
                }
                if (btnUpdate != null)
                {
                    btnUpdate.ImageUrl = "~/Images/disedit.png";
                    btnUpdate.Enabled = false;
                    if (status == "1")
                    {
                        btnUpdate.AlternateText = string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_FORBIT_EDIT"), "已解决");
                    }
                    if (status == "2")
                    {
                        btnUpdate.AlternateText = string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_FORBIT_EDIT"), "非您的客户");
                    }
                }                
            }
            else
            {
                // On open rows, the checkbox still depends on delete rights and the edit button on
                // modify rights, so a row can be editable but not deletable.
                if (!Authorization.Validate(User_ID, Function.CUSTOMER_DEMAND_QUERY, Operate.DELETE))
                {
                    if (selCont != null)
                    {
                        selCont.Enabled = false;
                        selCont.Checked = false;
                    }
                }
                #region 操作码  自己绑定
                if (!Authorization.Validate(User_ID, Function.CUSTOMER_DEMAND_QUERY, Operate.MODIFY))
                {
                    btnUpdate.Enabled = false;
                    btnUpdate.ImageUrl = "~/Images/disedit.png";
                }
                else
                {
                    // The record key goes in the query string so the dialog opens that record for
                    // editing.
                    ShowModalDialog2(btnUpdate, "修改客户需求", "SalesBehavior/CustomerDemand/AddCustomerDemand.aspx?id=" + CustDemandKey, 700, 700, true);
                }
                #endregion            
            }
            LinkButton labname = e.Row.FindControl("Link") as LinkButton;  //查看
            // The view link is wired on every data row, whether locked or not.
            ShowModalDialog2(labname, "查看客户需求", "SalesBehavior/CustomerDemand/ShowCustomerDemand.aspx?id=" + CustDemandKey, 700, 700, true);
        }
    }
    /// <summary>
    /// 根据客户KEY得到客户名称
    /// </summary>
    /// <param name="custNo"></param>
    /// <returns></returns>
    protected string getCustNameByCustNo(object custNo)
    {
        // Each call does its own lookup; a null value returns empty, while DBNull is not null and
        // is looked up by its empty string form.
        if (!object.Equals(custNo, null))
        {
            SalesCustQuestion question = new SalesCustQuestion();
            return question.GetCustomerNameByNo(custNo.ToString());
        }
        return "";
    }
    protected string getUrgencyNameByUrgencyNo(object urgencyNo)
    {
        if (!object.Equals(urgencyNo, null))
        {
            SalesCustQuestion question = new SalesCustQuestion();
            // The second argument picks the dictionary: "urgency" here, "state" in
            // getSolveStateByStateNo.
            return question.GetDictionaryNameByNo(urgencyNo.ToString(), "urgency");
        }
        return "";
    }
    protected string getSolveStateByStateNo(object stateNo)
    {
        if (!object.Equals(stateNo, null))
        {
            SalesCustQuestion question = new SalesCustQuestion();
            return question.GetDictionaryNameByNo(stateNo.ToString(), "state");
        }
        return "";
    }
    #endregion

    /// <summary>
    /// 将查询条件保存到报表的service
    /// </summary>
    private void SaveReportInformation()
    {
        string strHead = "";
        // Keyed by user and the demand query function, the same function whose integer value
        // Page_Load passes to the print page.
        Service ser = new Service(User_ID, Function.CUSTOMER_DEMAND_QUERY);
        // Builds the header from the grid, then sets template columns 2, 3, 4 and 7 to
        // caption-and-field pairs separated by a comma; each call takes and returns the whole
        // header string, so the calls must run in this order.
        strHead = ser.BuildGridviewHead(gvCustomerDemand, 2);
        strHead = ser.SetGridviewTemplateField("问题主题,SCQ_QUEST_TITLE", 2, strHead);
        strHead = ser.SetGridviewTemplateField("客户名称,CUST_NAME", 3, strHead);
        strHead = ser.SetGridviewTemplateField("紧急程度,LEVEL_NAME", 4, strHead);
        strHead = ser.SetGridviewTemplateField("是否解决,STATUS_VALUE", 7, strHead);
        ser.SetGridviewHead(strHead);

        // Filters are cleared first so values from an earlier search do not linger; the displayed
        // customer and recorder names are saved rather than their keys, and the urgency item's
        // text rather than its value.
        ser.ClearFilter();
        ser.SetFilter("客户名称", txtCustName.Value);
        ser.SetFilter("问题记录人", txtCreator.Value);
        ser.SetFilter("紧急程度", ddlUrgency.SelectedItem.Text);
        ser.SetFilter("问题主题", txtQuestionTheme.Text);

        ser.SetFilter("提出开始时间", iptDate1.Value);
        ser.SetFilter("提出结束时间", iptDate2.Value);
        ser.SetFilter("问题描述", txtDescript.Text);
    }
}
