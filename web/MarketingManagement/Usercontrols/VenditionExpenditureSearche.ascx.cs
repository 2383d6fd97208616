/*
 * Lists customer expenses filtered by cost-type code and employee number. The VenditionExpenditure
 * property caches results in ViewState and falls back to a template table, setting isNotProduct on
 * every read, and the binding code hides the placeholder row's controls. btn_Searche_Click builds
 * a parameterised LIKE clause, queries VenditionExpenditureBLL and rebinds. Row binding links the
 * third cell's number to view and edit dialogs.
 */
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


/// <summary>
/// 客户费用查询
/// </summary>
public partial class MarketingManagement_Usercontrols_VenditionExpenditureSearche : UserControlBase
{
    #region Properties

    /// <summary>
    /// 定义无产品行状态
    /// </summary>
    private bool isNotProduct = true;

    /// <summary>
    /// 获取及设置DataTable，为DataGrid绑定数据
    /// </summary>
    private DataTable VenditionExpenditure
    {
        // Each read sets isNotProduct, so it must be read before the flag is tested; the template
        // comes from GetQuotmastDataTable(true) and is not cached.
        get
        {
            if (this.ViewState["VenditionExpenditure"] == null)
            {
                DataTable dt = VenditionExpenditureBLL.GetQuotmastDataTable(true);
                isNotProduct = true;
                return dt;
            }
            else
            {
                isNotProduct = false;
                return (DataTable)this.ViewState["VenditionExpenditure"];
            }
        }
        set
        {
            // Assigning null brings back the template on the next read.
            this.ViewState["VenditionExpenditure"] = value;
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// Page_Load
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            OnInitialDisplay();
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
        // The first load shows only the template; no search runs until a button is clicked.
        GridViewDataBing();
    }

    /// <summary>
    /// 回传处理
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
        gv_Order.DataSource = VenditionExpenditure;
        gv_Order.DataBind();
        if (isNotProduct)
        {
            // With no try/catch, the grid must render a data row and a header row here, or these
            // lines throw.
            gv_Order.Rows[0].Cells[0].FindControl("chkSelect").Visible = false;
            gv_Order.Rows[0].Cells[1].FindControl("ibtnEdit").Visible = false;
            gv_Order.Rows[0].Cells[2].Text = "";
            gv_Order.HeaderRow.Cells[0].FindControl("chkSelectAll").Visible = false;
        }

        // The pager counts result rows, not the placeholder row. Its index is 1-based and the grid's is 0-based.
        int recordCount = isNotProduct ? 0 : this.VenditionExpenditure.Rows.Count;
        this.pagerNav.RecordCount = recordCount;
        pagerNav.PageSize = gv_Order.PageSize;
        pagerNav.CurrentPageIndex = gv_Order.PageIndex + 1;
        // The info text uses the same count as RecordCount, so an empty result reads as zero
        // items.
        pagerNav.CustomInfoText = string.Format("共 {0} 项数据", recordCount);
    }
    #endregion

    #region Event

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
        // Runs on every request, so the dialog is attached to btn_New each time.
        base.OnPreRender(e);
        //添加新建报价单的按钮点击
        string url = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx";
        PageBase.ShowModalDialog(btn_New, "QUOTATION_ADD_PRODUCT", url, 800, 400, true);
    }

    /// <summary>
    /// 查询条件查询
    /// </summary>
    protected void btn_Searche_Click(object sender, EventArgs e)
    {
        #region 查询逻辑

        // The cache is cleared first, so an empty result shows the placeholder row.
        ViewState["VenditionExpenditure"] = null;
        //用sqlHelper生成带参数的sql语句
        IDictionary<string, object> searcheDictiony = new SortedList<string, object>();//以Key,Value格式保存查询条件和参数
        List<SqlParameter> paraList = new List<SqlParameter>();//以list格式保存参数,传给sqlHelper的ExecuteDataTable方法

        if (!string.IsNullOrEmpty(txt_SCS_COSTS_TYPE_CD.Text.Trim()))
        {
            searcheDictiony.Add("[SCS_COSTS_TYPE_CD] like @SCS_COSTS_TYPE_CD", txt_SCS_COSTS_TYPE_CD.Text);//保存sql语句，sql参数
            // Both sides get %, so any code containing the typed text matches.
            paraList.Add(new SqlParameter("@SCS_COSTS_TYPE_CD", "%" + txt_SCS_COSTS_TYPE_CD.Text + "%"));//保存sql参数
        }

        if (!string.IsNullOrEmpty(txt_SCS_EMP_NO.Text.Trim()))
        {
            // The box only has to be non-empty; the value searched is its SCS_EMP_NO attribute,
            // not its visible text.
            searcheDictiony.Add("[SCS_EMP_NO] like @SCS_EMP_NO", txt_SCS_EMP_NO.Attributes["SCS_EMP_NO"]);
            paraList.Add(new SqlParameter("@SCS_EMP_NO", "%" + txt_SCS_EMP_NO.Attributes["SCS_EMP_NO"] + "%"));
        }


        // The clauses come out in sorted order, so the cost-type clause comes before the employee
        // clause, e.g. "[SCS_COSTS_TYPE_CD] like @SCS_COSTS_TYPE_CD and [SCS_EMP_NO] like
        // @SCS_EMP_NO and 1=1".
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
        condition += "1=1";//组合查询条件
        if (string.IsNullOrEmpty(condition) && sender != null)
        {
            base.DisplayClientMessage("请输入一个查询条件."); GridViewDataBing();
            return;
        }
        // The query runs only when at least one filter was filled.
        if (paraList.Count > 0)
        {
            SqlParameter[] paraData = paraList.ToArray();

            // Unlike the quotation search, no user ID is passed to the BLL here.
            DataTable resultDateTable = VenditionExpenditureBLL.GetSearcheResult(condition, paraData);

            // An empty result leaves the cache null, so the template placeholder is bound.
            if (resultDateTable.Rows.Count > 0)
            {
                VenditionExpenditure = resultDateTable;
            }
        }
        else
        {
            // A null sender means a call from code, so the prompt is shown only for a real click.
            if (sender != null)
            {
                base.DisplayClientMessage("请至少输入一个查询条件.");
            }
        }

        #endregion

        GridViewDataBing();
    }

    protected void gv_Order_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // An eEdit command re-runs the search to refresh the list.
        if (e.CommandName == "eEdit")
        {
            btn_Searche_Click(null, null);
        }
    }

    /// <summary>
    /// 报价单数据绑定时监测
    /// </summary>
    protected void gv_Order_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The placeholder row has no link to wire, so it returns here.
            if (isNotProduct)
            {
                return;
            }
            // The third cell's first control must be a HyperLink; its text becomes the No
            // parameter of both dialog URLs.
            HyperLink hl = e.Row.Cells[2].Controls[0] as HyperLink;
            //添加报价单对话框信息处理
            string rurl = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/ViewQuotation.ascx&No=" + hl.Text;
            //添加HyperLink点击事件
            PageBase.ShowModalDialog(hl, "", rurl, 800, 400, true);
            ImageButton ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            //编辑报价单url
            string url = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/Quotation.ascx&No=" + hl.Text;
            //添加编辑按钮点击
            PageBase.ShowModalDialog(ibtnEdit, "QUOTATION_ADD_PRODUCT", url, 810, 400, true);
        }
    }



    #endregion   
}
