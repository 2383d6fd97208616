/*
 * Lists quotations filtered by number, customer name and a creation-date range. The Quotation
 * property caches the search result in ViewState and falls back to an empty template table; each
 * read sets isNotProduct, which the binding code uses to hide controls on the placeholder row.
 * btn_Searche_Click checks the dates, builds a parameterised WHERE clause, queries through
 * Quotation_BLL with the user's ID, rebinds the grid and refreshes the report settings. Deletion
 * marks the checked rows in the cached table and hands the table to Quotation_BLL.DeleteQuotation.
 * Authorization results decide which buttons work, and the Update permission is cached for row
 * binding.
 */
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ValraLix;
using Quotation_BLL = Lorrolio.CRMS.BLL.MarketingManagement.Quotation;

/// <summary>
/// 报价单查询修改LC
/// </summary>
public partial class MarketingManagement_Usercontrols_QuotationSearche : UserControlBase
{
    #region Properties

    /// <summary>
    /// 定义无产品行状态
    /// </summary>
    bool isNotProduct = true;

    /// <summary>
    /// 获取及设置DataTable，为DataGrid绑定数据
    /// </summary>
    private DataTable Quotation
    {
        // Every read sets isNotProduct as a side effect, so the property must be read before the
        // flag is tested. The template table is not stored, so each read while ViewState is empty
        // fetches a new one.
        get
        {
            if (this.ViewState["Quotation"] == null)
            {
                DataTable dt = Quotation_BLL.GetQuotmastDataTable(false);
                isNotProduct = true;
                return dt;

            }
            else
            {
                isNotProduct = false;
                return (DataTable)this.ViewState["Quotation"];
            }
        }
        set
        {
            // Setting null makes the next read return the template again.
            this.ViewState["Quotation"] = value;
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// 页面加载
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding, the permission check and the print dialog are set up only on the first request.
        if (!IsPostBack)
        {
            OnInitialDisplay();
            ////权限控制
            base.AuthorizationReview(Function.MarketQuotation);

            //基本信息打印按钮
            PageBase.ShowModalDialog2(btnPrint, "打印", "Print.aspx?reportID=" + Function.MarketQuotation.ToString("D"), 700, 500, true);

        }
        else
        {
            OnPostBack();
        }
    }

    /// <summary>
    /// 首次加载
    /// </summary>
    private void OnInitialDisplay()
    {
        // This first bind uses the template table; the search at the end of this method rebinds
        // with the default date range.
        GridViewDataBing();
        SaveReportInformation();
        //添加客户开始时间文本框单击日历事件
        txt_QUOT_START_DT.Attributes.Add("onclick", "calendar()");
        // The default range runs from one month before today to today, and the initial search uses
        // it.
        txt_QUOT_START_DT.Text = System.DateTime.Now.AddMonths(-1).ToShortDateString();

        //绑定删除按钮客户端方法
        btn_Del.Attributes["onclick"] = string.Format("OnDelete('{0}','{1}')",
                   Resource.GetString("COMMON_MESSAGE_DELETE_CONFIRM"),
                   Resource.GetString("COMMON_MESSAGE_DELETE_WARN"));

        //添加客户结束时间文本框单击日历事件
        txt_QUOT_END_DT.Attributes.Add("onclick", "calendar()");
        txt_QUOT_END_DT.Text = System.DateTime.Now.ToShortDateString();


        //根据权限设置页面控件是否可用
        bool validate = Authorization.Validate(User_ID, Function.MarketQuotation, Operate.Create);
        btn_New.Enabled = validate;   //新建          
        // The Update permission cached below is read as a bool in gv_Quotation_RowDataBound on
        // later postbacks, so it must be set here first.
        validate = Authorization.Validate(User_ID, Function.MarketQuotation, Operate.Delete);
        btn_Del.Enabled = validate;   //删除

        //缓存编辑权限
        this.ViewState["Edit"] = Authorization.Validate(User_ID, Function.MarketQuotation, Operate.Update);

        //初始显示条件查询数据
        btn_Searche_Click(null, null);
    }

    /// <summary>
    /// 页面回传
    /// </summary>
    private void OnPostBack()
    {

    }

    #endregion

    #region Custom Methods

    /// <summary>
    /// 为GridView绑定数据
    /// </summary>
    private void GridViewDataBing()
    {
        // Reading Quotation here sets isNotProduct, which the next line tests.
        gv_Quotation.DataSource = Quotation;
        gv_Quotation.DataBind();
        if (isNotProduct)
        {
            try
            {
                // The placeholder row loses its checkbox, edit button and text. The empty catch
                // covers a grid that rendered no row.
                gv_Quotation.Rows[0].Cells[0].FindControl("cbAlterItem").Visible = false;
                gv_Quotation.Rows[0].Cells[1].FindControl("ibtnEdit").Visible = false;
                gv_Quotation.Rows[0].Cells[2].Text = "";
            }
            catch
            { }


        }

        // The grid's PageIndex is 0-based and the pager's is 1-based, hence the +1 below.
        this.pagerNav.RecordCount = this.Quotation.Rows.Count;
        pagerNav.PageSize = gv_Quotation.PageSize;
        pagerNav.CurrentPageIndex = gv_Quotation.PageIndex + 1;
        pagerNav.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
            pagerNav.RecordCount, pagerNav.PageCount);

    }
    #endregion

