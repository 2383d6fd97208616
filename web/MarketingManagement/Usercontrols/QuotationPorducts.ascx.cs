/*
 * Holds quotation product rows in ViewState["Quotitem"] and shows them a page at a time in
 * gv_Producets. Their subtotal sum appears as a formatted number in txt_Total and as text from
 * UIHelper.ConvertInt in lbl_Money. Rows come from Quotation.GetProductByID on first display when
 * the query string carries a number. On each rebind they are merged from Session["Quotitem"], and
 * they are replaced from Session["QuotitemTable"] when the AddQuotationPorducts1 child raises
 * RefreashList. Both GridViewDataBing overloads renumber QUIT_SEQ from 1, recompute Total, bind
 * and update pagerNav. QuotitemDataEntity copies the rows into a QuotitemData.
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
using Lorrolio.CRMS.Entities.MarketingManagement;

public partial class MarketingManagement_Usercontrols_QuotationPorducts : System.Web.UI.UserControl
{

    #region 声明委托以及事件
    /// <summary>
    /// Raised by SetControlVisible so the host page can follow MastSheet's visibility.
    /// </summary>
    public delegate void SetControlVisibleHandler(bool visible);
    public event SetControlVisibleHandler _SetControlVisible;
    #endregion


    #region 私有变量
    /// <summary>
    /// Rewritten by every Quotitem read: true when ViewState holds no table, false otherwise. The
    /// no-argument GridViewDataBing reads it after Quotitem to decide on masking.
    /// </summary>
    private bool isNotProduct = true; // 用来判断手加进去的DataTable是否是外界的
    #endregion

    #region 公共属性

    /// <summary>
    /// Rebuilt on each bind as the sum of QUIT_STOT, defaulting to 0, and kept only in ViewState.
    /// </summary>
    protected decimal Total
    {
        get
        {
            if (ViewState["Total"] == null)
            {
                return 0.00m;
            }
            return Convert.ToDecimal(ViewState["Total"]);
        }
        set
        {
            ViewState["Total"] = value;
        }
    }

    /// <summary>
    /// 获取报价产品信息AddQuotationPorducts
    /// </summary>
    private DataTable Quotitem
    {
        get
        {

            // With nothing stored, the fresh table from GetQuotitemDataTable is returned without
            // being saved, so changes to it are lost unless assigned back through the setter.
            if (ViewState["Quotitem"] == null)
            {
                DataTable dt = Lorrolio.CRMS.BLL.MarketingManagement.Quotation.GetQuotitemDataTable(true);
                isNotProduct = true;
                return dt;
            }
            else
            {
                isNotProduct = false;
                return ViewState["Quotitem"] as DataTable;
            }
        }
        set { ViewState["Quotitem"] = value; }
    }

    /// <summary>
    /// 获取明细数据实体
    /// </summary>
    public QuotitemData QuotitemDataEntity
    {
        get
        {
            // Returns null, not an empty entity, when no table has been stored.
            if (ViewState["Quotitem"] == null)
                return null;

            QuotitemData data = new QuotitemData();
            // QUIT_SEQ is not copied below; these auto-increment settings let the new table number
            // its rows 1, 2, 3… itself.
            data.QuotitemTable.Columns["QUIT_SEQ"].AutoIncrement = true;
            data.QuotitemTable.Columns["QUIT_SEQ"].AutoIncrementSeed = 1;
            data.QuotitemTable.Columns["QUIT_SEQ"].AutoIncrementStep = 1;

            int i = 0;
            foreach (DataRow dr in Quotitem.Rows)
            {
                // Each pass fills row i of data.QuotitemTable, so data.NewRow() has to leave a new
                // row at that index before the ten columns are copied.
                data.NewRow();
                data.QuotitemTable.Rows[i]["QUIT_SKNO"] = dr["QUIT_SKNO"];
                data.QuotitemTable.Rows[i]["QUIT_SKNAME"] = dr["QUIT_SKNAME"];
                data.QuotitemTable.Rows[i]["QUIT_PRICE"] = dr["QUIT_PRICE"];
                data.QuotitemTable.Rows[i]["QUIT_UNIT"] = dr["QUIT_UNIT"];
                data.QuotitemTable.Rows[i]["QUIT_PAYMODE"] = dr["QUIT_PAYMODE"];
                data.QuotitemTable.Rows[i]["QUIT_PAYTERM"] = dr["QUIT_PAYTERM"];
                data.QuotitemTable.Rows[i]["QUIT_QTY"] = dr["QUIT_QTY"];
                data.QuotitemTable.Rows[i]["QUIT_STOT"] = dr["QUIT_STOT"];
                data.QuotitemTable.Rows[i]["付款方式"] = dr["付款方式"];
                data.QuotitemTable.Rows[i]["付款条件"] = dr["付款条件"];
                i++;
            }
            return data;
        }
    }
   
    #endregion

    #region 页面UI处理
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            OnInitialDisplay();
            // Set only on first display; control attributes are kept in view state, so the
            // alignment survives postbacks.
            txt_Total.Attributes.Add("style", "text-align:right");
        }
        else
        {
            OnPostBack();
        }
        lbl_Money.DataBind();
        txt_Total.DataBind();
    }

    private void OnInitialDisplay()
    {
        string QuotNo = Request.QueryString["No"];
        if (!string.IsNullOrEmpty(QuotNo))
        {
            GridViewDataBing(QuotNo);
        }
        else
        {
            GridViewDataBing();
        }
    }

    private void OnPostBack()
    {
        // On every postback, the child's product-number box is disabled through its
        // txt_QUIT_SKNO_Control_Enabled property.
        AddQuotationPorducts1.txt_QUIT_SKNO_Control_Enabled = false;
    }

    /// <summary>
    /// 建立事件
    /// </summary>
    /// <param name="e"></param>
    protected override void OnInit(EventArgs e)
    {
        // Wired in OnInit so the child's events have handlers on every request.
        base.OnInit(e);
        AddQuotationPorducts1.RefreashList += new MarketingManagement_Usercontrols_AddQuotationPorducts.RefreashListHandler(RefreashList);
        AddQuotationPorducts1.SetControlVisible += new MarketingManagement_Usercontrols_AddQuotationPorducts.SetControlVisibleHandler(SetControlVisible);
    }
    #endregion

    
    #region 操作数据库方法

    /// <summary>
    /// 查询报价产品并绑定到网格
    /// </summary>
    private void GridViewDataBing()
    {
        DataTable dt = null;
        if (Session["Quotitem"] != null)
        {
            //合并DataTable
            if (ViewState["Quotitem"] == null)
            {
                // The first session table becomes the stored table itself; later ones are merged
                // into it with DataTable.Merge.
                ViewState["Quotitem"] = Session["Quotitem"];
                dt = (DataTable)ViewState["Quotitem"];
            }
            else
            {
                dt = (DataTable)ViewState["Quotitem"];
                dt.Merge((DataTable)Session["Quotitem"]);
            }
            isNotProduct = true;//不是外界的数据
        }
        // Emptied on every call, so pending rows are merged only once.
        Session["Quotitem"] = null;
        // Numbering starts at 1 here, and DBNull subtotals count as 0. Subtotals of 1000, DBNull
        // and 250.5 give a Total of 1250.5.
        int count = 1;
        Total = 0.00m;
        foreach (DataRow dr in Quotitem.Rows)
        {
            dr["QUIT_SEQ"] = count;
            Total += dr["QUIT_STOT"] is DBNull ? 0.00m : Convert.ToDecimal(dr["QUIT_STOT"]);
            count++;
        }
        gv_Producets.DataSource = Quotitem;
        gv_Producets.DataBind();
        // Masking reads gv_Producets.Rows[0], so the fresh table needs at least one row. btn_Del
        // is enabled only while a table is stored.
        if (isNotProduct)
        {
            gv_Producets.Rows[0].Cells[0].FindControl("chkSelect").Visible = false;
            gv_Producets.Rows[0].Cells[1].FindControl("ibtnEdit").Visible = false;
            gv_Producets.Rows[0].Cells[2].Text = "";
            gv_Producets.HeaderRow.Cells[0].FindControl("chkSelectAll").Visible = false;
            btn_Del.Enabled = false;
        }
        else
        {
            btn_Del.Enabled = true;
        }
        // "#,##0.00" groups thousands and keeps two decimals, so 1250.5 shows as 1,250.50 with the
        // current culture's separators.
        txt_Total.Text = Total.ToString("#,##0.00");
        lbl_Money.Text = ConvertInt();
        //分页标签
        pagerNav.RecordCount = Quotitem.Rows.Count;
        //每一页行数
        pagerNav.PageSize = gv_Producets.PageSize;
        //当前页索引
        pagerNav.CurrentPageIndex = gv_Producets.PageIndex + 1;
        // pagerNav counts pages from 1 while gv_Producets.PageIndex counts from 0, hence the +1
        // above; the info text shows the total row count.
        pagerNav.CustomInfoText = string.Format("共 {0} 项数据", Quotitem.Rows.Count);
    }

    /// <summary>
    /// 重载,根据quotNo查询报价产品并绑定到网格
    /// </summary>
    /// <param name="quotNo">报价编号</param>
    private void GridViewDataBing(string quotNo)
    {
        DataTable dt = null;

        // An empty number returns without binding, leaving grid, Total and pager as they were.
        if (string.IsNullOrEmpty(quotNo))
        {
            return;
        }

        QuotitemData quotitemdata;
        if (Session["Quotitem"] != null)
        {
            //合并DataTable
            if (ViewState["Quotitem"] == null)
            {
                ViewState["Quotitem"] = Session["Quotitem"];
                dt = (DataTable)ViewState["Quotitem"];
            }
            else
            {
                dt = (DataTable)ViewState["Quotitem"];
                dt.Merge((DataTable)Session["Quotitem"]);
            }
            isNotProduct = true;//不是外界的数据
        }
        else
        {
            // Only the first display loads the quotation's products. An empty result is not
            // stored, so the fresh table is shown instead.
            if (!IsPostBack)
            {
                quotitemdata = Quotation.GetProductByID(quotNo);
                dt = quotitemdata.QuotitemTable;
                if (dt.Rows.Count > 0)
                {
                    ViewState["Quotitem"] = dt;
                }
            }
        }
        Session["Quotitem"] = null;
        int count = 1;
        Total = 0.00m;
        foreach (DataRow dr in Quotitem.Rows)
        {
            dr["QUIT_SEQ"] = count;
            Total += dr["QUIT_STOT"] is DBNull ? 0.00m : Convert.ToDecimal(dr["QUIT_STOT"]);
            count++;
        }
        gv_Producets.DataSource = Quotitem;
        gv_Producets.DataBind();
        // This overload tests ViewState directly instead of isNotProduct and leaves btn_Del as it
        // was; it also reads Rows[0].
        if (ViewState["Quotitem"] == null)
        {
            gv_Producets.Rows[0].Cells[0].FindControl("chkSelect").Visible = false;
            gv_Producets.Rows[0].Cells[1].FindControl("ibtnEdit").Visible = false;
            gv_Producets.Rows[0].Cells[2].Text = "";
            gv_Producets.HeaderRow.Cells[0].FindControl("chkSelectAll").Visible = false;
        }
        txt_Total.Text = Total.ToString("#,##0.00");
        lbl_Money.Text = ConvertInt();
        //分页标签
        pagerNav.RecordCount = Quotitem.Rows.Count;
        //每一页行数
        pagerNav.PageSize = gv_Producets.PageSize;
        //当前页索引
        pagerNav.CurrentPageIndex = gv_Producets.PageIndex + 1;   
        pagerNav.CustomInfoText = string.Format("共 {0} 项数据", Quotitem.Rows.Count);
    }

    private void ValidateProduct(string prodSerial)
    {
    }

    /// <summary>
    /// 修改
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        string QuotNo = Request.QueryString["No"];
        if (!string.IsNullOrEmpty(QuotNo))
        {
            ImageButton ibtnEdit = (ImageButton)sender;
            // RowIndex is the row's position among the rows shown on the current page.
            GridViewRow GvrRow = (GridViewRow)ibtnEdit.Parent.NamingContainer;

            // Table and row index go into Session before SetValue and are removed after the
            // rebind, so they exist only for that call and bind.
            Session["QuotitemTable"] = Quotitem;
            Session["RowIndex"] = GvrRow.RowIndex;
            AddQuotationPorducts1.SetValue();
            GridViewDataBing(QuotNo);
            Session["QuotitemTable"] = null;
            Session["RowIndex"] = null;

            SetControlVisible(false);
            // Hides MastSheet and tells the host, while DetailEdit is shown for the edited row.
            DetailEdit.Visible = true;
        }
        else
        {
            ImageButton ibtnEdit = (ImageButton)sender;
            GridViewRow GvrRow = (GridViewRow)ibtnEdit.Parent.NamingContainer;

            Session["QuotitemTable"] = Quotitem;
            Session["RowIndex"] = GvrRow.RowIndex;
            AddQuotationPorducts1.SetValue();
            GridViewDataBing();

            Session["QuotitemTable"] = null;
            Session["RowIndex"] = null;

            SetControlVisible(false);
            DetailEdit.Visible = true;
        }
    }

    private void RefreashList()
    {
        // Acts only when the child left a table in Session["QuotitemTable"]. That table replaces
        // the stored one, is removed from Session, and the grid is rebound by the query string
        // number when there is one.
        if (Session["QuotitemTable"] != null)
        {
            string QuotNo = Request.QueryString["No"];

            Quotitem = Session["QuotitemTable"] as DataTable;
            Session["QuotitemTable"] = null;

            if (string.IsNullOrEmpty(QuotNo))
            {
                GridViewDataBing();
            }
            else
            {
                GridViewDataBing(QuotNo);
            }
        }
    }

    private void SetControlVisible(bool visible)
    {
       MastSheet.Visible = visible;
        if (_SetControlVisible != null)
        {
            _SetControlVisible(visible);
        }
    }
    #endregion

    #region 全选
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        string urlcontrol = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/AddQuotationPorducts.ascx";
        // Runs on every request after the event handlers. It passes btn_Add, the title key, the
        // CommonPage URL carrying the AddQuotationPorducts.ascx path and a 400 by 300 size to
        // PageBase.ShowModalDialog.
        PageBase.ShowModalDialog(btn_Add, "QUOTATION_ADD_PRODUCT", urlcontrol, 400, 300, true);
    }

    /// <summary>
    /// 全选
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void chkSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        // gv_Producets.Rows holds only the current page, so only that page's rows follow the
        // header checkbox.
        CheckBox chkSelectAll = (CheckBox)sender;
        foreach (GridViewRow gdr in gv_Producets.Rows)
        {
            CheckBox chkSelect = gdr.Cells[0].FindControl("chkSelect") as CheckBox;
            if (chkSelect != null)
            {
                chkSelect.Checked = chkSelectAll.Checked;
            }
        }
    }

    /// <summary>
    /// 把数字转换成中文
    /// </summary>
    /// <returns></returns>
    protected string ConvertInt()
    {
        // A zero Total gives a blank label; otherwise Total's string form is passed to
        // UIHelper.ConvertInt.
        if (Total == 0)
        {
            return string.Empty;
        }
        return UIHelper.ConvertInt(Total.ToString());
    } 
    #endregion

    #region 分页事件
    /// <summary>
    /// 页码改变事件
    /// </summary>
    /// <param name="src">ValraLix.AspNetPager</param>
    /// <param name="e">ValraLix.PageChangedEventArgs</param>
    protected void pagerNav_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        //重新设置当前页
        pagerNav.CurrentPageIndex = e.NewPageIndex;
        // Pager page 3 becomes grid PageIndex 2. The rebind always uses the no-argument overload,
        // which shows the stored table.
        gv_Producets.PageIndex = e.NewPageIndex - 1;
        GridViewDataBing();
    } 
    #endregion

    protected void btn_Add_Click(object sender, EventArgs e)
    {
        // Rebinds so that rows waiting in Session["Quotitem"] are merged into the grid.
        string QuotNo = Request.QueryString["No"];
        if (!string.IsNullOrEmpty(QuotNo))
        {
            GridViewDataBing(QuotNo);
        }
        else
        {
            GridViewDataBing();
        }
    }

    protected void btn_Del_Click(object sender, EventArgs e)
    {
        //需要删除的条目
        int i = 0;

        DataTable dt = this.Quotitem;
        bool hasSelect = false;
       
        // GridViewRow index i is offset by the rows of the earlier pages to give the table row
        // index, so row i on a later page maps to table row offset + i.
        int offset = gv_Producets.PageIndex * gv_Producets.PageSize;
        // With PageIndex 2 and PageSize 10, grid row 3 is table row 23. DataRow.Delete removes
        // Added rows from the collection at once, so walking backwards keeps the indices still to
        // be checked valid.
        for (i = gv_Producets.Rows.Count - 1; i >= 0;i--)
        {
            CheckBox chkSelect = gv_Producets.Rows[i].Cells[0].FindControl("chkSelect") as CheckBox;
            if (chkSelect != null && chkSelect.Checked)
            {
                if (dt.Rows[offset + i] != null)
                {
                    dt.Rows[offset + i].Delete();
                }
                hasSelect = true;
            }
        }

        if (hasSelect)
        {
            i = 1;
            
            // Deleted rows are skipped so the kept rows get consecutive QUIT_SEQ values from 1.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    dr["QUIT_SEQ"] = i;
                    i++;
                }
                
            }
        }

        // AcceptChanges drops the rows marked Deleted before the table is saved back; the rebind
        // then recomputes Total, the labels and the pager count.
        dt.AcceptChanges();
        this.Quotitem = dt;
        GridViewDataBing();
    }

    /// <summary>
    /// 清空Grid
    /// </summary>
    public void Clear()
    {
        // Removes the stored table and rebinds. The grid then shows the fresh table with its first
        // row masked and btn_Del disabled, unless rows are pending in Session["Quotitem"].
        Quotitem = null;
        GridViewDataBing();
    }
}
