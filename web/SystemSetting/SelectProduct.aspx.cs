/*
 * Product picker window that lists products through a saved-query dropdown and returns the user's
 * choice through session keys. Conditions and SortConditions keep the WHERE fragment and sort text
 * in view state, so paging and re-sorting reuse the same filter. InitGrid builds Conditions only
 * when the value is empty, and a new search clears it first. The SearchType query string selects
 * single mode or multi mode. In single mode, clicking a product number puts one product in
 * Session["SearchProd"]. In multi mode, ticked rows go to Session["SearchProdList"] on OK. Either
 * action then closes the window with a return value set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using System.Text;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
public partial class SystemSetting_SelectProduct : PageBase
{
    private ProductListBL Bl = new ProductListBL();  
    /// <summary>
    /// Key passed to the custom-search, user-query and condition helpers, so saved queries are
    /// looked up for this list only.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.Select_ProductList;
    #region 查询进行时会用到的公共变量

    /// <summary>
    /// 条件
    /// </summary>
    public string Conditions
    {
        // Empty means not yet computed; InitGrid then rebuilds it from GetConditions.
        set
        {
            this.ViewState["Conditions"] = value;
        }
        get
        {
            if (ViewState["Conditions"] != null)
            {
                return ViewState["Conditions"].ToString();
            }
            return string.Empty;
        }
    }

    public string SortConditions
    {
        set
        {
            this.ViewState["SortConditions"] = value;
        }
        get
        {
            if (ViewState["SortConditions"] != null)
            {
                return ViewState["SortConditions"].ToString();
            }
            return string.Empty;
        }
    }
    #endregion

    #region 页面排序相关
    /// <summary>
    /// Holds the column last sorted in the default direction, so a second click on the same column
    /// can switch it to descending.
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
            {
                return null;
            }
            else
            {
                return (string)ViewState["PrevSortExpression"];
            }
        }
        set
        {
            ViewState["PrevSortExpression"] = value;
        }
    }

    private string CurrentSortExpression
    {
        get
        {
            if (ViewState["CurrentSortExpression"] == null)
            {
                return null;
            }
            else
            {
                return (string)ViewState["CurrentSortExpression"];
            }
        }
        set
        {
            ViewState["CurrentSortExpression"] = value;
        }
    }

    private SortDirection CurrentSortDirection
    {
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
            {
                // Defaults to ascending when unset; ResetSort clears it by nulling the view-state
                // entry.
                return SortDirection.Ascending;
            }
            else
            {
                return (SortDirection)ViewState["CurrentSortDirection"];
            }
        }
        set
        {
            ViewState["CurrentSortDirection"] = value;
        }
    }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {			
            // Expires the response immediately so the window fetches fresh results each time it
            // opens.
            Response.Expires = -1;
            // Runs on every request, postbacks included, so the dynamically generated search
            // controls exist again before their events and posted values are processed.
            InitializePageRelatedCustomSearch(ModuleID, this.drpAllSearch);
            BindSearchControl();
            if (!IsPostBack)
            {     
                hfModuleID.Value = ModuleID.ToString();
                if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
                {
                    // Drops any earlier advanced-search criteria when a saved query is already
                    // selected, because GetConditions prefers Session["ListResult"] over the
                    // on-page controls.
                    Session["ListResult"] = null;
                }
                SearchSelectedValue = null;
                InitMutilLanguage();
                InitGrid(1);
                InitGridView();          
                // Both OK buttons first run a client check on the grid and stop the postback if it
                // fails.
                btnOKUp.Attributes["onclick"] = btnOK.Attributes["onclick"] = "return CheckSelected('" + gvProduct.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
            }
            this.drpAllSearch.SelectedIndexChanged += new EventHandler(this.drpAllSearch_SelectedIndexChanged);
            this.btnAdvancedSearch.Click += new EventHandler(this.btnAdvancedSearch_Click);
            btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.Customer_Search);
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }
    }


    #region 高级查询方法
    /// <summary>
    /// Rebinds the dropdown, restores the remembered selection and searches while keeping
    /// Session["ListResult"], since btnSearch_Click keeps it for this sender.
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        this.BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();
        btnSearch_Click(sender, e);
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }

    private void BindDrpSearch()
    {
        base.BindDrpSearch(ModuleID, drpAllSearch);
    }

    private void BindSearchControl()
    {
        // A selected value that converts to 0 means there is no saved query to render.
        int querySequence = Method.FixToInt(this.drpAllSearch.SelectedValue);
        if (querySequence.Equals(0))
        {
            return;
        }
        UserQueryBL bll = new UserQueryBL();
        UserQuery query = bll.GetUserQuery(querySequence, ModuleID, false);

        if (query != null)
        {
            // Stamps the current employee number on the query before the search table is
            // generated.
            query.EMP_NO = base.UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(query);
        }
    }

    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            btnSearch_Click(sender, e);
        }
        else
        {
            // With no query selected, the grid is emptied and the pager hidden instead of
            // searching.
            this.gvProduct.DataSource = null;
            this.gvProduct.DataBind();
            this.pageUser.Visible = false;
        }
    }
    #endregion

    #region 基础方法
    private void InitMutilLanguage()
    {
        this.gvProduct.EmptyDataText = GetMutillanguage("COMMON_GridView_EmptyDataText");
        // Columns 2 and 3 both carry the product number; InitGridView shows only one of them
        // depending on the mode.
        this.gvProduct.Columns[2].HeaderText = GetMutillanguage("SystemSetting_lblProductNumber");
        this.gvProduct.Columns[3].HeaderText = GetMutillanguage("SystemSetting_lblProductNumber");
        this.gvProduct.Columns[4].HeaderText = GetMutillanguage("SystemSetting_lblProductName");
        this.gvProduct.Columns[5].HeaderText = GetMutillanguage("SystemSetting_Category");
        this.gvProduct.Columns[6].HeaderText = GetMutillanguage("SystemSetting_ProductSize");
        this.gvProduct.Columns[7].HeaderText = GetMutillanguage("SystemSetting_Pkg");
        this.gvProduct.Columns[8].HeaderText = GetMutillanguage("SystemSetting_lblUnitPrice");
        FormatManager.SetBoundFieldDataFormatString_Currency(gvProduct.Columns[8]);
    }

    private void InitGrid(int CurrnetIndex)
    {
        int recordCount = 0;
        // Paging and sorting keep the stored Conditions; btnSearch_Click empties it so a new
        // search builds it again.
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }
        DataTable table = new DataTable();
        // Asks for one page of rows and gets the total match count through recordCount, which the
        // pager uses for its page count.
        table = Bl.GetProductList(PageBase.DefaultPageSize, CurrnetIndex, out recordCount, Conditions,"", SortConditions);
        this.gvProduct.DataSource = table;
        this.gvProduct.DataBind();
        this.pageUser.CurrentPageIndex = CurrnetIndex;
        this.pageUser.PageSize = PageBase.DefaultPageSize;
        this.pageUser.RecordCount = recordCount;
        this.pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), this.pageUser.RecordCount, this.pageUser.PageCount);
    }

    private string GetConditions()
    {       
        StringBuilder sb = new StringBuilder();
        //加入用户可读性查询的条件。
        UserQuery query = new UserQuery(); 
        if (Session["ListResult"] != null)
        {
            query.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            // " And 1=2 " matches nothing, so the grid is empty until a query is chosen. It is
            // returned without being stored, so the next InitGrid call tries to build it again.
            if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue)) return " And 1=2 ";
            query.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        // GetCondition fills UQ_WhereString on the query passed by reference; only that string
        // becomes the condition.
        Bl.GetCondition(ref query, ModuleID);
        if (query != null && !string.IsNullOrEmpty(query.UQ_WhereString))
        {
            sb.Append(query.UQ_WhereString);
        }
        Conditions = sb.ToString();
        return sb.ToString();
    }
    private void InitGridView()
    {
        // SINGLE hides columns 0–2, shows column 3 and hides OK; MULTI shows columns 0 and 2 with
        // OK; any other value leaves the markup defaults, except that the top OK button always
        // mirrors btnOK.
        string queryType = Request.QueryString["SearchType"].ToUpper();
        if (queryType == "SINGLE")
        {
            gvProduct.Columns[0].Visible = false;
            gvProduct.Columns[1].Visible = false;
            gvProduct.Columns[2].Visible = false;
            gvProduct.Columns[3].Visible = true;
            btnOK.Visible = false;
            btnClose.Visible = true;

        }
        if (queryType == "MULTI")
        {
            gvProduct.Columns[0].Visible = true;
            gvProduct.Columns[1].Visible = false;
            gvProduct.Columns[2].Visible = true;
            gvProduct.Columns[3].Visible = false;
            btnOK.Visible = true;
            btnClose.Visible = true;
        }
        btnOKUp.Visible = btnOK.Visible;
    }
    protected void gvProduct_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The edit image opens the product info dialog keyed by the text in column 2.
            KYImageButton img = (KYImageButton)e.Row.Cells[1].FindControl("editIMG");
            if (img != null)
            {
                ShowModalDialog2(img, "SystemSetting_lblProductInfo", "SystemSetting/ProductInfo.aspx?edit=edit&&key=" + e.Row.Cells[2].Text.ToString().Trim(), 801, 440, true);
            }
            CheckBox chkbox = e.Row.FindControl("ckbSelect") as CheckBox;
            HiddenField stopFG = e.Row.FindControl("hfStopFG") as HiddenField;
            // A stop flag of "1" or "true" (any case) disables the row's check box, so that
            // product cannot be ticked in multi mode.
            if (stopFG.Value.ToLower() =="1" || stopFG.Value.ToLower() =="true")
            {
                chkbox.Enabled = false;
            }      
        }  
    }    
    #endregion
    #region 分页控件相关事件

    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {

        // Reuses the stored Conditions and SortConditions, so only the page index changes.
        InitGrid(e.NewPageIndex);
        this.pageUser.CurrentPageIndex = e.NewPageIndex;
    }
    #endregion

    #region 查询相关事件

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A new search clears the sort and both stored strings, so InitGrid rebuilds the filter
        // from the current criteria.
        this.ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;
        bool isRemoveSession = true;
        // Only a KYButton with ID btnAdvancedSearch keeps Session["ListResult"]; any other sender,
        // such as the dropdown, removes it.
        if (sender is Button)
        {
            KYButton kybtn = sender as KYButton;
            if (kybtn != null)
            {
                if (kybtn.ID == "btnAdvancedSearch")
                {
                    isRemoveSession = false;
                }
            }
        }
        if (isRemoveSession)
        {
            this.Session.Remove("ListResult");
        }
        try
        {
            this.InitGrid(1);
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }
    }
    #endregion

    #region 返回数据到客户端相关方法
    protected void Lkbproductno_Click(object sender, EventArgs e)
    {
                    
            
             LinkButton LkbUserID = (LinkButton)sender;
             // The link's CommandArgument holds the product key used to reload the full record.
             ProductListE PE = Bl.GetModel(LkbUserID.CommandArgument);
            if (PE != null)
            {
                this.Session["SearchProd"] = PE;
                this.ExecuteClientFunction("window.returnValue=1;window.close();");
            }
            else
            {
                // The product is no longer found, so a message is shown and the first page is
                // reloaded.
                this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                this.InitGrid(1);
            }
               

        
    }
    #endregion

    #region 排序事件

    protected void gvProduct_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking the same column twice in a row forces descending and forgets it, so clicks
        // alternate. For column A: first click stores A and keeps the grid's direction, second
        // click gives descending and clears it, third click behaves like the first.
        if (this.PrevSortExpression == e.SortExpression)
        {
            e.SortDirection = SortDirection.Descending;
            PrevSortExpression = null;
        }
        else
        {
            PrevSortExpression = e.SortExpression;
        }

        CurrentSortDirection = e.SortDirection;
        CurrentSortExpression = e.SortExpression;
        string sort = CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";        
        string sortStr = string.Empty;        
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            // Gives text such as "ProductName DESC"; an empty expression leaves no sort.
            sortStr = CurrentSortExpression + " " + sort;
        }
        SortConditions = sortStr;
        this.ChangeHeaders();
        // Re-sorting always returns to page 1 under the same stored filter.
        this.InitGrid(1);
    }

    private void ChangeHeaders()
    {
        GridViewRow headerRow = gvProduct.HeaderRow;
        // Bolds only the header whose field matches the current sort expression and unbolds all
        // others.
        for (int i = 0; i < headerRow.Cells.Count; i++)
        {
            if (headerRow.Cells[i] is DataControlFieldCell)
            {
                DataControlField field = ((DataControlFieldCell)headerRow.Cells[i]).ContainingField;
                if (field.SortExpression != null &&
                    field.SortExpression == CurrentSortExpression)
                {
                    field.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    field.HeaderStyle.Font.Bold = false;
                }
            }
        }
    }

    private void ResetSort()
    {
        // Unbolds the first column matching the old expression, then clears the stored expression
        // and direction.
        foreach (DataControlField field in gvProduct.Columns)
        {
            if (field.SortExpression == CurrentSortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    } 
    #endregion
    #region 单击OK按钮触发的事件

    protected void btnOK_Click(object sender, EventArgs e)
    {
        List<ProductListE> plist = new List<ProductListE>();
        // Only rows on the current page are looked at; ticks on other pages are not kept.
        foreach (GridViewRow gR in this.gvProduct.Rows)
        {
            CheckBox ckbSelect = (CheckBox)gR.FindControl("ckbSelect");
            if (ckbSelect.Checked)
            {
                LinkButton proudctNo = (LinkButton)gR.FindControl("Lkbproductno");
                ProductListE PE = Bl.GetModel(proudctNo.CommandArgument);
                // Products deleted since the list was shown are skipped; if none remain, the
                // deleted message is shown and page 1 reloads.
                if (PE != null) plist.Add(PE);
            }
        }

        if (plist.Count > 0)
        {
            this.Session["SearchProdList"] = plist;
            ExecuteClientFunction("window.returnValue = true;window.close();");
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            InitGrid(1);

        }
    }
    #endregion
}