    #region Event
    /// <summary>
    /// 删除
    /// </summary>
    protected void btn_Del_Click(object sender, EventArgs e)
    {

        // i is the table row index of the grid row: the grid shows the table's rows from its
        // page's first row on.
        int i = gv_Quotation.PageIndex * gv_Quotation.PageSize;
        // The rows are deleted in the cached table, so the table must still match the grid's
        // order.
        DataTable dt = Quotation;
        bool hasCheck = false;
        foreach (GridViewRow gr in gv_Quotation.Rows)
        {
            CheckBox ck = gr.Cells[0].FindControl("cbAlterItem") as CheckBox;
            if (ck != null && ck.Checked == true)
            {
                // DataRow.Delete on a row that was not newly added only marks it Deleted, so later
                // indexes stay valid. Example: page size 10 on page index 2 starts i at 20, and
                // the third grid row maps to table row 22.
                dt.Rows[i].Delete();
                hasCheck = true;
            }
            i++;
        }
        if (hasCheck)
        {
            // After the marked table is passed to the BLL, the search is run again so the grid
            // shows fresh data.
            Quotation_BLL.DeleteQuotation(dt);
            btn_Searche_Click(null, null);
        }
        else
        {
            DisplayClientMessage("请选择一个要删除的报价单.");
            return;
        }

        DisplayClientMessage("已删除指定的报价单!");
    }

    /// <summary>
    /// 新建
    /// </summary>
    protected void btn_New_Click(object sender, EventArgs e)
    {
        //新建报价单成功刷新列表
        btn_Searche_Click(null, null);

    }

