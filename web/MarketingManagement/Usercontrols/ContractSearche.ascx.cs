/*
 * Searches sales contracts and shows them in a paged grid with per-row view, edit and delete
 * actions. The search text boxes become a SQL condition string plus matching SqlParameters, which
 * go to ContractBLL.GetSearcheResult. A non-empty result is kept in ViewState through the Contract
 * property. Reading Contract also sets isNotProduct: when ViewState holds nothing, it falls back
 * to ContractBLL.GetContractMastDataTable(false), and the grid binding and row handlers then hide
 * or skip row controls. Picker popups hand values back through Session. Each search also records
 * the grid headers and filters with Service for printing.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerData;
using System.Collections.Generic;
using System.Data.SqlClient;


public partial class MarketingManagement_Usercontrols_ContractSearche : UserControlBase
{
    protected TextBox txt_SC_NO;
    protected TextBox txt_SC_CONT_NAME;
    protected TextBox txt_CUS_NM_LINE;
    protected ImageButton btn_CustSearche;
    protected TextBox txt_SC_SIGNED_EMP_NAME;
    protected ImageButton imgSelectSigner;
    protected TextBox txt_SC_CONT_EFFE_DT;
    protected TextBox txt_SC_SIGNED_DT;
    protected TextBox txt_SC_ORDER_NO;
    protected ImageButton btn_OrderSearche;
    protected Button btn_Searche;
    protected Button btnClear;
    protected GridView gv_Contract;
    protected ValraLix.AspNetPager pagerNav;
    protected Button btn_New;
    protected Button btn_Del;
    protected HtmlInputButton btnPrint;

    /// <summary>
    /// 销售合同datatable
    /// </summary>
    private DataTable Contract
    {
        // Reading this property has a side effect: it sets isNotProduct, which GridViewDataBing,
        // gv_Contract_RowDataBound and pagerNav_PageChanged check afterwards, so Contract must be
        // read before those checks. The fallback table is not cached, so every read while
        // ViewState is empty calls ContractBLL again.
        get
        {
            if (ViewState["Contract"] == null)
            {
                DataTable dtContract = ContractBLL.GetContractMastDataTable(false);
                isNotProduct = true;
                return dtContract;
            }
            else
            {
                isNotProduct = false;
                return ViewState["Contract"] as DataTable;
            }
        }

        // Stored in ViewState, so the table travels with the page between postbacks;
        // btn_Searche_Click clears it to null first and sets it again only when a search returns
        // rows.
        set
        {
            ViewState["Contract"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.OnInitialDisplay();
            // The report ID is the integer value of Function.销售合同 formatted with "D", so the print
            // dialog opens Print.aspx for that function's report.
            string contractUrl = "Print.aspx?reportID=" + ((int)Function.销售合同).ToString("D");
            PageBase.ShowModalDialog2(btnPrint, "打印", contractUrl, 700, 500, true);
        }
        else
        {
            this.OnPostBack();
        }

        // Runs on every request, first load and postback alike, so data-binding expressions on
        // btn_Del are evaluated each time.
        btn_Del.DataBind();//实现删除提示
    }

    /// <summary>
    /// 初始化绑定数据
    /// </summary>
    private void OnInitialDisplay()
    {
        //权限检索
        this.AuthorizationReview(Function.销售合同);
        //页面初始化时,绑定合同信息
        this.GridViewDataBing();
        //建立弹出日历的文本框
        txt_SC_CONT_EFFE_DT.Attributes.Add("onfocus", "calendar()");
        txt_SC_SIGNED_DT.Attributes.Add("onfocus", "calendar()");

        // New is enabled only when the user holds the add right on the sales contract function;
        // the delete confirmation script below is attached whatever the rights.
        btn_New.Enabled = Authorization.Validate(User_ID, Function.销售合同, Operate.新增);
        //删除
        btn_Del.Attributes["onclick"] = string.Format("OnDelete('{0}','{1}')",
           Resource.GetString("COMMON_MESSAGE_DELETE_CONFIRM"), Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));

        // Runs the search with a null sender after the first bind, so the grid is rebound with the
        // filtered result; with empty text boxes, only the salesperson restriction applies, if
        // any.
        btn_Searche_Click(null, null);
    }

    private void OnPostBack()
    {

    }

    /// <summary>
    /// Binds the grid from Contract, then syncs the pager: the record count is the whole table's
    /// row count, and the current page is the grid's zero-based PageIndex plus one, so PageIndex 0
    /// shows as page 1.
    /// </summary>
    private void GridViewDataBing()
    {
        gv_Contract.DataSource = Contract;
        gv_Contract.DataBind();

        if (isNotProduct)
        {
            // When the fallback table is bound, the first row's checkbox and edit button are
            // hidden and its third cell is blanked; if the grid has no rows, Rows[0] throws and
            // the catch ignores it.
            try
            {
                //隐藏第一列，操作列和选项列
                gv_Contract.Rows[0].Cells[0].FindControl("cbAlterItem").Visible = false;
                gv_Contract.Rows[0].Cells[1].FindControl("ibtnEdit").Visible = false;
                gv_Contract.Rows[0].Cells[2].Text = "";
            }
            catch
            {
                ;
            }
        }


        // Reads Contract again; with an empty ViewState this repeats the fallback query.
        pagerNav.RecordCount = Contract.Rows.Count;
        pagerNav.PageSize = gv_Contract.PageSize;
        //由于gridview的pageindex是从零开始的
        pagerNav.CurrentPageIndex = gv_Contract.PageIndex + 1;
        //页面显示记录列
        pagerNav.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerNav.RecordCount, pagerNav.PageCount);
    }

    /// <summary>
    /// 单据删除单击处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Del_Click(object sender, EventArgs e)
    {
        //删除计数
        int count = 0;
        DataTable dt = Contract;
        bool selected = false;
        //检查是否有选中的合同信息
        foreach (GridViewRow gvr in gv_Contract.Rows)
        {
            CheckBox chk = gvr.Cells[0].FindControl("cbAlterItem") as CheckBox;
            if (chk != null && chk.Checked)
            {
                // Maps the page row to the table row by page offset: on PageIndex 1 with PageSize
                // 10, the third row (count 2) deletes table row 12. For a loaded row, Delete only
                // marks it Deleted, so it stays in dt.Rows and later positions do not shift.
                dt.Rows[gv_Contract.PageIndex * gv_Contract.PageSize + count].Delete();
                selected = true;
            }
            // count advances for every grid row, checked or not, so it always equals the row's
            // position on the page.
            count++;
        }

        if (selected)
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                    // A Deleted row rejects reads of its current version, so SC_NO is taken from
                    // DataRowVersion.Original for each marked row before ContractBLL.Delete.
                    ContractBLL.Delete(dr["SC_NO", DataRowVersion.Original].ToString());
                }
            }
            // Re-running the search reloads contracts from the database and replaces the marked
            // table held in ViewState.
            this.btn_Searche_Click(null, null);
        }
        else
        {
            DisplayClientMessage("请选择一个要删除的合同单据.");
        }

    }

    protected void btn_New_Click(object sender, EventArgs e)
    {
        // Refreshes the grid by re-running the search with the current text box values.
        this.btn_Searche_Click(null, null);
    }

    #region 属性

    /// <summary>
    /// 客户姓名
    /// </summary>
    public string CustName
    {
        get
        {
            return "Cust";
        }
    }

    #endregion

    /// <summary>
    /// 在此事件中可以调试参数的信息
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e)
    {
        // These dialogs are attached on every request, postbacks included, after the event
        // handlers have run.
        base.OnPreRender(e);

        //客户查询
        string simpleSerchUrl = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/NewContract.ascx";
        simpleSerchUrl = PageBase.GetHttpHostPath("/CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search");
        // The customer picker opens the general customer page in search mode;
        // btn_CustSearche_Click1 reads the chosen customer through CustomerInfoByKey.
        PageBase.ShowModalDialog(btn_CustSearche, "CUST_SERCHE_CUST", simpleSerchUrl, 800, 600, true);

        //选择签订人
        simpleSerchUrl = PageBase.GetHttpHostPath("/SystemSetting/EmployeeSelect.aspx?SearchType=search");
        PageBase.ShowModalDialog(imgSelectSigner, "选择签订人", simpleSerchUrl, 800, 600, true);

        //查找订单
        simpleSerchUrl = PageBase.GetHttpHostPath("/MarketingManagement/Orders/FindOrder.aspx?SearchType=search");
        PageBase.ShowModalDialog(btn_OrderSearche, "查找订单", simpleSerchUrl, 800, 600, true);

        //新建
        simpleSerchUrl = PageBase.GetHttpHostPath("/CommonPage.aspx?Val=MarketingManagement/Usercontrols/NewContract.ascx");

        PageBase.ShowModalDialog(btn_New, "新建销售合同", simpleSerchUrl, 800, 600, true);
    }

    /// <summary>
    /// Rows bound from the fallback table are skipped entirely. Otherwise the contract number link
    /// opens ViewContract.ascx with the number as No, and the edit and delete controls are gated by
    /// status and rights.
    /// </summary>
    protected void gv_Contract_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (isNotProduct)
            {
                return;
            }
            ImageButton iBtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // Cells[2] must hold a HyperLink as its first control; its text is the contract number
            // used in both dialog URLs.
            HyperLink hl = e.Row.Cells[2].Controls[0] as HyperLink;
            CheckBox chk = e.Row.FindControl("cbAlterItem") as CheckBox;
            string simpleSerchUrl = string.Empty;

            //获取订单号，并将其作为参数传递到子窗口
            simpleSerchUrl = @"CommonPage.aspx?Val=MarketingManagement/Usercontrols/ViewContract.ascx?No=" + hl.Text;
            PageBase.ShowModalDialog(hl, "查看合同信息", simpleSerchUrl, 810, 650, true);

            //对此行修改信息进行控制
            DataRowView drv = e.Row.DataItem as DataRowView;
            string signedName = drv["SC_SIGNED_EMP_NAME"].ToString(); ;
            string signedid = drv["cus_emp_id"].ToString();
            // Edit opens NewContract.ascx only when column 9 reads 未生效, the user has the modify
            // right, and the current employee ID equals either SC_SIGNED_EMP_NAME or cus_emp_id.
            // In every other case the button shows disedit.png and is disabled.
            ImageButton linkEd = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            //状态为“未生效”且有编辑权限的,操作是指
            if (e.Row.Cells[9].Text == "未生效" &&
                Authorization.Validate(this.User_ID, Function.销售合同, Operate.修改))
            {
                if (signedName == this.UserInfo.EmployeeID||signedid==this.UserInfo.EmployeeID)
                {
                    simpleSerchUrl = @"CommonPage.aspx?Val=MarketingManagement/Usercontrols/NewContract.ascx?No=" + hl.Text;
                    PageBase.ShowModalDialog(linkEd, "修改合同信息", simpleSerchUrl, 810, 650, true);
                }
                else
                {
                    iBtnEdit.ImageUrl = "~/Images/disedit.png";
                    iBtnEdit.Enabled = false;
                }
            }
            else
            {
                linkEd.ImageUrl = "~/images/disedit.png";
                linkEd.Enabled = false;
            }

            // The delete checkbox is enabled only for rows in status 未生效 when the user holds the
            // delete right.
            if (chk != null && e.Row.Cells[9].Text == "未生效" && Authorization.Validate(this.User_ID, Function.销售合同, Operate.删除))
            {
                chk.Enabled = true;
            }
            else
            {
                chk.Enabled = false;
            }
        }
    }
    protected void gv_Contract_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The eEdit command only refreshes the grid by re-running the search.
        if (e.CommandName == "eEdit")
        {
            btn_Searche_Click(null, null);
        }
    }

    /// <summary>
    /// 单据查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Searche_Click(object sender, EventArgs e)
    {
        // Clearing ViewState first means an empty result leaves Contract on its fallback path, not
        // on the previous result.
        ViewState["Contract"] = null;

        //总体条件之间的间隔符
        /**
         * 1.订单编号 -需要去掉系统时间后半部分的记录
         * 2.客户编号 -
         * 3.签订日期-与系统时间不能相差2天
         * 4.合同的生效日期
         * 5.销售员姓名-去表[EmployeeMaster]对应的emp_id,查去ct.cus_emp_id
         */
        IDictionary<string, object> paramList = new SortedList<string, object>();

        #region sqlParameter
        // Each filled field adds two matching pieces: a condition keyed in paramList and a
        // SqlParameter of the same name in paramList1, so the entered values reach SQL as
        // parameters, not as query text.
        List<SqlParameter> paramList1 = new List<SqlParameter>();
        if (!string.IsNullOrEmpty(txt_SC_NO.Text.Trim()))
        {
            // Contains-match: the text "A1" becomes "%A1%".
            paramList.Add("[SC_NO] like @SC_NO", "%" + txt_SC_NO.Text + "%");
            paramList1.Add(new SqlParameter("@SC_NO", "%" + txt_SC_NO.Text + "%"));
        }

        if (!string.IsNullOrEmpty(txt_CUS_NM_LINE.Text.Trim()))
        {
            paramList.Add("ct.[CUS_NM_LINE] like @CUS_NM_LINE", "%" + txt_CUS_NM_LINE.Text + "%");
            paramList1.Add(new SqlParameter("@CUS_NM_LINE", "%" + txt_CUS_NM_LINE.Text + "%"));
        }

        if (!string.IsNullOrEmpty(txt_SC_CONT_EFFE_DT.Text.Trim()))
        {
            // Matches by calendar day, because a day DATEDIFF of 0 ignores the time of day. Text
            // that Convert.ToDateTime cannot parse throws a FormatException.
            paramList.Add(@"DATEDIFF(day,SC_CONT_EFFE_DT,@SC_CONT_EFFE_DT) =0",
                Convert.ToDateTime(txt_SC_CONT_EFFE_DT.Text));
            paramList1.Add(new SqlParameter("@SC_CONT_EFFE_DT", Convert.ToDateTime(txt_SC_CONT_EFFE_DT.Text)));
        }

        if (!string.IsNullOrEmpty(txt_SC_CONT_NAME.Text.Trim()))
        {
            paramList.Add("[SC_CONT_NAME] LIKE @SC_CONT_NAME", "%" + txt_SC_CONT_NAME.Text + "%");
            paramList1.Add(new SqlParameter("@SC_CONT_NAME", "%" + txt_SC_CONT_NAME.Text + "%"));
        }

        if (!string.IsNullOrEmpty(txt_SC_SIGNED_DT.Text.Trim()))
        {
            paramList.Add("DATEDIFF(day,SC_SIGNED_DT,@SC_SIGNED_DT) =0",
                Convert.ToDateTime(txt_SC_SIGNED_DT.Text));
            paramList1.Add(new SqlParameter("@SC_SIGNED_DT", Convert.ToDateTime(txt_SC_SIGNED_DT.Text)));
        }

        if (!string.IsNullOrEmpty(txt_SC_ORDER_NO.Text.Trim()))
        {
            // The order number is prefix-matched: "SO12" becomes "SO12%".
            paramList.Add("[SC_ORDER_NO] like @SC_ORDER_NO", string.Concat(txt_SC_ORDER_NO.Text, "%"));
            paramList1.Add(new SqlParameter("@SC_ORDER_NO", string.Concat(txt_SC_ORDER_NO.Text, "%")));
        }

        if (!string.IsNullOrEmpty(txt_SC_SIGNED_EMP_NAME.Text.Trim()))
        {
            paramList.Add("emp.[emp_name] LIKE @SC_SIGNED_EMP_NAME", "%" + txt_SC_SIGNED_EMP_NAME.Text + "%");
            paramList1.Add(new SqlParameter("@SC_SIGNED_EMP_NAME", "%" + txt_SC_SIGNED_EMP_NAME.Text + "%"));
        }

        // Users who are not sales managers see only contracts whose cus_emp_id equals their own
        // employee ID.
        if (!Authorization.VaildateSalesManager(UserInfo.UserID))
        {
            paramList.Add(" ct.cus_emp_id = @EmpID ", UserInfo.EmployeeID);
            paramList1.Add(new SqlParameter("@EmpID", UserInfo.EmployeeID));
        }

        // SortedList orders conditions by key text, so the clause order follows the keys, not the
        // order in which the fields were checked.
        IEnumerator<KeyValuePair<string, object>> ie = paramList.GetEnumerator();
        ie.Reset();

        string paramString = string.Empty;
        object[] paramValues = new object[paramList.Count];
        int i = 0;
        while (ie.MoveNext())
        {
            // Each condition is followed by " and ", and the trailing "1=1" closes the chain: with
            // only SC_NO filled, the string is "[SC_NO] like @SC_NO and 1=1"; with nothing filled,
            // it is just "1=1".
            paramString += ie.Current.Key + " and ";
            paramValues[i] = ie.Current.Value;
            i += 1;
        }
        paramString = string.Concat(paramString, "1=1");

        //当query点击查询时，查询区域条件为空，获取初始化数据
        if (string.IsNullOrEmpty(paramString) && sender != null)
        {
            this.GridViewDataBing();
            return;
        }
        SqlParameter[] parameters = paramList1.ToArray();

        // Every @name used in paramString has its SqlParameter in parameters, since both lists
        // were filled together above.
        DataTable dtContract = ContractBLL.GetSearcheResult(paramString, parameters);
        if (dtContract.Rows.Count > 0)
        {
            Contract = dtContract;
        }
        this.GridViewDataBing();

        // Saved after binding, because the printed header is built from the grid's current
        // columns.
        this.SaveReportInformation();
        #endregion
    }

    protected void btn_EmpSearche_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Only empties the text boxes; the grid keeps the last result until the next search.
    /// </summary>
    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        txt_SC_NO.Text = string.Empty;
        txt_SC_CONT_NAME.Text = string.Empty;
        txt_CUS_NM_LINE.Text = string.Empty;
        txt_SC_SIGNED_EMP_NAME.Text = string.Empty;
        txt_SC_CONT_EFFE_DT.Text = string.Empty;
        txt_SC_SIGNED_DT.Text = string.Empty;
        txt_SC_ORDER_NO.Text = string.Empty;
    }

    protected void btn_CustSearche_Click1(object sender, ImageClickEventArgs e)
    {
        // CustomerInfoByKey comes from the base class; when it yields a customer, that customer's
        // name fills the customer filter box.
        CustomerDO CustInfo = CustomerInfoByKey;
        if (CustInfo != null)
        {
            txt_CUS_NM_LINE.Text = CustInfo.CustName;
        }
    }

    protected void btn_OrderSearche_Click(object sender, ImageClickEventArgs e)
    {
        // The value in Session["OrderNumber"] is copied into the order box and then removed, so
        // each pick is used once.
        if (Session["OrderNumber"] != null)
        {
            txt_SC_ORDER_NO.Text = Session["OrderNumber"].ToString();
            Session.Remove("OrderNumber");
        }
    }

    protected void btn_SelectSigner_Click1(object sender, ImageClickEventArgs e)
    {
        // Likewise, the EmployeeExtend in Session fills the signer box with its Name and is
        // removed after use.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend Employee = Session["EmployeeExtend"] as EmployeeExtend;
            txt_SC_SIGNED_EMP_NAME.Text = Employee.Name;
            Session.Remove("EmployeeExtend");
        }
    }

    #region 分页及列头列尾打印方法
    /// <summary>
    /// 分页时，ASP.NET 会自动的记住当前页的ViewState和数据。
    /// 但是，asp提供的导航功能并不是分页下显示10条记录时，改变页码是定位在第N条记录上，而是定位在gridview这个控件的上面，
    /// 
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pagerNav_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager is one-based and the grid zero-based: pager page 3 sets PageIndex 2.
        pagerNav.CurrentPageIndex = e.NewPageIndex;
        gv_Contract.PageIndex = e.NewPageIndex - 1;
        //绑定到GRIDVIEW数据
        gv_Contract.DataSource = Contract;
        gv_Contract.DataBind();
        // Besides the fallback row's controls, this also hides the header's select-all checkbox
        // cbAlterItemAll.
        if (isNotProduct)
        {
            gv_Contract.Rows[0].Cells[0].FindControl("cbAlterItem").Visible = false;
            gv_Contract.Rows[0].Cells[1].FindControl("ibtnEdit").Visible = false;
            gv_Contract.Rows[0].Cells[2].Text = "";
            gv_Contract.HeaderRow.Cells[0].FindControl("cbAlterItemAll").Visible = false;
        }

        // Only the info text is refreshed; RecordCount stays as set by the last GridViewDataBing.
        pagerNav.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerNav.RecordCount, pagerNav.PageCount);
    }

    /// <summary>
    /// 列头列尾打印方法
    /// </summary>
    private void SaveReportInformation()
    {
        /*
         * 查询结果导出EXCLE
         */
        string head = "";
        // Service is built for the current user and the sales contract function; the header and
        // filters below are set on it.
        Service service = new Service(this.User_ID, Function.销售合同);
        //根据GRIDVIEW的列头
        //最后一列不打印，自左向右第2个
        head = service.BuildGridviewHead(this.gv_Contract, 2);
        //合同编号采用模板列，额外处理
        head = service.SetGridviewTemplateField("合同编号,SC_NO", 2, head);
        service.SetGridviewHead(head);
        //查询条件
        service.ClearFilter();
        service.SetFilter("合同编号", this.txt_SC_NO.Text);
        service.SetFilter("合同主题", this.txt_SC_CONT_NAME.Text);
        service.SetFilter("客户名称", this.txt_CUS_NM_LINE.Text);
        service.SetFilter("签订人", this.txt_SC_SIGNED_EMP_NAME.Text);
        service.SetFilter("生效日期", this.txt_SC_CONT_EFFE_DT.Text);
        service.SetFilter("签订日期", this.txt_SC_SIGNED_DT.Text);
        service.SetFilter("订单号", this.txt_SC_ORDER_NO.Text);
    }
    #endregion

    /// <summary>
    /// Starts true and is reassigned on every read of Contract.
    /// </summary>
    private bool isNotProduct = true;
}
