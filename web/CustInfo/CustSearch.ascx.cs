/*
 * Runs the customer search user control. On the first request it checks the current user's
 * customer-search rights to disable or hide buttons, fills the filter dropdowns and binds the
 * first result page. Every search, page change, delete, edit or merge refresh goes through
 * gvCustListBind, which asks the customer business object for one page using the WHERE fragment
 * that BringWhere builds from the filter inputs. Mode flags (SearchType, More, IsManager,
 * AllowUpdate) and the last result table are kept in ViewState so they survive postbacks. In
 * SEARCH and more modes the control works as a picker: it puts the chosen customers into session
 * and closes its popup window.
 */
#region Using
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerData;
#endregion

public partial class CustInfo_CustSearch : UserControlBase
{
    /// <summary>
    /// Business object shared by the search, detail lookup, delete and dropdown-loading calls of
    /// this control instance.
    /// </summary>
    Lorrolio.CRMS.BLL.Customer cust = new Lorrolio.CRMS.BLL.Customer();
    /// <summary>
    /// Current page of results, restored from ViewState on every load and replaced by each
    /// gvCustListBind call.
    /// </summary>
    DataTable dataSource;
    private string searchType;
    /// <summary>
    /// Static, so this one cached employee is shared by every instance of the control and every
    /// request; GetEmployeeName replaces it whenever a different id is asked for.
    /// </summary>
    private static EmployeeExtend EmployeeInfoCust;

    /// <summary>
    /// 搜索类型：POPUPSEARCH提供给弹出窗口的搜索框，SEARCH提供给不用再新打开窗口搜索的窗口
    /// </summary>
    public string SearchType
    {
        // Writes both the field and ViewState: the field only lives for the current request, while
        // ViewState carries the value into later postbacks.
        set
        {
            searchType = value;
            ViewState["SearchType"] = searchType;

        }
        get
        {
            // The field wins within the request that set it; on a postback it is empty and the
            // value comes back from ViewState.
            if (!String.IsNullOrEmpty(searchType))
            {
                return searchType;
            }


            if (ViewState["SearchType"] != null)
            {
                return ViewState["SearchType"].ToString();
            }

            // Returns an empty string rather than null, so callers can call Equals and ToUpper on
            // the result directly.
            return string.Empty;
        }
    }

    /// <summary>
    /// More标识表示多选，直接向客户列表中增加一行被选中数据的字段
    /// </summary>
    public string More
    {
        // Holds the raw "more" query string value; an empty string means multi-select was not
        // requested.
        get
        {
            if (ViewState["MORE"] != null)
            {
                return ViewState["MORE"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["MORE"] = value;
        }
    }

    /// <summary>
    /// 是否经理
    /// </summary>
    public bool IsManager
    {
        get
        {
            // A missing entry counts as not a manager, so a user only gets the flag if Page_Load
            // set it on the first request.
            if (ViewState["manager"] != null && Convert.ToBoolean(ViewState["manager"]))
            {
                return true;
            }
            return false;
        }
        set
        {
            ViewState["manager"] = value;
        }
    }

    #region 页面加载初始化事件
    /// <summary>
    /// 页面加载初始化事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The rights checks, mode setup and first data bind run only on the first request; their
        // results persist through ViewState and control state on postbacks.
        if (!Page.IsPostBack)
        {
            //判断用户是否有查看权限，如果无权限访问此页面
            if (!Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Function.CUSTOMER_SEARCH, Operate.BROWSE))
            {
                // Ends the response for users without browse rights, so nothing else of the
                // request runs for them.
                Response.End();
                this.btSearch.Enabled = !this.btSearch.Enabled;
            }

            //判断如果当前用户对客户查询无删除权限，无法删除客户
            if (!Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Function.CUSTOMER_SEARCH, Operate.DELETE))
            {
                // Flips the enabled state, which disables a button that starts out enabled.
                this.btnDelete.Enabled = !this.btnDelete.Enabled;
            }

            //判断如果当前用户对客户查询无新增权限，无法新单客户
            if (!Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Function.CUSTOMER_SEARCH, Operate.ADD))
            {
                this.btnNewCust.Enabled = !this.btnNewCust.Enabled;
            }