    /// <summary>
    /// preRender添加新建弹出框按钮客服端事件
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e)
    {
        // OnPreRender runs on every request, so the new-quotation dialog is attached to btn_New
        // each time.
        base.OnPreRender(e);
        //添加新建报价单的按钮点击
        string url = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx";
        PageBase.ShowModalDialog(btn_New, "QUOTATION_ADD", url, 800, 600, true);


    }

    /// <summary>
    /// 报价单数据绑定时监测
    /// </summary>
    protected void gv_Quotation_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows are handled, and the placeholder row returns before any of its links are
        // wired.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (isNotProduct)
            {
                return;
            }
            // The third cell's first control must be a HyperLink; its text is the quotation number
            // used in both dialog URLs.
            HyperLink hl = e.Row.Cells[2].Controls[0] as HyperLink;
            //添加报价单对话框信息处理
            string rurl = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/ViewQuotation.ascx&No=" + hl.Text;
            //添加HyperLink点击事件
            PageBase.ShowModalDialog(hl, "QUOTATION_VIEW", rurl, 800, 600, true);
            ImageButton ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;

            // ViewState["Edit"] is set in OnInitialDisplay; without Update permission, the edit
            // button gets only a disabled image and no dialog.
            if ((bool)ViewState["Edit"])
            {
                //编辑报价单url
                string url = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx&No=" + hl.Text;
                PageBase.ShowModalDialog(ibtnEdit, "QUOTATION_EDIT", url, 810, 600, true);
            }
            else
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            CheckBox chk = e.Row.Cells[0].FindControl("cbAlterItem") as CheckBox;
            // When CheckQuotation returns true for this number, the checkbox is disabled, so the
            // quotation cannot be picked for deletion.
            if (!object.Equals(chk, null) && Quotation_BLL.CheckQuotation(hl.Text))
            {
                chk.Enabled = false;
            }
        }
    }

    /// <summary>
    /// An eEdit command re-runs the search so the list reflects the edit.
    /// </summary>
    protected void gv_Quotation_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "eEdit")
        {
            btn_Searche_Click(null, null);
        }
    }

    /// <summary>
    /// 查询条件查询
    /// </summary>
    protected void btn_Searche_Click(object sender, EventArgs e)
    {
        // The cache is cleared first, so a search that finds nothing falls back to the template
        // placeholder.
        ViewState["Quotation"] = null;
        //判断开始日期和结束日期
        if (txt_QUOT_START_DT.Text.Length > 0 || txt_QUOT_END_DT.Text.Length > 0)
        {
            // status records which date was being parsed, so the catch can name the box. Example:
            // an empty start box with a filled end box throws on the start date and asks for it.
            string status = "";
            try
            {
                status = "startDate";
                DateTime startDate = Convert.ToDateTime(txt_QUOT_START_DT.Text);
                status = "endDate";
                DateTime endDate = Convert.ToDateTime(txt_QUOT_END_DT.Text);
                // A reversed range is rejected, and the grid is rebound from the now-empty cache.
                if (startDate > endDate)
                {
                    DisplayClientMessage("开始时间不能大于结束时间.");
                    GridViewDataBing();
                    return;
                }
            }
            catch
            {
                switch (status)
                {
                    case "startDate":
                        DisplayClientMessage("请输入开始日期.");
                        break;
                    case "endDate":
                        DisplayClientMessage("请输入结束日期.");
                        break;
                    default:
                        break;
                }
                GridViewDataBing();
                return;
            }
        }

        //用sqlHelper生成带参数的sql语句
        IDictionary<string, object> searcheDictiony = new SortedList<string, object>();//以Key,Value格式保存查询条件和参数
        List<SqlParameter> paraList = new List<SqlParameter>();//以list格式保存参数,传给sqlHelper的ExecuteDataTable方法


        if (!string.IsNullOrEmpty(txt_QuotNo.Text.Trim()))
        {
            // No % is added here, so LIKE matches the whole number unless the user types
            // wildcards.
            searcheDictiony.Add("[QUOT_NO] like @QUOT_NO", txt_QuotNo.Text);//保存sql语句，sql参数
            paraList.Add(new SqlParameter("@QUOT_NO", txt_QuotNo.Text));//保存sql参数
        }

        if (!string.IsNullOrEmpty(txt_QuotCustName.Text.Trim()))
        {
            searcheDictiony.Add("[QUOT_CUST_NAME] like @QUOT_CUST_NAME", txt_QuotCustName.Text);
            // The name is wrapped in % on both sides, so any part of the customer name matches.
            paraList.Add(new SqlParameter("@QUOT_CUST_NAME", "%" + txt_QuotCustName.Text + "%"));
        }
        if (!string.IsNullOrEmpty(txt_QUOT_START_DT.Text.Trim()))
        {
            searcheDictiony.Add("[QUOT_CREATE_DT] >= @QUOT_START_DT", txt_QUOT_START_DT.Text);
            paraList.Add(new SqlParameter("@QUOT_START_DT", Convert.ToDateTime(txt_QUOT_START_DT.Text)));
        }
        if (!string.IsNullOrEmpty(txt_QUOT_END_DT.Text.Trim()))
        {
            // Example: an end date of the 5th gives QUOT_CREATE_DT < the 6th at 00:00, which
            // covers the whole of the 5th.
            searcheDictiony.Add("[QUOT_CREATE_DT] < @QUOT_END_DT + 1", txt_QUOT_END_DT.Text);//+1为获取查询当前结束时间当天的报价单
            paraList.Add(new SqlParameter("@QUOT_END_DT", Convert.ToDateTime(txt_QUOT_END_DT.Text)));
        }

        // SortedList orders the clauses by their text, so the WHERE order is alphabetical, not the
        // order they were added.
        IEnumerator<KeyValuePair<string, object>> dictionyEnumerator = searcheDictiony.GetEnumerator();//获取条件Key,value信息集合枚举器
        dictionyEnumerator.Reset();//重置枚举器
        string condition = string.Empty;//保存查询条件
        object[] value = new object[searcheDictiony.Count];//保存专项查询参数
        int valueIndex = 0;
        while (dictionyEnumerator.MoveNext())
        {
            condition += dictionyEnumerator.Current.Key + " and ";//获取查询条件
            value[valueIndex] = dictionyEnumerator.Current.Value;
            valueIndex++;
        }
        // The trailing 1=1 closes the last " and ". Example: a number and a start date give
        // "[QUOT_CREATE_DT] >= @QUOT_START_DT and [QUOT_NO] like @QUOT_NO and 1=1".
        condition += "1=1";//组合查询条件
        if (string.IsNullOrEmpty(condition) && sender != null)
        {
            DisplayClientMessage("请输入一个查询条件."); GridViewDataBing();
            return;
        }
        // The database is queried only when at least one filter was filled; with none, the grid
        // shows the template.
        if (paraList.Count > 0)
        {


            // 执行查询            
            SqlParameter[] paraData = paraList.ToArray();
            DataTable resultDateTable = Quotation_BLL.GetSearcheResult(condition, paraData, base.UserInfo.UserID);

            // An empty result leaves the cache null, so the placeholder row is shown.
            if (resultDateTable.Rows.Count > 0)
            {
                Quotation = resultDateTable;
            }
        }
        else
        {
            // sender is null when the search is called from code, so the prompt appears only on a
            // real button click.
            if (sender != null)
            {
                DisplayClientMessage("请至少输入一个查询条件.");
            }
        }

        GridViewDataBing();
        // Report settings are refreshed with the filters just used.
        SaveReportInformation();
    }

    /// <summary>
    /// 清除
    /// </summary>
    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        // Only resets the boxes to the default range; the list is not searched again until the
        // user searches.
        txt_QUOT_START_DT.Text = System.DateTime.Now.AddMonths(-1).ToShortDateString();
        txt_QUOT_END_DT.Text = System.DateTime.Now.ToShortDateString();
        txt_QuotCustName.Text = string.Empty;
        txt_QuotNo.Text = string.Empty;
    }

    protected void pagerNav_PageChanged(object src, PageChangedEventArgs e)
    {

        // Converts the pager's 1-based index to the grid's 0-based one and rebinds from the cached
        // table.
        this.pagerNav.CurrentPageIndex = e.NewPageIndex;
        gv_Quotation.PageIndex = e.NewPageIndex - 1;
        gv_Quotation.DataSource = Quotation;
        gv_Quotation.DataBind();
        pagerNav.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), pagerNav.RecordCount, pagerNav.PageCount);
    }
    #endregion
    #region ==================方法声明===================
    /// <summary>
    /// 方法:SaveReportInformation()
    /// 功能:列表页报表信息
    /// 说明：无
    /// </summary>
    private void SaveReportInformation()
    {
        // Builds the grid header for the report Service from gv_Quotation, adds the
        // quotation-number column, then replaces the stored filters with the current box values.
        string BuildGridviewHead = "";
        Service service = new Service(User_ID, Function.MarketQuotation);
        BuildGridviewHead = service.BuildGridviewHead(gv_Quotation, 2);

        string strModel = "报价单号,QUOT_NO";
        BuildGridviewHead = service.SetGridviewTemplateField(strModel, 2, BuildGridviewHead);


        service.SetGridviewHead(BuildGridviewHead);

        // Filters are cleared first, so values from an earlier search do not carry over.
        service.ClearFilter();

        service.SetFilter("报价单编号", txt_QuotNo.Text);
        service.SetFilter("客户名称", txt_QuotCustName.Text);
        service.SetFilter("报价单开始日期", txt_QUOT_START_DT.Text);
        service.SetFilter("报价单结束日期", txt_QUOT_END_DT.Text);

    }
    #endregion
}
