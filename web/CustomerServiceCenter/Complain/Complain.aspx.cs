/*
 * Lists customer complaints so they can be searched, paged and deleted. On first load the page
 * drops this session's cached result, sets button permissions and default filters, and calls
 * SearchList if Display allows the complaint-management function. Search results are kept in Cache
 * under the session ID plus "SearchResult". Page changes read them back and query again only if
 * the entry is gone. The employee and product picker dialogs leave their choice in Session, and
 * the image-button click handlers copy it into the filter boxes and then remove it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using Lorrolio.CRMS.Entities.MarketAnalysis;

using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using ValraLix;

public partial class CustomerServiceCenter_Complain_Complain : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A value of -1 marks the response as already expired, so the browser fetches the list
        // again instead of reusing a stored copy.
        Response.Expires = -1;
        // The returned string is discarded. The call makes the page emit its postback script, so
        // client script can post back through btnPostBask, whose handler queries again at the page
        // held in hidFieldPageIndex.
        this.ClientScript.GetPostBackEventReference(btnPostBask, "");
        if (!this.IsPostBack)
        {
            // A result cached by an earlier visit in the same session is dropped so that paging
            // never shows rows from an old search.
            if (Cache[Session.SessionID + "SearchResult"] != null)
            {
                Cache.Remove(Session.SessionID + "SearchResult");
            }
            Initialize();
            if (Display(Function.ComplaintManagement_ComplaintManage))
            {
                SearchList();
            }
        }
    }

    /// <summary>
    /// Sets the New, Delete and Search buttons from the user's Add, Delete and Search rights. It
    /// then wires the client-side scripts and dialogs and fills the default filters.
    /// </summary>
    protected void Initialize()
    {
        if (Authorization.Validate(UserInfo.UserID, Function.ComplaintManagement_ComplaintManage, Operate.Add))
        {
            this.btnNew.Enabled = true;
        }
        else
        {
            this.btnNew.Enabled = false;
        }

        if (Authorization.Validate(UserInfo.UserID, Function.ComplaintManagement_ComplaintManage, Operate.Delete))
        {
            this.btnDelete.Enabled = true;
        }
        else
        {
            this.btnDelete.Enabled = false;
        }

        if (Authorization.Validate(UserInfo.UserID, Function.ComplaintManagement_ComplaintManage, Operate.Search))
        {
            this.btnSearch.Enabled = true;
        }
        else
        {
            this.btnSearch.Enabled = false;
        }
        AuthorizationReview(Function.ComplaintManagement_ComplaintManage);


        txtStartTime.Attributes["onclick"] = "calendar()";
        txtEndTime.Attributes["onclick"] = "calendar()";
        // The trailing "return false" keeps this button from posting back, so showing or hiding
        // the extra conditions stays on the client. GetDataSource reads those extra filters only
        // when hfMoreCondition holds "1".
        btnMoreCondition.Attributes["onclick"] = string.Format("DisplayControl('moreCondition','{0}');event.returnValue = false;return false;", hfMoreCondition.ClientID);

        //show modal dialog
        ShowModalDialog(imgSelectProduct, "选择产品", "MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle ", 800, 600, true);
        // The three employee pickers open the same dialog URL. imgSelect_Click tells them apart by
        // the ID of the button that was clicked.
        ShowModalDialog(imgPerson, "选择被投诉人", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
        
        ShowModalDialog(imgProcesser, "选择处理人", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
        ShowModalDialog(imgCreater, "选择创建人", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);

        ShowModalDialog2(btnNew, "新建客户投诉", "CustomerServiceCenter/Complain/NewComplain.aspx?Action=ADD", 480, 530, true);

        // The confirm text and the nothing-selected warning are placed into the OnDelete call as
        // quoted string literals.
        btnDelete.Attributes["onclick"] = string.Format("OnDelete('{0}','{1}')", Resource.GetString("COMMON_MESSAGE_DELETE_CONFIRM"), Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));
       

        hfProductID.Value = string.Empty ;
 
        // The default range runs from one month ago to today. For example, on 15 March it is 15
        // February to 15 March, and on 31 March AddMonths clamps the start to the last day of
        // February.
        DateTime startime = DateTime.Now.AddMonths(-1);
        DateTime endtime = DateTime.Now;
        txtStartTime.Text = startime.ToShortDateString();
        txtEndTime.Text = endtime.ToShortDateString();
        UIHelper.BindCodesToDdl(ddlCompType, "CCMP_COMP_TYPE_CD", true);
        UIHelper.BindCodesToDdl(ddlUrgencyType, "CCN_EMER_CD", true);
        UIHelper.BindCodesToDdl(ddlStatus, "CCMP_STATUS_CD", true);
        Lorrolio.CRMS.BLL.SystemSetting.Employee employee = new Lorrolio.CRMS.BLL.SystemSetting.Employee();
        employee.GetEmployee();
    }

    #region 编辑
    protected void imgEdit_Click(object sendre, EventArgs e)
    {
        SearchList();
    }

    #endregion

    #region 查询
    protected void Button1_Click(object sender, EventArgs e)
    {
        SearchList();
    }

    /// <summary>
    /// Goes back to page 1 and caches fresh results for the session. It then binds the grid, writes
    /// the pager's record and page counts, and records the grid header and current filter values
    /// with Service.
    /// </summary>
    protected void SearchList()
    {
        hidFieldPageIndex.Value = "1";
        DataSet ds = GetDataSource();
        // pagerItem_PageChanged reads this cache entry so that a page change does not run the
        // query again.
        Cache[Session.SessionID + "SearchResult"] = ds;
        grList.DataSource = ds;
        pagerItem.RecordCount = ds.Tables[0].Rows.Count;
        grList.DataBind();

        // The format string gets the record count first and the page count second.
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);

        // The report ID is the function's numeric enum value, written with the "D" format.
        ShowModalDialog2(btnPrint, "打印", "Print.aspx?reportID=" + ((int)Function.ComplaintManagement_ComplaintManage).ToString("D"), 800, 500, true);

        string head = "";
        Service service = new Service(User_ID, Function.ComplaintManagement_ComplaintManage);
        head = service.BuildGridviewHead(grList, 2);
        head = service.SetGridviewTemplateField("客户名称,CUS_NM_LINE", 3, head);
        service.SetGridviewHead(head);

        // Filters are cleared before they are set again. Each one pairs a label with the text
        // currently shown in the matching control.
        service.ClearFilter();
        service.SetFilter("被投诉人", txtCompPerson.Text);
        service.SetFilter("客户名称", txtCustName.Text);
        service.SetFilter("投诉类型", ddlCompType.SelectedItem.Text);

        service.SetFilter("投诉开始时间", txtStartTime.Text);
        service.SetFilter("投诉结束时间", txtEndTime.Text);
        service.SetFilter("请求处理", ddlIsRequest.SelectedItem.Text);
        service.SetFilter("是否已处理", ddlIsDeal.SelectedItem.Text);
        service.SetFilter("紧急程度", ddlUrgencyType.SelectedItem.Text);
        service.SetFilter("投诉状态", ddlStatus.SelectedItem.Text);
        service.SetFilter("被投诉产品", txtProduct.Text);

        service.SetFilter("被投诉人", txtCompPerson.Text);
        service.SetFilter("处理人", txtProcesser.Text);
        service.SetFilter("创建人", txtCreater.Text);

       



    }

  

    /// <summary>
    /// Turns the filter controls into arguments for SearchComplaints, with results sorted by
    /// creation date, newest first.
    /// </summary>
    private DataSet GetDataSource()
    {
        CustComplaint complaint = new CustComplaint();

        string custName = txtCustName.Text;
        // "0" stands for the first, no-filter item in the list. int.Parse turns it into the
        // numeric complaint type further down.
        string compType = "0";
        if (ddlCompType.SelectedIndex > 0)
        {
            compType = ddlCompType.SelectedValue;
        }

        // Convert.ToInt32 requires both of these lists to have numeric item values.
        int requestDeal = Convert.ToInt32(ddlIsRequest.SelectedValue);
        int isDeal = Convert.ToInt32(ddlIsDeal.SelectedValue);

        // Index 0 is the no-filter item, so it sends an empty string.
        string urgeType = ddlUrgencyType.SelectedIndex == 0 ? "" : ddlUrgencyType.SelectedValue;

        DateTime startTime = System.DateTime.Now.AddMonths(-1);
        DateTime endTime = System.DateTime.Now;

       
        // Text that cannot be parsed falls back to the defaults. For example, "abc" in the start
        // box becomes one month ago.
        try
        {
            startTime = Convert.ToDateTime(txtStartTime.Text);
        }
        catch
        {
            startTime = System.DateTime.Now.AddMonths(-1);
        }
        try
        {
            endTime = Convert.ToDateTime(txtEndTime.Text);
        }
        catch
        {
            endTime = System.DateTime.Now;
        }
        // The dates actually used are written back so the boxes show what was searched.
        txtStartTime.Text = startTime.ToShortDateString();
        txtEndTime.Text = endTime.ToShortDateString();
       
        string status = ddlStatus.SelectedIndex == 0 ? string.Empty : ddlStatus.SelectedValue ;
        string prodContactPerson = string.Empty;
        string compPerson = string.Empty;
        string creator = string.Empty;
        string processer = string.Empty;

        // These four filters apply only when the extra-conditions row is marked open. Otherwise
        // they are sent as empty strings, so values left in the collapsed row do not narrow the
        // results.
        if (hfMoreCondition.Value.Equals("1"))
        {
            prodContactPerson = UIHelper.CorrectText(txtProduct.Text);
            compPerson = UIHelper.CorrectText(txtCompPerson.Text);
            creator = UIHelper.CorrectText(txtCreater.Text);
            processer = UIHelper.CorrectText(txtProcesser.Text);
        }

       DataSet ds= complaint.SearchComplaints(custName, int.Parse(compType), startTime, endTime,
                requestDeal, isDeal, urgeType, status, prodContactPerson, compPerson,
                processer, creator, UserInfo.EmployeeID, this.HasAllCustPermisson, true, " CCMP_CREATE_DT DESC ");
       return ds;

    }

    /// <summary>
    /// True only when the user has View rights on the officer-customer security function. The value
    /// goes to SearchComplaints to widen which customers' complaints are returned.
    /// </summary>
    protected bool HasAllCustPermisson
    {
        get
        {
            
            bool hasPermission = true;
            if (!Authorization.Validate(UserInfo.UserID, Function.AdminiSafeSetting_Security_ViewOfficerCustomer, Operate.View))
            {
                hasPermission = false;
            }
            
            return hasPermission;
        }
    }

    /// <summary>
    /// Reuses the cached DataSet. If the cache entry has been evicted, it queries again with the
    /// current filter controls.
    /// </summary>
    protected void pagerItem_PageChanged(object src, PageChangedEventArgs e)
    {
        DataSet ds;
        if (Cache[Session.SessionID + "SearchResult"] != null)
        {
            ds = Cache[Session.SessionID + "SearchResult"] as DataSet;
        }
        else
        {
            ds = GetDataSource();
        }
        pagerItem.CurrentPageIndex = e.NewPageIndex;
        // The pager counts pages from 1 and the GridView from 0, so page 3 becomes PageIndex 2.
        grList.PageIndex = e.NewPageIndex-1;
        grList.DataSource = ds.Tables[0].DefaultView;
        grList.DataBind();

        // The page number is saved so that btnPostBask_Click can come back to the same page.
        hidFieldPageIndex.Value = e.NewPageIndex.ToString();

    }

    /// <summary>
    /// A row's checkbox is enabled only for status "0" complaints created by the current employee.
    /// Its edit button works only for status "0" with Save rights, and then opens NewComplain in
    /// EDIT mode with that row's complaint number.
    /// </summary>
    protected void grList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        string itemCheckIDSuffix = "cbItem";
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView dr = e.Row.DataItem as DataRowView;
            ImageButton imgbtn = e.Row.FindControl("imgEdit") as ImageButton;
            CheckBox checkItem = e.Row.FindControl(itemCheckIDSuffix) as CheckBox;
            // Rows with a null status keep the control states set in the markup.
            if (!Convert.IsDBNull(dr["CCMP_STATUS_CD"]))
            {
                string status = dr["CCMP_STATUS_CD"].ToString();//状态
                string creator = dr["CCMP_CREATE_BY"].ToString();//创建人
                if (checkItem != null)
                {
                    if (status == "0")//新建
                    {
                        if (creator == base.UserInfo.EmployeeID)
                        {
                            checkItem.Enabled = true;
                        }
                        else
                        {
                            checkItem.Enabled = false;
                        }
                    }
                    else
                    {
                        checkItem.Enabled = false;
                    }
                }
                if (imgbtn != null)
                {
                    if (status == "0")
                    {

                        if (Authorization.Validate(UserInfo.UserID, Function.ComplaintManagement_ComplaintManage, Operate.Save))
                        {
                            imgbtn.Enabled = true;
                            ShowModalDialog2(imgbtn, "投诉编辑", string.Format("CustomerServiceCenter/Complain/NewComplain.aspx?Action=EDIT&CMPNO={0}", Convert.ToString (dr["CCMP_CCMP_NO"])), 480, 560, true);

                        }
                        else
                        {
                            imgbtn.Enabled = false;
                            // The swapped image shows the edit button as unavailable.
                            imgbtn.ImageUrl = "~/Images/disedit.png";
                        }
                    }
                    else
                    {
                        imgbtn.Enabled = false;
                        imgbtn.ImageUrl = "~/Images/disedit.png";
                       
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 当前查询的页号
    /// </summary>
    protected string PageIndex
    {
        get { return hidFieldPageIndex.Value; }
    }
    /// <summary>
    /// Queries again with the current filters instead of the cache, then binds at the saved page
    /// without going back to page 1. For example, a hidden value of "3" gives pager page 3 and grid
    /// index 2.
    /// </summary>
    protected void btnPostBask_Click(object sender, EventArgs e)
    {
        DataSet ds = GetDataSource();
        Cache[Session.SessionID + "SearchResult"] = ds;
        pagerItem.CurrentPageIndex = Convert.ToInt32(hidFieldPageIndex.Value);
        grList.PageIndex = pagerItem.CurrentPageIndex - 1;
        grList.DataSource = ds;
        pagerItem.RecordCount = ds.Tables[0].Rows.Count;
        grList.DataBind();
        pagerItem.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerItem.RecordCount, pagerItem.PageCount);
    }

    #region 删除
    /// <summary>
    /// Collects the lblNO text of the checked rows as a quoted, comma-separated list, for example
    /// 'C001','C002'. It deletes those complaints and their deal records, then refreshes the list.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        StringBuilder ids = new StringBuilder();

        string itemCheckIDSuffix = "cbItem";
        foreach (GridViewRow gr in grList.Rows)
        {
            CheckBox checkItem = gr.FindControl(itemCheckIDSuffix) as CheckBox;
            {
                if (checkItem.Checked)
                {
                    Label lblNo = gr.FindControl("lblNO") as Label;
                    if (lblNo != null)
                    {
                        ids.AppendFormat("'{0}',", lblNo.Text.Trim());
                    }
                }
            }
        }

        // The trailing comma is removed. An empty builder means no row was checked, so the method
        // shows a warning and stops.
        if (ids.Length > 0)
        {
            ids.Remove(ids.Length - 1, 1);
        }
        else
        {
            DisplayClientMessage(Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));
            return;
        }

        CustComplaint complaint = new CustComplaint();
        // If either delete throws, the failure message is shown and the refresh is skipped.
        try
        {
            complaint.Delete(ids);
            CustDealService dealService = new CustDealService();
            dealService.Delete("2",ids);
        }
        catch
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
            return;
        }
        DisplayClientMessage(Resource.GetString("COMMON_MESSAGE_DELETE"));
        // The list is rebuilt on page 1 once the deleted rows are gone.
        SearchList();
    }
    #endregion

    protected void Button2_Click(object sender, EventArgs e)
    {
        SearchList();
    }  

    #region 员工
    /// <summary>
    /// The dialog leaves the chosen employee in Session["EmployeeExtend"]. The entry is removed
    /// after use so a later click cannot reuse it, and when it is absent no box changes.
    /// </summary>
    protected void imgSelect_Click(object sender, ImageClickEventArgs e)
    {
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend employee = Session["EmployeeExtend"] as EmployeeExtend;
            ImageButton button = sender as ImageButton;
            if (button.ID == this.imgPerson.ID)
            {
                this.txtCompPerson.Text =employee.Name;
            }
            else if (button.ID == this.imgProcesser.ID)
            {   
                this.txtProcesser.Text = employee.Name;
            }
            else if (button.ID == this.imgCreater.ID)
            {
                this.txtCreater.Text =employee.Name;
            }
            
            Session.Remove("EmployeeExtend");
        }
    }
    #endregion

    #region 产品
    /// <summary>
    /// When Session holds no product, for example because the dialog was closed without choosing
    /// one, the product text and ID are cleared.
    /// </summary>
    protected void imgSelectProduct_Click(object sender, ImageClickEventArgs e)
    {
        if (Session["PRODUCT"] != null)
        {
            ProductSelect product = (ProductSelect)Session["PRODUCT"];
            txtProduct.Text = product.ProdShortDesc;
            hfProductID.Value = product.ProdProdCd;
            Session.Remove("PRODUCT");
        }
        else
        {
            this.txtProduct.Text = string.Empty;
            hfProductID.Value = string.Empty;
        }
    }
    #endregion

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Resets every filter to the defaults that Initialize sets, but does not search.
    /// </summary>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        txtCustName.Text = string.Empty;
        this.ddlCompType.SelectedIndex = 0;
        DateTime start = DateTime.Now.AddMonths(-1);
        DateTime end = DateTime.Now;
        txtStartTime.Text = start.ToShortDateString();
        txtEndTime.Text = end.ToShortDateString();
        ddlIsRequest.SelectedIndex = 0;
        ddlIsDeal.SelectedIndex = 0;
        ddlUrgencyType.SelectedIndex = 0;
        ddlStatus.SelectedIndex = 0;
        this.txtProduct.Text = string.Empty;
        hfProductID.Value = string.Empty;
        this.txtCompPerson.Text = string.Empty;
        txtCreater.Text = string.Empty;
        txtProcesser.Text = string.Empty;
    }
   
}