            //判断用户是否是经理
            if (Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Function.CUSTOMER_ALL_SEARCH, Operate.ACCESS))
            {
                // Users with the all-customers search right get the manager flag, which
                // gvCustListBind passes to the search call.
                IsManager = true;
            }

            //判断用户是否有合并权限
            if (!Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID, Function.UNITE_CUSTOMER, Operate.ACCESS))
            {
                this.btnUnite.Visible = false;
            }
            //判断用户是否有修改权限
            this.ViewState["AllowUpdate"] = true;
            if (!Lorrolio.CRMS.Common.Authorization.Validate(this.User_ID,
                Function.CUSTOMER_SEARCH, Operate.UPDATE))
            {
                this.ViewState["AllowUpdate"] = false;
            }

            // Taken from the query string before InitData runs, so the first bind and row setup
            // already see the mode.
            SearchType = Request.QueryString["SearchType"];

            // Binds the dropdowns before the first search, because BringWhere reads their selected
            // values.
            InitData();

            //新建客户的事件
            PageBase.ShowModalDialog(btnNewCust, "CUST_CREATE", "CustomerResource/CustomerManage/CreateCustomer.aspx", 830, 600, true);

            // SEARCH mode is a plain picker: it hides the selection columns and the merge, delete
            // and new buttons, and a name click chooses a customer (see lbtnCustomerName_Click).
            if (SearchType.Equals("SEARCH"
                , StringComparison.CurrentCultureIgnoreCase))
            {
                //不显示前一列的选择列
                this.gvCustList.Columns[0].Visible = false;
                this.gvCustList.Columns[1].Visible = false;
                this.btnUnite.Visible = false;
                //不显示删除按钮
                this.btnDelete.Visible = false;
                //不显示新建按钮
                this.btnNewCust.Visible = false;
            }
            //判断是否是more多选
            More = this.Request.QueryString["more"];
            // Any non-empty "more" value turns on the checkbox column and the OK button, even in
            // SEARCH mode, because this block runs after the SEARCH block.
            if (!string.IsNullOrEmpty(More) || More.Equals("more", StringComparison.CurrentCultureIgnoreCase))
            {
                //显示选择列checkbox，以及选择按钮OK
                this.gvCustList.Columns[0].Visible = true;
                ////显示OK按钮
                this.btnOK.Visible = true;
            }

            //合并客户按钮前增加确认
            btnUnite.Attributes.Add("onclick", "return ShowMergerConfirm('" + gvCustList.ClientID + "')");
        }

        // Runs on every request, postbacks included, so handlers can see the last bound table
        // before they rebind.
        dataSource = ViewState["DataSource"] as DataTable;

        //初始化全选checkbox脚本
        if (!Page.ClientScript.IsClientScriptBlockRegistered("selectAll"))
        {
            // The script key "selectAll" matches the key used in RegisterSelectAllCheckBox, so the
            // script block is added once per page.
            RegisterSelectAllCheckBox();
        }

        //当页面重新加载时，保持"更多条件"隐藏区域处于显示状态
        if (!Page.ClientScript.IsClientScriptBlockRegistered("showMore"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "showMore"
                , "<script language='javascript' type='text/javascript'>" +
                "showMoreCondition('" + EncodeJsString(this.hidValue.Value) + "');" +
                "count=1;" +
                "</script>");
        }

        //添加显示和隐藏更多条件脚本
        this.btnMore.Attributes["onclick"] = "onClick_show('" + this.hidValue.ClientID + "')";

        //添加删除前的确认
        btnDelete.Attributes["onclick"] = "return window.confirm('" + GetMessageByKey("COMMON_MESSAGE_DELETE_CONFIRM") + "')";
    }
    #endregion

    #region 搜索按钮的处理方法
    /// <summary>
    /// 搜索按钮的处理方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // A new search drops any sort order kept from earlier results and always starts again at
        // page 1.
        ViewState["SortExpression"] = null;
        ViewState["SortDirection"] = null;
        this.gvCustListBind(1);
        string strCompany = "";
        Service objquery = new Service(this.User_ID, Function.CUSTOMER_SEARCH);
        // This header and filter setup must stay the same as the copy in InitData. Column indexes
        // 2, 3 and 5 are paired with a display name and a field name.
        strCompany = objquery.BuildGridviewHead(gvCustList, 2);
        //把constraint字段变成用户要求的格式
        strCompany = objquery.SetGridviewTemplateField("客户名称,CUS_NM_LINE", 2, strCompany);
        strCompany = objquery.SetGridviewTemplateField("客户类型,custType", 3, strCompany);
        strCompany = objquery.SetGridviewTemplateField("所属人,empName", 5, strCompany);
        objquery.SetGridviewHead(strCompany);

        // The filter labels pass the text of the current inputs, so a later print uses the same
        // conditions as the list on screen.
        objquery.ClearFilter();
        objquery.SetFilter("客户名称", txtCustName.Text);
        objquery.SetFilter("客户类型", ddlCustType.SelectedItem.Text);
        objquery.SetFilter("地址", txtAddress.Text);
        objquery.SetFilter("联系电话", txtPhoneNo.Text);
        objquery.SetFilter("电话区号", txtPhoneArea.Text);
        objquery.SetFilter("订单号", txtOrderId.Text);
        objquery.SetFilter("所属人", txtInculdEmp.Text);
        objquery.SetFilter("客户来源", ddlResource.SelectedItem.Text);
        objquery.SetFilter("客户状态", ddlCustStatus.SelectedItem.Text);
        objquery.SetFilter("客户群", ddlGroup.SelectedItem.Text);
        objquery.SetFilter("客户分割区", ddlArea.SelectedItem.Text);
        objquery.SetFilter("联系人", txtLinkMan.Text);
    }
    #endregion

    #region 获得客户类型
    /// <summary>
    /// 获得客户类型
    /// </summary>
    protected string GetCustomerType(string typeId)
    {
        // Trimmed so codes padded with spaces still match; any value other than 1 or 2 gets the
        // default type text.
        switch (typeId.Trim())
        {
            case "1":
                return Resource.GetString("CUST_TYPE_PER");
            case "2":
                return Resource.GetString("CUST_TYPE_NON");
            default:
                return Resource.GetString("CUST_TYPE_DEFAULT");

        }
    }
    #endregion

    #region DataGrid的数据绑定事件
    /// <summary>
    /// DataGrid的数据绑定事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //标题行
        if (e.Row.RowType == DataControlRowType.Header)
        {
            //找到checkBox控件
            CheckBox checkBox = e.Row.FindControl("chkHeader") as CheckBox;
            if (checkBox != null)
            {
                //添加全选脚本
                checkBox.Attributes["onClick"] = "showChecked(this)";
            }
        }

        //每个数据行
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The lblCustKey label must exist in every data row; there is no null check here.
            string strCustomerKey = (e.Row.FindControl("lblCustKey") as Label).Text;
            Label lblCustType = e.Row.FindControl("lblCustType") as Label;
            // Turns the displayed type text back into its code; for example a label showing the
            // CUST_TYPE_PER text gives "1", and unknown text gives an empty CustType in the dialog
            // URL.
            string strCustTypeCode = lblCustType.Text == Resource.GetString("CUST_TYPE_PER")
                ? "1" : lblCustType.Text == Resource.GetString("CUST_TYPE_NON") ? "2" : "";
            LinkButton lbtnCustomerName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            //客户浏览
            if (lbtnCustomerName != null && SearchType.ToUpper() != "SEARCH")
            {
                PageBase.ShowModalDialog(lbtnCustomerName, "客户浏览"
                    , string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=browse"
                    , strCustomerKey, strCustTypeCode), 830, 700, true);
            }
            //客户编辑
            if (ibtnEdit != null)
            {
                // Users without update rights get the disabled icon and no dialog; the button
                // itself stays in the row.
                if ((bool)ViewState["AllowUpdate"])
                {
                    PageBase.ShowModalDialog(ibtnEdit, "客户编辑"
                     , string.Format("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}&CustType={1}&Status=edit"
                     , strCustomerKey, strCustTypeCode), 830, 700, true);
                }
                else
                {
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                }
            }

        }
    }
    #endregion

    #region DataGrid的客户名称单击事件
    /// <summary>
    /// DataGrid的客户名称单击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        // Only SEARCH mode reacts to a name click; in other modes the row's modal browse dialog
        // handles it instead.
        if (SearchType.ToUpper() == "SEARCH")
        {
            // The link sits in a template cell, so its parent's NamingContainer is the grid row
            // that holds the key label.
            GridViewRow row = (GridViewRow)((LinkButton)sender).Parent.NamingContainer;
            string customerKey = ((Label)row.FindControl("lblCustKey")).Text;
            CustomerDO customer = this.cust.GetCustomerInfoByCustKey(customerKey);
            // The full customer object goes into session under CUSTOMER for the window that opened
            // this popup, and then the popup closes itself.
            this.Session["CUSTOMER"] = customer;
            // Registers the close script on the page that handles the current request, the page
            // that hosts this control.
            Page reqPage = (Page)System.Web.HttpContext.Current.Handler;
            reqPage.ClientScript.RegisterStartupScript(reqPage.GetType(), "click", "<script language='javascript'>window.close();</script>");
        }

    }
    #endregion

    #region 数据分页的事件
    /// <summary>
    /// 数据分页的事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageCustomer_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager index is set before the rebind; the sort kept in ViewState still applies to
        // the new page.
        this.pageCustomer.CurrentPageIndex = e.NewPageIndex;
        this.gvCustListBind(this.pageCustomer.CurrentPageIndex);

    }
    #endregion

    #region 新建客户按钮的事件
    /// <summary>
    /// 新建客户按钮的事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNewCust_Click(object sender, EventArgs e)
    {

        ViewState["SortExpression"] = null;
        ViewState["SortDirection"] = null;
        // Page numbers start at 1 here, so an index of 0 falls back to the first page; this
        // refreshes the list so a customer created in the dialog can appear.
        this.gvCustListBind(this.pageCustomer.CurrentPageIndex == 0 ? 1 : this.pageCustomer.CurrentPageIndex);

    }
    #endregion

    #region 绑定客户列表数据
    /// <summary>
    /// 绑定客户列表数据
    /// </summary>
    /// <param name="curPageIndex">跳转到的当前页码</param>
    private void gvCustListBind(int curPageIndex)
    {
        int count = 0; //记录总数
        CustData custData = new CustData();
        // Session USER_ID must be set; the search is limited by this employee unless the manager
        // flag widens it.
        string sEmpId = Session["USER_ID"].ToString();

        // Fills custData with one page of rows in its CUST table and returns the total number of
        // matches across all pages, which the pager uses.
        count = this.cust.SearchCustomerByEmployeeID(sEmpId, BringWhere(), IsManager, this.pageCustomer.PageSize, curPageIndex, custData);
        dataSource = custData.Tables["CUST"];
        //自定义排序
        DataView sortDataView = dataSource.DefaultView;
        // Sorting happens on the DataView of the current page only, as "expression direction", for
        // example "CUS_NM_LINE DESC"; it does not reorder across pages.
        if (ViewState["SortExpression"] != null && ViewState["SortDirection"] != null)
        {
            sortDataView.Sort = string.Format("{0} {1}", ViewState["SortExpression"].ToString(),
                ViewState["SortDirection"].ToString());
        }

        this.gvCustList.DataSource = sortDataView;

        this.gvCustList.DataBind();

        // Stored after binding so the next request's Page_Load can restore it into dataSource.
        ViewState["DataSource"] = dataSource;

        this.pageCustomer.CurrentPageIndex = curPageIndex;
        this.pageCustomer.RecordCount = count;
        // The page text is formatted with the total record count and the page count the pager
        // derives from it and its page size.
        this.pageCustomer.CustomInfoText = string.Format(Resource.GetString("COMMON_PAGE_CUSTOMER_TEXT"), pageCustomer.RecordCount, pageCustomer.PageCount);

    }

    /// <summary>
    /// 用来构造查询客户的WHERE条件
    /// </summary>
    /// <returns></returns>
    private string BringWhere()
    {
        StringBuilder sb = new StringBuilder();

        // Each filter adds either " and condition" or a single space. Free-text values have single
        // quotes doubled so they stay inside the SQL string literal, and like filters wrap the
        // text in % for a contains match.
        sb.Append(string.IsNullOrEmpty(this.txtCustName.Text) ? " "
                : " and CUS_NM_LINE like '%" + this.txtCustName.Text.Replace("'", "''") + "%'");

        // Only codes 1 and 2 add a type condition; the blank or any other choice adds none.
        sb.Append(this.ddlCustType.SelectedValue == "1" || this.ddlCustType.SelectedValue == "2" ? " and CUS_TYP_CD = " + this.ddlCustType.SelectedValue : " ");

        // Dropdown values are placed in the SQL without quotes, so they are added only when they
        // parse as a long; the blank first item never passes.
        sb.Append(!IsNumericValue(this.ddlResource.SelectedValue) ? " " : " and CUS_ORIGIN_CD = " + this.ddlResource.SelectedValue);

        sb.Append(string.IsNullOrEmpty(this.txtPhoneNo.Text) ? " " : " and CUS_PHONE_NO like '%" + this.txtPhoneNo.Text.Replace("'", "''") + "%'");
        sb.Append(this.ddlCustStatus.SelectedValue == "1" || this.ddlCustStatus.SelectedValue == "0" ? " and CUS_STAT_CD = " + this.ddlCustStatus.SelectedValue : " ");
        sb.Append(string.IsNullOrEmpty(this.txtPhoneArea.Text) ? " " : " and CUS_PHONE_AREA_CD = '" + this.txtPhoneArea.Text.Replace("'", "''") + "'");
        sb.Append(string.IsNullOrEmpty(this.txtAddress.Text) ? " " : " and CUS_ADDR_LINE1 like '%" + this.txtAddress.Text.Replace("'", "''") + "%' ");
        // The owner and contact filters match by name through subqueries on the employee and
        // contact tables, so partial names find customers.
        sb.Append(string.IsNullOrEmpty(this.txtInculdEmp.Text) ? " " : " and CUS_EMP_ID in(select emp_emp_no from employee where emp_name like '%" + this.txtInculdEmp.Text.Replace("'", "''") + "%')");
        sb.Append(string.IsNullOrEmpty(this.txtLinkMan.Text) ? " " : " and cust_key in ( select ccm_cust_key from CUST_CONTACTMAN where ccm_name like '%" + txtLinkMan.Text.Replace("'", "''") + "%')");
        // The order number is matched exactly, not with like.
        sb.Append(string.IsNullOrEmpty(this.txtOrderId.Text) ? " " : " and cust_key in ( select odmt_cust_key from ordermast where odmt_no = '" + txtOrderId.Text.Replace("'", "''") + "')");

        sb.Append(!IsNumericValue(this.ddlGroup.SelectedValue) ? " " : " and cust_key in ( select cgr_cust_key from CUST_CUST_GRP_REL where cgr_grp_key = " + this.ddlGroup.SelectedValue + ")");
        // One area value matches either the segment code or the sub-segment code.
        sb.Append(!IsNumericValue(this.ddlArea.SelectedValue) ? " " : " and (CUS_MKT_SEG_CD = " + this.ddlArea.SelectedValue + " or CUS_MKT_SUB_SEG_CD = " + this.ddlArea.SelectedValue + ")");

        // Trimming removes the spaces left by unused filters, so with no filters the result is an
        // empty string.
        string WhereSegment = sb.ToString().Trim();

        if (!string.IsNullOrEmpty(WhereSegment))
        {
            // Drops the leading "and" so the fragment can follow WHERE. For example, with only the
            // name "Li", the trimmed text "and CUS_NM_LINE like '%Li%'" becomes " CUS_NM_LINE like
            // '%Li%'". A non-empty fragment always starts with "and", so it has at least three
            // characters.
            WhereSegment = WhereSegment.IndexOf("and", 0, 3, StringComparison.CurrentCultureIgnoreCase) == 0
                ? WhereSegment.Substring(3) : WhereSegment;
        }

        return WhereSegment;

    }

    /// <summary>
    /// 判断下拉框的值是否为数字
    /// </summary>
    private static bool IsNumericValue(string value)
    {
        long number;
        // True for any whole number in long range, negatives included; empty or blank values give
        // false.
        return long.TryParse(value, out number);
    }

    /// <summary>
    /// 将文本转换为可放入脚本字符串的形式
    /// </summary>
    private static string EncodeJsString(string value)
    {
        // Null and empty both give an empty string.
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (char.IsLetterOrDigit(c) || c == ' ' || c == '_' || c == '-' || c == '.')
            {
                sb.Append(c);
            }
            else
            {
                sb.AppendFormat("\\u{0:x4}", (int)c);
            }
        }
        return sb.ToString();
    }
    #endregion

    #region 初始化其他数据

    /// <summary>
    /// 初始化其他数据
    /// </summary>
    private void InitData()
    {
        UIHelper.BindCodesToDdl(this.ddlResource, "CUS_ORIGIN_CD", true);
        ddlResource.SelectedIndex = 0;
        UIHelper.BindCodesToDdl(this.ddlCustType, "CUS_TYP_CD", true);
        ddlCustType.SelectedIndex = 0;
        UIHelper.BindCodesToDdl(this.ddlCustStatus, "CUS_STAT_CD", true);
        UIHelper.BindCodesToDdl(this.ddlCustStatus, "CUS_STAT_CD", true);

        this.ddlGroup.DataSource = this.cust.GetCustomerGroup();
        this.ddlGroup.DataTextField = "CG_GRP_DESC";
        this.ddlGroup.DataValueField = "CG_CUST_GRP_KEY";
        this.ddlGroup.DataBind();
        // The blank first item is selected by default; its empty value fails IsNumericValue, so no
        // group filter is added.
        this.ddlGroup.Items.Insert(0, new ListItem(""));

        this.ddlArea.DataSource = this.cust.GetCustomerDivideUpArea();
        this.ddlArea.DataTextField = "CG_GRP_DESC";
        this.ddlArea.DataValueField = "CG_CUST_GRP_KEY";
        this.ddlArea.DataBind();
        this.ddlArea.Items.Insert(0, new ListItem(""));

        // The first bind runs after all dropdowns are bound, so BringWhere sees their defaults and
        // returns an empty condition.
        gvCustListBind(1);
        //载入打印按钮绑定事件
        PageBase.ShowModalDialog2(btnPrint, "打印"
            , "Print.aspx?reportID=" + Function.CUSTOMER_SEARCH.ToString("D"), 700, 500, true);
        //表头需要针对特殊字段替换为显示用的字段
        string strCompany = "";
        // The same header and filter setup as in btSearch_Click, here recorded for the initial
        // unfiltered list.
        Service objquery = new Service(this.User_ID, Function.CUSTOMER_SEARCH);
        strCompany = objquery.BuildGridviewHead(gvCustList, 2);
        //把constraint字段变成用户要求的格式
        strCompany = objquery.SetGridviewTemplateField("客户名称,CUS_NM_LINE", 2, strCompany);
        strCompany = objquery.SetGridviewTemplateField("客户类型,custType", 3, strCompany);
        strCompany = objquery.SetGridviewTemplateField("所属人,empName", 5, strCompany);
        objquery.SetGridviewHead(strCompany);

        objquery.ClearFilter();
        objquery.SetFilter("客户名称", txtCustName.Text);
        objquery.SetFilter("客户类型", ddlCustType.SelectedItem.Text);
        objquery.SetFilter("地址", txtAddress.Text);
        objquery.SetFilter("联系电话", txtPhoneNo.Text);
        objquery.SetFilter("电话区号", txtPhoneArea.Text);
        objquery.SetFilter("订单号", txtOrderId.Text);
        objquery.SetFilter("所属人", txtInculdEmp.Text);
        objquery.SetFilter("客户来源", ddlResource.SelectedItem.Text);
        objquery.SetFilter("客户状态", ddlCustStatus.SelectedItem.Text);
        objquery.SetFilter("客户群", ddlGroup.SelectedItem.Text);
        objquery.SetFilter("客户分割区", ddlArea.SelectedItem.Text);
        objquery.SetFilter("联系人", txtLinkMan.Text);

    }

    private void RegisterSelectAllCheckBox()
    {
        // Defines showChecked, which sets every checkbox in form1 to the state of the checkbox
        // clicked, including checkboxes outside the grid. The header checkbox calls it through the
        // attribute set in gvCustList_RowDataBound.
        StringBuilder SB = new StringBuilder();
        SB.Append("<script Language='javascript'> ");
        SB.Append("function showChecked(obj){");
        SB.Append("for(var i=0;i<document.form1.elements.length;i++){");
        SB.Append("if (document.form1.elements[i].type==\"checkbox\"){");
        SB.Append("document.form1.elements[i].checked=obj.checked;}}}");
        SB.Append("</script>");
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "selectAll", SB.ToString());

    }
    #endregion

    #region 客户的删除事件
    /// <summary>
    /// 客户的删除事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string strCustomerKey = string.Empty;

        foreach (GridViewRow gridViewRow in gvCustList.Rows)
        {
            CheckBox chk = gridViewRow.FindControl("chkSelect") as CheckBox;
            if (chk != null && chk.Checked)
            {
                // Keys come from the grid's DataKeys by row index, not from row cells; for example
                // keys 12 and 15 build "12,15,", and the trailing comma is cut below to give
                // "12,15".
                strCustomerKey += gvCustList.DataKeys[gridViewRow.RowIndex].Value.ToString() + ",";
            }
        }
        strCustomerKey = string.IsNullOrEmpty(strCustomerKey) ? "" : strCustomerKey.Substring(0, strCustomerKey.Length - 1);
        // With nothing checked, a warning is shown and no delete call is made.
        if (string.IsNullOrEmpty(strCustomerKey))
        {
            //请选中进行删除！
            DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_WARN");
            return;
        }
        cust.DeleteCustomerByKeyList(strCustomerKey);
        // Rebinds the same page after the delete; the page index is not adjusted if that page is
        // now empty.
        gvCustListBind(pageCustomer.CurrentPageIndex);
    }
    #endregion

    #region 根据雇员ID获取雇员姓名
    /// <summary>
    /// 当Key发生变化的时候自动返回员工姓名
    /// </summary>
    public string GetEmployeeName(string EmployeeId)
    {
        // Null or empty ids give an empty name and no lookup.
        if (string.IsNullOrEmpty(EmployeeId))
        {
            return string.Empty;
        }
        EmployeeExtend info = EmployeeInfoCust;
        // Only the most recent employee is cached, so ids that alternate (A, B, A) cause three
        // lookups, while repeated ids (A, A, A) cause one.
        if (info == null || info.EmployeeId != EmployeeId)
        {
            info = new Lorrolio.CRMS.BLL.SystemSetting.Employee().GetEmployeeExtendById(EmployeeId);
            EmployeeInfoCust = info;
        }
        return info.Name;
    }
    #endregion

    #region 客户编辑弹出框打开界面关闭事件
    /// <summary>
    /// 客户编辑弹出框打开界面关闭事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds the current page so changes made in the edit dialog show in the list.
        this.gvCustListBind(this.pageCustomer.CurrentPageIndex);
    }
    #endregion

    /// <summary>
    /// more多选确认时的处理方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        string strCustomerKey = string.Empty;
        string strCustomerName = string.Empty;
        //1.遍历数据，把所有的选中的数据的keyId和CustomerName拿到
        foreach (GridViewRow gridViewRow in gvCustList.Rows)
        {
            CheckBox chk = gridViewRow.FindControl("chkSelect") as CheckBox;
            if (chk != null && chk.Checked)
            {
                // Keys and names are collected in the same row order, so the two comma lists line
                // up by position; the name comes from the link in the third cell.
                strCustomerKey += gvCustList.DataKeys[gridViewRow.RowIndex].Value.ToString() + ",";
                strCustomerName += (gridViewRow.Cells[2].FindControl("lbtnCustomerName") as LinkButton).Text + ",";
            }
        }
        strCustomerKey = string.IsNullOrEmpty(strCustomerKey) ? "" : strCustomerKey.Substring(0, strCustomerKey.Length - 1);
        strCustomerName = string.IsNullOrEmpty(strCustomerName) ? "" : strCustomerName.Substring(0, strCustomerName.Length - 1);

        //2.将拿到的keyId传到调用此控件的页面中
        this.SessionState["CustList"] = strCustomerKey;
        this.SessionState["NameList"] = strCustomerName;
        //3.关闭弹出框，进行数据的处理
        Page.ClientScript.RegisterStartupScript(Page.GetType(), "click", "<script language='javascript'>window.close();</script>");
    }
    /// <summary>
    /// 客户合并处理方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUnite_Click(object sender, EventArgs e)
    {
        string CustomerKeyA = "";
        string CustomerKeyB = "";
        foreach (GridViewRow gridViewRow in gvCustList.Rows)
        {
            CheckBox chk = gridViewRow.FindControl("chkSelect") as CheckBox;
            if (chk != null && chk.Checked)
            {
                // The first checked row fills A and every later checked row overwrites B, so with
                // three rows checked B is the last one.
                if (CustomerKeyA=="")
                {
                    CustomerKeyA = gvCustList.DataKeys[gridViewRow.RowIndex].Value.ToString();
                }
                else
                {
                    CustomerKeyB = gvCustList.DataKeys[gridViewRow.RowIndex].Value.ToString();
                }                
            }
        }
        {
            string str = "<script>";
            // The merge dialog opens only when exactly two keys were found; after the modal dialog
            // returns, the script posts back through lbDoPostBack to refresh the list.
            if (CustomerKeyA!=""&&CustomerKeyB!="")
            {
                str += "window.showModalDialog('CustMerger.aspx?CustKeyA=" + CustomerKeyA + "&CustKeyB=" + CustomerKeyB + "',window,'dialogWidth:800px;dialogHeight:600px;');\n";
                //刷新列表
                str += "__doPostBack('"+lbDoPostBack.ClientID.Replace("_","$")+"','');\n";
            }
            else
            {
                //请 选择两个客户进行合并！
                str += "alert('请选择两个客户进行合并');"; 
            }
            str += "</script>";
            Page.ClientScript.RegisterStartupScript(typeof(string), "sub", str);
        }
    }

    protected void lbDoPostBack_Click(object sender, EventArgs e)
    {
        // Clears the sort and rebinds, because a merge can change which customers are on the page.
        ViewState["SortExpression"] = null;
        ViewState["SortDirection"] = null;
        //刷新列表
        gvCustListBind(pageCustomer.CurrentPageIndex == 0 ? 1 : pageCustomer.CurrentPageIndex);
    }
}
