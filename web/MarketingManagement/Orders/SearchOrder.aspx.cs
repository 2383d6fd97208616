/*
 * Searches sales orders by number, customer, status and creation date, shows one page at a time,
 * and sets edit and delete rights for each row. Page_Load works out the user's sales role on every
 * request. On first load it also sets the default date range, the permission-driven buttons and
 * the status list before the first bind. DataBinding is the single path to the grid: whereStr
 * turns the filter boxes into a SQL condition and OrderBLL returns one page. gvOrder_RowDataBound
 * then decides, row by row, what may be edited or selected. Last, SaveReportInformation records
 * the current grid and filters for printing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Text;
using Lorrolio.CRMS.Entities.MarketingManagement;
using Lorrolio.CRMS.DAL.SystemSetting;

public partial class MarketingManagement_Orders_SearchOrder : PageBase
{
    OrderBLL order = new OrderBLL();
    /// <summary>
    /// Code key passed to UIHelper to fill the status drop-down.
    /// </summary>
    protected string ORDERSTATUS = "ORDER_STATUS";
    protected bool isSale;
    protected bool isSaleManager;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, not only the first, because whereStr and gvOrder_RowDataBound read
        // it during postback rebinds.
        isSale = Lorrolio.CRMS.Common.Authorization.ValidateSales(this.User_ID);//是否为业务员

        isSaleManager = Lorrolio.CRMS.Common.Authorization.VaildateSalesManager(this.User_ID);//是否为销售经理

        if (!IsPostBack)
        {
            //设置订单开始查询时间为当月1日
            StringBuilder sbCreateDate = new StringBuilder();
            try
            {
                // The month is not zero-padded, so month 3 gives year-3-01. whereStr parses and
                // reformats this text, so the padding does not reach the query.
                this.txtStartDate.Text = sbCreateDate.Append(DateTime.Now.Year).Append("-").Append(DateTime.Now.Month).Append("-01").ToString();
                this.txtEndDate.Text = DateTime.Now.ToShortDateString();
            }
            catch { }




            this.AuthorizationReview(Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY);
            // Each of the reject and approve links needs two things: the matching system setting
            // read below must be Y (case-insensitive), and the user must hold the matching
            // operation right on the order query function.
            bool reject_sp = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY, Lorrolio.CRMS.Common.Operate.REJECT_SP);
            bool approve_sp = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY, Lorrolio.CRMS.Common.Operate.APPROVE_SP);
            SysslbDA sysslbDA = new SysslbDA();
            // Rows[0] is read directly, so the settings with ids 4 and 5 must each return at least
            // one row.
            string rejectSpSetting = sysslbDA.GetListById(4).Tables[0].Rows[0]["SY_VALUE"].ToString();
            string approveSpSetting = sysslbDA.GetListById(5).Tables[0].Rows[0]["SY_VALUE"].ToString();
            if (rejectSpSetting.ToUpper() == "Y")
            {
                if (reject_sp)
                {
                    this.linkCheck.Visible = true;
                }
                else
                {
                    this.linkCheck.Visible = false;
                }
            }
            else
            {
                this.linkCheck.Visible = false;
            }
            if (approveSpSetting.ToUpper() == "Y")
            {
                if (approve_sp)
                {
                    this.linkApprov.Visible = true;
                }
                else
                {
                    this.linkApprov.Visible = false;
                }
            }
            else
            {
                this.linkApprov.Visible = false;
            }

            btnCreate.Enabled = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY, Lorrolio.CRMS.Common.Operate.CREATE);
            btnDelete.Enabled = Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY, Lorrolio.CRMS.Common.Operate.DELETE);

            // The status list is filled before the first bind because whereStr reads its selected
            // value.
            bindOrderStatus();
            DataBinding(1);

            string url = "MarketingManagement/Orders/CreateOrder.aspx";
            // Both dialogs are attached once, on first load. The print URL carries the query
            // function's numeric value, formatted with D, as its report id.
            ShowModalDialog(this.btnCreate, "ORDER_CREATE", url, 800, 600, true);
            ShowModalDialog2(this.btnPrint, "打印", "Print.aspx?reportID=" + Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY.ToString("D"), 700, 500, true);
        }
    }

    /// <summary>
    /// 初始化订单状态
    /// </summary>
    private void bindOrderStatus()
    {
        UIHelper.BindCodesToDdl(drpOrderStatus, this.ORDERSTATUS, true);
    }

    /// <summary>
    /// 查询条件
    /// </summary>
    /// <returns></returns>
    private string whereStr()
    {
        string odmt_no = txtOrderNumber.Text;
        string odmt_cust_name = txtCustomerName.Text;
        string odmt_status = drpOrderStatus.SelectedValue;//得到订单的全部状态
        // An empty box takes the fixed earliest date. Otherwise the text is parsed and rewritten
        // as yyyy-MM-dd, with the same fallback when parsing fails.
        string startTime = txtStartDate.Text.Trim() == "" ? "1900-01-01" : txtStartDate.Text.Replace("'", "''");
        DateTime startDate;
        startTime = DateTime.TryParse(startTime, out startDate) ? startDate.ToString("yyyy-MM-dd") : "1900-01-01";
        string endTime = string.IsNullOrEmpty(this.txtEndDate.Text.Trim()) ? DateTime.Now.ToShortDateString() : txtEndDate.Text;
        DateTime endDate;
        // An empty or unparseable end date becomes today. In every case one day is added so the
        // whole last day lies inside the between range: day D is sent as D+1 at midnight.
        if (!DateTime.TryParse(endTime, out endDate))
            endDate = DateTime.Now;
        endTime = endDate.AddDays(1).ToShortDateString();


        StringBuilder whereSBuilder = new StringBuilder();
        // Status choices: empty adds nothing, -1 selects completed orders, -2 selects orders with
        // ODMT_STATUS 1, and any other value is parsed as an integer and matched against
        // ODMT_CHECKED. Each branch ends with and, so it joins onto the order number condition
        // that always follows.
        if (drpOrderStatus.SelectedValue != "")
        {
            if (drpOrderStatus.SelectedValue == "-1" || drpOrderStatus.SelectedValue == "-2")
            {
                if (drpOrderStatus.SelectedValue == "-1")
                    whereSBuilder.Append("a.ODMT_COMPLETE = 1 and ");
                else
                    whereSBuilder.Append(" a.ODMT_STATUS = 1 and ");
            }
            else
                whereSBuilder.Append(" a.ODMT_CHECKED = " + int.Parse(drpOrderStatus.SelectedValue) + " and ");
        }

        //业务员只能看到自己客户的订单
        if (isSale)
        {
            // Limits sales staff to orders of customers assigned to their employee id. It also
            // ends with and, for the condition that follows.
            whereSBuilder.Append("  a.ODMT_CUST_KEY in ( select cust_key from cust where CUS_EMP_ID ='" + UserInfo.EmployeeID + " ') and  ");
        }
        // Always appended, so the built condition never ends on a dangling and. An empty box gives
        // '%%'.
        whereSBuilder.Append(" a.ODMT_NO like '%" + odmt_no.Replace("'", "''") + "%'");
        whereSBuilder.Append(" and a.ODMT_CUST_NAME like '%" + odmt_cust_name.Replace("'", "''") + "%'");
        whereSBuilder.Append(" and a.ODMT_CREATE_DT between '" + startTime + "' and '" + endTime + "'");

        return whereSBuilder.ToString();
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataBinding(1);
    }


    /// <summary>
    /// 绑定数据
    /// </summary>
    /// <param name="NewPageIndex"></param>
    private void DataBinding(int NewPageIndex)
    {


        int rowCount;

        string whereStr1 = whereStr();

        // Returns just the requested page, and rowCount carries the total number of matches for
        // the pager.
        DataTable dt = order.searchOrder(whereStr1, NewPageIndex, this.anpLink.PageSize, out rowCount);

        this.anpLink.RecordCount = rowCount;  //总数量给自定义分页用户控件  

        this.gvOrder.DataSource = dt;

        this.gvOrder.DataBind();//数据绑定

        this.anpLink.CurrentPageIndex = NewPageIndex;  //当前页码导航位置

        this.anpLink.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), this.anpLink.RecordCount, this.anpLink.PageCount);
        // tdbg is hidden whenever nothing matches.
        if (rowCount == 0)
            this.tdbg.Visible = false;

        else
            this.tdbg.Visible = true;

        // Called after every bind so the saved report header and filters always match what the
        // grid shows.
        SaveReportInformation();
    }

    /// <summary>
    /// 导航按钮事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void anpLink_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataBinding(e.NewPageIndex); //当页面改变后再次绑定数据  
    }

    /// <summary>
    /// 删除订单
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {

        // Collects the quoted, comma-separated order numbers of checked rows. The trailing empty
        // literal keeps the list well formed: orders A and B give 'A','B','', and no selection
        // gives just ''.
        string odmt_no = "";
        foreach (GridViewRow row in gvOrder.Rows)
        {

            CheckBox cb = (CheckBox)row.Cells[0].FindControl("chkSingleSelect");
            LinkButton lkViewOrder = row.FindControl("lkViewOrder") as LinkButton;
            // Rows without the view link are skipped. gvOrder_RowDataBound leaves the checkbox
            // enabled only on deletable rows.
            if (lkViewOrder != null && cb.Checked)
            {
                odmt_no = odmt_no + "'" + lkViewOrder.Text.Replace("'", "''") + "',";
            }
        }
        odmt_no += "''";
        // On success the current page is rebound so the deleted orders disappear. On failure the
        // grid is left as it was.
        if (order.deleteOrder(odmt_no))
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE");
            DataBinding(anpLink.CurrentPageIndex);
        }
        else
        {
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
        }
    }
    protected void ibtnEdit_Click(object sender, EventArgs e)
    {
        // Postbacks from a row's edit control rebind from page one.
        DataBinding(1);
    }
    protected void lkViewOrder_Click(object sender, EventArgs e)
    {
        // Postbacks from a row's view link also rebind from page one.
        DataBinding(1);
    }
    /// <summary>
    /// gdv每行绑定数据事件，判断每行做何种操作
    /// </summary>
    protected void gvOrder_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The bound DataRowView supplies values not read from grid cells, such as the
            // customer's employee and the order's creator.
            DataRowView dataRow = e.Row.DataItem as DataRowView;  //单行数据
            
            //得到控件
            CheckBox checkBoxSelect = e.Row.Cells[0].FindControl("chkSingleSelect") as CheckBox;
            ImageButton ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            LinkButton lbtnOrderNo = e.Row.FindControl("lkViewOrder") as LinkButton;

            //根据单据状态来判断
            string odmt_checked = e.Row.Cells[8].Text;
            //拿到数据源的值
            object custEmpId = dataRow["CustEmpID"];

            //订单创建人
            object createUser = dataRow["odmt_create_by"];

            //得到订单审批流程标志 
            Sysslb sysslb = new Sysslb();
            // The flow flag decides which check state an owner may still edit: state 2 under flag
            // 1 or 2, and state 5 under flag 3. Drafts, state 0, are editable under any flag.
            object flowFlag = sysslb.GetFlowFlag();

            //根据订单的状态判断是否可编辑 
            bool canEdit = false;

            //注册订单编辑和查看事件
            if (lbtnOrderNo != null)
            {
                // Both dialogs take the order number from the view link's text. A row without that
                // link is left untouched by the rest of this handler.
                string editLink = "MarketingManagement/Orders/EditOrder.aspx?orderNumber=" + lbtnOrderNo.Text.Trim();
                string viewLink = "MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + lbtnOrderNo.Text.Trim();

                ShowModalDialog2(ibtnEdit, "ORDER_EDIT", editLink, 800, 550, true);
                ShowModalDialog2(lbtnOrderNo, "ORDER_VIEW", viewLink, 800, 550, true);
            }
            else
            { return; }


            // Sales staff get the state-based edit rule on every row they see, since whereStr
            // already limits them to their own customers. Other users get it only for orders whose
            // customer employee or creator is themselves.
            if (isSale)
            {
                if (Convert.ToInt32(flowFlag) == 1 || Convert.ToInt32(flowFlag) == 2)
                {
                    if (odmt_checked == "2")
                    {
                        canEdit = true;
                    }
                }
                if (Convert.ToInt32(flowFlag) == 3)
                {
                    if (odmt_checked == "5")
                    {
                        canEdit = true;
                    }
                }
                if (odmt_checked == "0")//草稿
                {
                    canEdit = true;
                }
                if (!canEdit)
                {
                    ibtnEdit.Enabled = false;
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                }
                else
                {
                    // A row that passes the state rule still needs the UPDATE right on the order
                    // query function before its edit button stays active.
                    if (!Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY, Lorrolio.CRMS.Common.Operate.UPDATE))
                    {
                        ibtnEdit.Enabled = false;
                        ibtnEdit.ImageUrl = "~/images/disedit.png";
                    }
                }
            }
            else if (custEmpId != null && Convert.ToString(custEmpId) == UserInfo.EmployeeID ||
                createUser != null && Convert.ToString(createUser) == UserInfo.EmployeeID)
            {
                if (Convert.ToInt32(flowFlag) == 1 || Convert.ToInt32(flowFlag) == 2)
                {
                    if (odmt_checked == "2")
                    {
                        canEdit = true;
                    }
                }
                if (Convert.ToInt32(flowFlag) == 3)
                {
                    if (odmt_checked == "5")
                    {
                        canEdit = true;
                    }
                }
                if (odmt_checked == "0")
                {
                    canEdit = true;
                }

                if (!canEdit)
                {
                    ibtnEdit.Enabled = false;
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                }
                else
                {
                    if (!Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY, Lorrolio.CRMS.Common.Operate.UPDATE))
                    {
                        ibtnEdit.Enabled = false;
                        ibtnEdit.ImageUrl = "~/images/disedit.png";
                    }
                }
            }
            else
            {
                // Orders the user neither sells nor owns cannot be edited or selected for
                // deletion.
                checkBoxSelect.Enabled = false;
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }

            string odmt_status = e.Row.Cells[9].Text;//订单删除状态
            // Only drafts with ODMT_STATUS 0 can be ticked for deletion, whoever owns them.
            if (odmt_checked != "0" || odmt_status != "0")
            {
                checkBoxSelect.Enabled = false;
            }
            // Rows with status 1 lose both controls and get their status cell highlighted.
            if (odmt_status == "1")
            {
                checkBoxSelect.Enabled = false;
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                e.Row.Cells[5].Style.Add("background-color", "#FFFFcc");
            }

            // Completed orders are locked the same way, overriding the rules above, and their
            // status cell text is replaced with the completed label.
            string complete = e.Row.Cells[10].Text;//订单完成状态
            if (complete == "1")
            {
                checkBoxSelect.Enabled = false;
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                e.Row.Cells[5].Text = "已完成";
            }
        }
    }

    /// <summary>
    /// 新建订单后重新绑定数据
    /// </summary>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        // Rebinds the current page so a newly created order shows up without a page change.
        DataBinding(anpLink.CurrentPageIndex);
    }

    /// <summary>
    /// 保存报表信息
    /// </summary>
    private void SaveReportInformation()
    {
        string strHeader = "";
        Lorrolio.CRMS.Common.Service serv = new Lorrolio.CRMS.Common.Service(this.User_ID, Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY);
        // Builds the header from the grid starting at column 2, then adds the order number
        // template column by caption and field name before saving it.
        strHeader = serv.BuildGridviewHead(gvOrder, 2);
        strHeader = serv.SetGridviewTemplateField("订单编号,ODMT_NO", 2, strHeader);
        serv.SetGridviewHead(strHeader);
        // Filters are cleared first so each save holds only the current search values.
        serv.ClearFilter();
        serv.SetFilter("订单编号", this.txtOrderNumber.Text);
        serv.SetFilter("客户名称", this.txtCustomerName.Text);
        // The selected item's display text is saved, not its code value.
        serv.SetFilter("订单状态", this.drpOrderStatus.SelectedItem.Text);
        serv.SetFilter("起始时间", this.txtStartDate.Text);
        serv.SetFilter("终止时间", this.txtEndDate.Text);
    }
}
