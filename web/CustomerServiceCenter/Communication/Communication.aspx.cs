/*
 * Lists customer communication records that match a set of filter controls, with paging, batch
 * delete and per-row view and edit dialogs. On first load, Page_Load drops any cached
 * "SearchResult", then Initialize sets permissions and the default date range, and SearchList runs
 * only when Display allows this function. SearchList and pagerItem_PageChanged both query again
 * through GetDataSource, which reads the filter controls at that moment, so the grid always
 * reflects the current control values. Row binding depends on ViewState["GTEdit"], which is set
 * once in Initialize, and on the current employee ID to decide which rows can be deleted or
 * edited. The delete, new and edit handlers all end by running SearchList again.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource.Customer;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Common.Resources;

public partial class CustomerServiceCenter_Communication_Communication : PageBase
{
    #region 组件

    /// <summary>
    /// Business object used both for the search in GetDataSource and for the batch delete.
    /// </summary>
    private CustCommunication bal = new CustCommunication();
    #endregion

    #region Event Method

    #region Page_Load

    protected void Page_Load(object sender, EventArgs e)
    {
        // A value of -1 marks the response as already expired, so the browser fetches the list
        // again instead of reusing a cached copy.
        Response.Expires = -1;
        // Called for its side effect of making the page emit its client postback script for
        // btnPostBask; the returned string is not used.
        ClientScript.GetPostBackEventReference(btnPostBask, "");

        if(!IsPostBack)
        {
            // Only on the first request is a previously cached search result discarded; postbacks
            // leave the cache as it is.
            if(Cache["SearchResult"]!=null)
            {
                Cache.Remove("SearchResult");
            }
            this.Initialize();
            // When Display returns false, the grid stays unbound on first load.
            if (Display(Function.CUST_COMMUNICATION))
            {
                 this.SearchList();
            }
        }
    }
    #endregion

    #region Class method
    /// <summary>
    /// Runs once, on the first request. It enables New, Delete and Query from the user's Insert,
    /// Delete and Query rights, fills the date fields, wires the client dialogs and binds the
    /// method dropdown, whose first item is the "all" entry (the last argument is true).
    /// </summary>
    protected void Initialize()
    {
        AuthorizationReview(Function.CUST_COMMUNICATION);

        if (Authorization.Validate(UserInfo.UserID, Function.CUST_COMMUNICATION, Operate.Insert))
        {
            btnNew.Enabled = true;
        }
        else
        {
            btnNew.Enabled = false;
        }

        if (Authorization.Validate(UserInfo.UserID, Function.CUST_COMMUNICATION, Operate.Delete))
        {
            btnDelete.Enabled = true;
        }
        else
        {
            btnDelete.Enabled = false;
        }

        if (Authorization.Validate(UserInfo.UserID, Function.CUST_COMMUNICATION, Operate.Query))
        {
            btnQuery.Enabled = true;
        }
        else
        {
            btnQuery.Enabled = false;
        }

        // Stored in ViewState because gvList_RowDataBound also runs on postbacks such as paging
        // and delete, where Initialize does not run. The row binder casts this entry straight to
        // bool, so it must be set here.
        ViewState["GTEdit"] = Authorization.Validate(User_ID, Function.CUST_COMMUNICATION, Operate.Update);
        //客户沟通的起始日期
        txtRequestStartDate.Attributes["onclick"] = "calendar()";
        txtRequestEndDate.Attributes["onclick"] = "calendar()";
        // AddMonths(-1) moves the date to the last valid day of the previous month when the same
        // day does not exist there. Both dates are formatted with the current culture's short date
        // pattern.
        DateTime startDate = System.DateTime.Now.AddMonths(-1);
        DateTime endDate = System.DateTime.Now;
        txtRequestStartDate.Text = startDate.ToShortDateString();
        txtRequestEndDate.Text = endDate.ToShortDateString();

        //“新建客户沟通按钮”的客户端调用语句
        ShowModalDialog(btnNew, "新建客户沟通", "CustomerServiceCenter/Communication/NewCommunication.aspx?Action=ADD", 750, 480, true);

        //“客户沟通方式”下拉菜单
        UIHelper.BindCodesToDdl(ddlMethod, "AXS_OFFER_METHOD", true);

        //每页显示的记录数
        pagerItem.PageSize = gvList.PageSize;

        //“选择沟通人员”的客户端调用语句
        ShowModalDialog2(this.ibtnSearchCreatedby, "选择员工", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
    }
    #endregion

    /// <summary>
    /// Starts a fresh search. It resets to page 1, rebinds the grid from a new query and updates
    /// the pager. It then prepares the print dialog and the Service object's grid header and filter
    /// labels from the same control values, so the printed report describes the search just shown.
    /// </summary>
    protected void SearchList()
    {
        // A new search always starts at the first page, so the stored page index is reset to 1.
        hidFieldPageIndex.Value = "1";
        DataSet ds = GetDataSource();
        gvList.DataSource = ds;
        // The pager's record count is the total number of rows in the first table. The page count
        // used in the info text below is read only after this is set.
        pagerItem.RecordCount = ds.Tables[0].Rows.Count;
        gvList.DataBind();
        // The message format receives the record count as {0} and the page count as {1}.
        this.pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);

        //“打印”按钮的客户端调用语句
        ShowModalDialog2(btnPrint, "打印", "Print.aspx?reportID=" + Function.CUST_COMMUNICATION.ToString("D"), 800, 500, true);

        // The dates are taken exactly as typed in the text boxes.
        string strHead = "",
     strBeginDate = txtRequestStartDate.Text,
     strEndDate = txtRequestEndDate.Text;

        // The Service object is scoped to the current user and this function. The header string is
        // built in three steps, and each step takes the previous string; the numeric arguments are
        // passed as they stand.
        Service svcPdf = new Service(User_ID, Function.CUST_COMMUNICATION);
        strHead = svcPdf.BuildGridviewHead(gvList, 2);
        strHead = svcPdf.SetGridviewTemplateField("客户名称,CUS_NM_LINE", 3, strHead);
        svcPdf.SetGridviewHead(strHead);

        // Clearing first stops filter labels from an earlier search carrying over. Each filter
        // pairs a caption with the text the user sees, so the dropdowns contribute their item
        // text, not their value.
        svcPdf.ClearFilter();
        svcPdf.SetFilter("客户名称", this.txtCustName.Text);
        svcPdf.SetFilter("沟通方式", this.ddlMethod.SelectedItem.Text);
        svcPdf.SetFilter("沟通开始时间", strBeginDate);
        svcPdf.SetFilter("沟通结束时间", strEndDate);
        svcPdf.SetFilter("是否期望联系", this.ddlRequestAnswer.SelectedItem.Text);
        svcPdf.SetFilter("沟通内容", this.txtContent.Text);
        svcPdf.SetFilter("沟通结果", this.txtResult.Text);
        svcPdf.SetFilter("创建人", this.txtCreatedBy.Text);
    }

    /// <summary>
    /// Gathers the filter values into a Hashtable keyed by column name and passes it to the
    /// business layer. Each key is added exactly once, since Hashtable.Add throws on a duplicate
    /// key. The dates stay strings.
    /// </summary>
    private DataSet GetDataSource()
    {
        string reqAnswercode = string.Empty;
        // Index 0 means "any", so the follow-up filter is left empty. The method dropdown, by
        // contrast, always passes its SelectedValue.
        if (this.ddlRequestAnswer.SelectedIndex != 0)
        {
            reqAnswercode = ddlRequestAnswer.SelectedValue;
        }

        string strCustName = txtCustName.Text;
        string strMethod = ddlMethod.SelectedValue;
        string strIsFollowup = reqAnswercode;
        string strContent = txtContent.Text;
        string strResult = txtResult.Text;
        string strBeginDate = txtRequestStartDate.Text;
        string strEndDate = txtRequestEndDate.Text;
        string strCreateBy = this.txtCreatedBy.Text;

        Hashtable ht = new Hashtable();

        // Content and result filters are capped at 400 characters; a 450-character entry keeps
        // only its first 400.
        if (strContent.Length > 400)
        {
            strContent = strContent.Substring(0, 400);
        }
        if (strResult.Length > 400)
        {
            strResult = strResult.Substring(0, 400);
        }
        ht.Add("CUS_NM_LINE", strCustName);
        ht.Add("CCMM_METHOD_CD", strMethod);
        ht.Add("CCMM_ISFOLLOWUP", strIsFollowup);
        ht.Add("CCMM_CONTENT", strContent);
        ht.Add("CCMM_RESULT", strResult);
        ht.Add("CCMM_START_DT", strBeginDate);
        ht.Add("CCMM_END_DT", strEndDate);
        ht.Add("CCMM_CREATE_BY", strCreateBy);

        return bal.SearchCommunicationList(ht);
    }
    #region 选择沟通人员
    /// <summary>
    /// The employee-select dialog leaves its choice in Session["EmployeeExtend"]. The choice is
    /// read once and then removed, so a later click does not reuse it. When nothing is there, both
    /// creator fields are cleared.
    /// </summary>
    protected void ibtnSearchCreatedby_Click(object sender, ImageClickEventArgs e)
    {
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend EmpExtend = Session["EmployeeExtend"] as EmployeeExtend;
            this.hfCreatedBy.Value = EmpExtend.EmployeeId;
            this.txtCreatedBy.Text = EmpExtend.Name;
            Session.Remove("EmployeeExtend");
        }
        else
        {
            this.hfCreatedBy.Value = string.Empty;
            this.txtCreatedBy.Text = string.Empty;
        }
    }
    #endregion
    #region 按钮事件
    /// <summary>
    /// Restores the same defaults that Initialize sets, but does not search again. The grid keeps
    /// its old rows until Query is clicked.
    /// </summary>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        this.txtCustName.Text = string.Empty;
        this.ddlMethod.SelectedIndex = 0;
        //客户沟通的起始日期
        DateTime startDate = System.DateTime.Now.AddMonths(-1);
        DateTime endDate = System.DateTime.Now;
        txtRequestStartDate.Text = startDate.ToShortDateString();
        txtRequestEndDate.Text = endDate.ToShortDateString();
        this.ddlRequestAnswer.SelectedIndex = 0;
        this.txtResult.Text = string.Empty;
        this.txtContent.Text = string.Empty;
        this.txtCreatedBy.Text = string.Empty;
        this.hfCreatedBy.Value = string.Empty;
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        this.SearchList();
    }
    /// <summary>
    /// Queries again with the current filter controls. The pager index is 1-based and the GridView
    /// index is 0-based, so page 3 becomes PageIndex 2, while hidFieldPageIndex keeps the 1-based
    /// 3.
    /// </summary>
    protected void pagerItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataSet myDataSet = GetDataSource();
        this.pagerItem.CurrentPageIndex = e.NewPageIndex;
        this.gvList.PageIndex = e.NewPageIndex - 1;
        this.gvList.DataSource = myDataSet.Tables[0].DefaultView;
        this.gvList.DataBind();
        hidFieldPageIndex.Value = e.NewPageIndex.ToString();

    } 
    /// <summary>
    /// Collects the lbtnKey text of every checked row. For keys A and B, strLog becomes "A,B". With
    /// nothing checked, it shows a warning and returns without calling the business layer.
    /// Otherwise a failure shows only the exception text, and the finally block always runs
    /// SearchList, which also resets the page to 1.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        ArrayList arrLists = new ArrayList();
        int row = 0; //记录操作数
        string strLog = "";
        foreach (GridViewRow gvIndex in this.gvList.Rows)
        {
            CheckBox checkbox = (CheckBox)gvIndex.FindControl("chkSelect");

            if (checkbox != null)
            {
                if (checkbox.Checked)
                {
                    LinkButton key = gvIndex.FindControl("lbtnKey") as LinkButton;
                    arrLists.Add(key.Text);
                    strLog += string.Equals(strLog, string.Empty) ? key.Text : "," + key.Text;
                    row++;
                }
            }
        }

        if (row == 0)
        {
            DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));
            return;
        }

        try
        {
            bal.DeleteCommunications(arrLists);
            if (!string.Equals(strLog, string.Empty))
            {
                DisplayClientMessage(string.Format("客户沟通({0})删除成功!", strLog));
            }
            
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
        finally
        {
            SearchList();
        }
    }
    /// <summary>
    /// Runs the search again, so the grid picks up any record added in the New dialog.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        SearchList();
    }
    #endregion
    /// <summary>
    /// On the header row, wires the select-all checkbox to a client function. On each data row, it
    /// shortens long cells, wires the view and customer dialogs, and limits delete and edit to the
    /// row's creator.
    /// </summary>
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox checkbox = e.Row.FindControl("chkHeader") as CheckBox;
            if (checkbox != null)
            {
                checkbox.Attributes["onClick"] = "showChecked(this)";
            }
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            LinkButton key = e.Row.FindControl("lbtnKey") as LinkButton;
            Label lblCreteby = e.Row.FindControl("lblCreateby") as Label;
            ImageButton imgEdit = e.Row.FindControl("ibtnEdit") as ImageButton;

            Label CustKey = e.Row.FindControl("lblCustKey") as Label;
            Label CustType = e.Row.FindControl("lblCustType") as Label;
            LinkButton lbtnCustomerName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            // Cells 8 and 9 are addressed by position, so reordering the grid's columns changes
            // which values get shortened. Text over 20 characters keeps its first 20 plus "...",
            // so 25 characters become 23.
            if (e.Row.Cells[8].Text.Length > 20)
            {
                e.Row.Cells[8].Text = e.Row.Cells[8].Text.Substring(0, 20) + "...";
            }
            if (e.Row.Cells[9].Text.Length > 20)
            {
                e.Row.Cells[9].Text = e.Row.Cells[9].Text.Substring(0, 20) + "...";
            }
            //“查看”按钮的客户端调用语句
            ShowModalDialog(key, "客户沟通信息", "CustomerServiceCenter/Communication/CommunicationDetail.aspx?sKey=" + key.Text + "&IsView=1", 750, 480, true);

            // The customer link is wired only when the row has its creator label; it opens the
            // customer page in browse mode.
            if (lblCreteby != null)
            {
                // “客户”列的链接，跳转到客户信息界面
                ShowModalDialog(lbtnCustomerName, "CUST_BROWSE", string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=browse", CustKey.Text, CustType.Text), 900, 650, true);
            }
            //当选中的人员记录与当前操作的人员不是同一个时，则不允许删除
            if (lblCreteby != null && !UserInfo.EmployeeID.Equals(lblCreteby.Text))
            {
                chkSelect.Enabled = false;
            }

            // Edit needs both the Update right recorded in Initialize and ownership of the row.
            if ((bool)ViewState["GTEdit"])
            {
                if (imgEdit != null && lblCreteby != null)
                {
                    if (UserInfo.EmployeeID.Equals(lblCreteby.Text))
                    {
                        // In this branch the creator matches, so the earlier ownership check left
                        // chkSelect enabled, and the URL carries Enabled=True.
                        string url = "CustomerServiceCenter/Communication/CommunicationDetail.aspx?sKey=" + key.Text + "&Enabled=" + chkSelect.Enabled;
                        ShowModalDialog(imgEdit, "客户沟通信息", url, 750, 480, true);                        
                    }
                    else
                    {
                        imgEdit.ImageUrl = "~/images/disedit.png";
                        imgEdit.Enabled = false;
                    }
                }
            }
            else
            {
                // Without the Update right, every row's edit icon is greyed out and disabled.
                imgEdit.ImageUrl = "~/images/disedit.png";
                imgEdit.Enabled = false;
            }
        }
    }
    /// <summary>
    /// Runs the search again after an edit postback, so the changes made in the dialog appear in
    /// the grid.
    /// </summary>
    protected void ibtnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        SearchList();
    }
    #endregion
}
