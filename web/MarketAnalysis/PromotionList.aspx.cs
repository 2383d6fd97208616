/*
 * Lists promotions for the marketing module, using saved or advanced custom queries. Conditions
 * come either from Session "ListResult" or from the generated GeneralSearchControl1.
 * BindgvPromotionList collects them into a UserQuery, BuildWhere builds the WHERE text and caches
 * it in ViewState "strWhere", and promotionBL.Search returns one page. A query runs only when
 * fromFg is set or conditions exist; otherwise an empty table is bound. Once btnSearch_Click sets
 * hfIsSearch, the other handlers skip rebuilding the search control before rebinding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using ValraLix;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomSearch;


public partial class MarketAnalysis_PromotionList : PageBase
{
    #region 变量申明
    Lorrolio.CRMS.BLL.MarketAnalysis.PromotionBL promotionBL = new Lorrolio.CRMS.BLL.MarketAnalysis.PromotionBL();
    Lorrolio.CRMS.BLL.SystemSetting.CodeDescription codeDescr = new Lorrolio.CRMS.BLL.SystemSetting.CodeDescription();
    /// <summary>
    /// This module number is passed to the custom-search setup, the query lookup and GetCondition,
    /// so all of them work on this list.
    /// </summary>
    public int ModuleID = (int)ConstUtil.MODULE_ID.MARKETANALYSIS_PROMOTION;  // 模组号
    #endregion

    #region 页面字段属性
    /// <summary>
    /// fromFg reads as false until it is set. BuildWhere sets it to true when the page is opened
    /// with "rmdType", and btnSearch_Click clears it when no saved query is chosen. While it is
    /// true, the grid queries even with no conditions.
    /// </summary>
    protected bool fromFg
    {
        get
        {
            if (ViewState["FromFg"] == null)
            {
                return false;
            }
            else
            {
                return Convert.ToBoolean(ViewState["FromFg"]);
            }
        }
        set
        {
            ViewState["FromFg"] = value;
        }
    }
    #endregion

    #region 页面事件
    protected void Page_Load(object sender, EventArgs e)
    {
         // The saved-query setup and BindSearchControl run on every request, so the generated
         // search table is rebuilt before postback events read it.
         InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        this.BindSearchControl();

       
        if (!Page.IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();

            // When a saved query is already selected on first load, any conditions left in the
            // session from an earlier visit are dropped.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;

            this.AuthorizationReview(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.MarketAnalysis_TestList);

            // Both the top and bottom create and delete buttons follow the same permission checks.
            btnCreate.Visible = Authorization.Validate(base.UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.MarketAnalysis_TestList, Lorrolio.CRMS.Entities.ConstantEnum.Operate.New);
            btnDelete.Visible = Authorization.Validate(base.UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.MarketAnalysis_TestList, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Delete);
            btnCreateUp.Visible = btnCreate.Visible;
            btnDeleteUp.Visible = btnDelete.Visible;
            // ShowConfirm gets the grid id and the two localized messages, so it can check for a
            // selection in that grid before confirming.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvPromotionList.ID + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm")
                                 + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('" + gvPromotionList.ID + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm")
                                 + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";


            string _url = "MarketAnalysis/CreateOrEditPromotion.aspx?OP={0}";
            _url = string.Format(_url, "NEW");

            ShowModalDialog2(this.btnCreate, "MarketAnalysis_NewPromotion", _url, 800, 640, true); 
            ShowModalDialog2(this.btnCreateUp, "MarketAnalysis_NewPromotion", _url, 800, 640, true);

            InitMulti();
            this.BindgvPromotionList(1);
        }
        // Event subscriptions added in code are not kept between requests, so they are attached
        // again on every request for these events to fire.
        this.btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.COMMON_CUSTOMSEARCH);
    }

    #region 高级查询事件

    /// <summary>
    /// The handler rebinds the query list, restores the previously chosen query or clears the
    /// selection, and rebuilds the controls. It then searches with this button as the sender, so
    /// Session "ListResult" is kept. If no query is selected afterwards, the generated controls are
    /// removed.
    /// </summary>
    void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            // If the saved value is no longer in the list, FindByValue returns null, IndexOf gives
            // -1, and the selection is cleared.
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

    /// <summary>
    /// Changing the saved query rebuilds the controls and searches. Because the sender is the
    /// dropdown, btnSearch_Click drops Session "ListResult".
    /// </summary>
    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }

    private void BindSearchControl()
    {
        // A QUERY_ID of 0 means no saved query, and the existing search controls are left as they
        // are.
        int QUERY_ID = Method.FixToInt(drpAllSearch.SelectedValue);
        if (QUERY_ID.Equals(0))
        {
            return;
        }
        UserQueryBL queryBL = new UserQueryBL();
        UserQuery uq = queryBL.GetUserQuery(QUERY_ID, ModuleID, false);
        if (uq != null)
        {
            // The current user's employee number is put on the query before the table is generated
            // from it.
            uq.EMP_NO = base.UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(uq);
        }
    }
    #endregion
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        #region 高亮按钮闪烁
            // "0" is kept as it is, and any other value, including empty, becomes "1".
            if (hiddisplay.Value == "0")//TAB选中值为0 执行显示隐藏
            { hiddisplay.Value = "0"; }
            else
            { hiddisplay.Value = "1"; }
        #endregion

        bool isClearSession = true;
        // Only the advanced-search button keeps Session "ListResult". The search button and the
        // query dropdown clear it, so conditions are read from the generated control instead.
        if (sender is Button)
        {
            Lorrolio.CRMS.Common.Controls.KYButton tempButton = sender as Lorrolio.CRMS.Common.Controls.KYButton;
            if (tempButton != null && tempButton.ID == "btnAdvancedSearch")
            {
                isClearSession = false;
            }
        }
        if (isClearSession)
        {
            Session.Remove("ListResult");
        }
        if (String.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            fromFg = false; 
        }
        // Removing "strWhere" makes BuildWhere rebuild the WHERE text from the new conditions.
        // Sorting is reset, and hfIsSearch marks that a search has run.
        ViewState.Remove("strWhere");
        ResetSort();
        this.hfIsSearch.Value = "1";
        BindgvPromotionList(1);

        // The DataSource is still set from the bind just done. A result of exactly one row opens
        // that promotion's VIEW dialog.
        DataTable _dt = (DataTable)gvPromotionList.DataSource;

        if (_dt != null && _dt.Rows.Count == 1)
        {
            string _url = "MarketAnalysis/CreateOrEditPromotion.aspx?OP={0}&PromotionID={1}";
            string _PromId = _dt.Rows[0]["PRO_PROM_ID"].ToString();
            ShowModalDialog2(new Button(), "MarketAnalysis_ViewPromotion", string.Format(_url, "VIEW", _PromId), 800, 640, false);
           
        }

    }

    /// <summary>
    /// After the create dialog closes, this rebuilds the search control if no search has run,
    /// clears sorting and reloads page 1.
    /// </summary>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        if (!this.ValidateIsSearch())
            { BindSearchControl(); }

        ResetSort();
        BindgvPromotionList(1);
    }

    /// <summary>
    /// The promotion id comes from the edit icon's CommandArgument. Only promotions with
    /// PRO_STAT_CD 0 are deleted, and each successful delete is logged. The first checked promotion
    /// with another status shows a warning and stops the loop: earlier rows are already deleted and
    /// later checked rows are left.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvr in gvPromotionList.Rows)
        {
            //如果行类型是数据行执行
            if ((gvr).RowType == DataControlRowType.DataRow)
            {
                CheckBox chk = (CheckBox)gvr.FindControl("chkSelect");
                if (chk.Checked)
                {
                    ImageButton imgB = (ImageButton)gvr.FindControl("ibtnEdit");
                    int PromotionID = Convert.ToInt32(imgB.CommandArgument);
                    //根据Id查询是否存在数据
                    Lorrolio.CRMS.Entities.MarketAnalysis.Promotion _p = promotionBL.GetPromotionByID(PromotionID);
                    if (_p != null)
                    {
                        if (_p.PRO_STAT_CD == 0)
                        {
                            bool result = promotionBL.Delete(PromotionID);
                            if (result)
                            {
                                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.Credit_PromotionList_U11_1, PromotionID.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                            }

                        }
                        else
                        {
                            this.DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                            break;
                        }

                    }
                }
            }
        }
        if (!this.ValidateIsSearch())
            { BindSearchControl(); }
        BindgvPromotionList(1);
    }

    /// <summary>
    /// 编辑按钮的回指事件
    /// </summary>
    protected void ibtnEdit_Click(object sender, EventArgs e)
    {
        if (!this.ValidateIsSearch())
            { BindSearchControl(); }
        ResetSort();
        BindgvPromotionList(1);
    }

    /// <summary>
    /// 分页按钮事件
    /// </summary>
    protected void aspNetPagerPromotion_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager index is set before binding so that the pager shows the requested page.
        if (!this.ValidateIsSearch())
            { BindSearchControl(); }
        aspNetPagerPromotion.CurrentPageIndex = e.NewPageIndex;
        this.BindgvPromotionList(e.NewPageIndex);
    }

    /// <summary>
    /// GridView行绑定事件，设置Edit图标按钮的链接产生模态窗体
    /// </summary>
    protected void gvPromotionList_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        // Edit is disabled without Edit permission or when the status is "3". The checkbox is
        // disabled without Delete permission or when the status is not "0". The customer-list link
        // is enabled only when the customer count is above 0. All the dialogs use the edit icon's
        // CommandArgument as PromotionID, so 42 gives "...?OP=EDIT&PromotionID=42".
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSelect = (CheckBox)e.Row.FindControl("chkSelect");

            ImageButton ibtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            LinkButton lbtnPromotionName = (LinkButton)e.Row.FindControl("lbtnPromotionName");
            LinkButton lbtnViewRelateCustomer = (LinkButton)e.Row.FindControl("lbtnViewRelateCustomer");
            HiddenField hdfStatusCD = (HiddenField)e.Row.FindControl("hdfStatusCD");
            HiddenField hdfCustCount = (HiddenField)e.Row.FindControl("hdfCustCount");

            bool _edit = Authorization.Validate(base.UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.MarketAnalysis_TestList, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Edit);
            if (!_edit || (hdfStatusCD.Value == "3"))
            {
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }
            bool _delete = Authorization.Validate(base.UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.MarketAnalysis_TestList, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Delete);
            if (!_delete)
            {
                chkSelect.Enabled = false;
            }

            if (hdfStatusCD.Value != "0") //创建 CheckBox不可选
            {
                chkSelect.Enabled = false;
            }

            if (Method.FixToInt(hdfCustCount.Value) > 0)
            {
                lbtnViewRelateCustomer.Enabled = true;
                string _url = "MarketAnalysis/ParticipateTestCustList.aspx?PromotionID={0}";
                _url = string.Format(_url, ibtnEdit.CommandArgument);
                ShowModalDialog2(lbtnViewRelateCustomer, "MarketAnalysis_ViewRelateCust", _url, 450, 500, true);
            }
            else
            {
                lbtnViewRelateCustomer.Enabled = false;
            }

            string _url1 = "MarketAnalysis/CreateOrEditPromotion.aspx?OP={0}&PromotionID={1}";
            ShowModalDialog2(ibtnEdit, "MarketAnalysis_EditPromotion", string.Format(_url1, "EDIT", ibtnEdit.CommandArgument), 800, 640, true);
            ShowModalDialog2(lbtnPromotionName, "MarketAnalysis_ViewPromotion", string.Format(_url1, "VIEW", ibtnEdit.CommandArgument), 800, 640, true);
           
        }
    }

    /// <summary>
    /// 排序处理事件
    /// </summary>
    protected void gvPromotionList_Sorting(object sender, GridViewSortEventArgs e)
    {
        //标题排序设置为粗体效果
        foreach (DataControlField col in gvPromotionList.Columns)
        {
            // The old sort column's header is un-bolded before the new one is bolded, so only the
            // current sort column appears bold.
            if (col.SortExpression == this.SortExpression)
            {
                col.HeaderStyle.Font.Bold = false;
            }
            if (col.SortExpression == e.SortExpression)
            {
                col.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column flips the direction: "ASC" becomes "DESC", and "DESC" or an
        // unset direction becomes "ASC" or "DESC" as written. A new column always starts at "ASC".
        if (this.SortExpression == e.SortExpression)
        {
            this.SortDirection = this.SortDirection == "DESC" ? "ASC" : "DESC";
        }
        else
        {
            this.SortExpression = e.SortExpression;
            this.SortDirection = "ASC";
        }
        if (!this.ValidateIsSearch())
        {
            BindSearchControl();
        }
        BindgvPromotionList(1);
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// Header indexes 2 to 5 follow the column order in the markup, so reordering those columns
    /// means changing these indexes too.
    /// </summary>
    private void InitMulti()
    {
        gvPromotionList.Columns[2].HeaderText = base.GetMutillanguage("MarketAnalysis_PromotionName");//推广名称
        gvPromotionList.Columns[3].HeaderText = base.GetMutillanguage("MarketAnalysis_PromotionStatus");//推广状态
        gvPromotionList.Columns[4].HeaderText = base.GetMutillanguage("MarketAnalysis_StartDate");//开始日期
        gvPromotionList.Columns[5].HeaderText = base.GetMutillanguage("MarketAnalysis_EndDate");//截止日期
        
    }

    private void BindgvPromotionList(int pageIndex)
    {
        // When the promotion setting returns 1, AutoEnd runs before each query, so the list
        // reflects any statuses it changes.
        int autoSet = new PromotionSetBL().GetPromotionSet();
        if (autoSet == 1)
        {
            promotionBL.AutoEnd();
        }

        int recordCount = 0;

        //取得用户设置的查询条件
        UserQuery uq = new UserQuery();

        //从自定义条件或页面控件中取查询条件
        if (Session["ListResult"] != null)
        { 
            // Conditions saved in the session take priority over those currently in the generated
            // advanced-search control.
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;  // 高级查询条件
        }

        // GetCondition fills uq by reference. BuildWhere later reads its UQ_WhereString.
        promotionBL.GetCondition(ref uq, ModuleID);

        // With no sort set, both parts are "", so Order is a single space. With a sort it reads
        // like "PRO_PROM_NM ASC".
        string Order = string.Format("{0} {1}", SortExpression, SortDirection);

        DataTable dt = new DataTable();
        bool isHaveSearch = false;
        if ((uq.ListUserQueryDetail != null) && (uq.ListUserQueryDetail.Count > 0))
        {
            isHaveSearch = true;
        }
        else
        {
            //如果查询结果为0,请查询框也清空
            GeneralSearchControl1.Controls.Clear();
        }

        string where = BuildWhere(uq);
        // Without fromFg or conditions, the empty table is bound and recordCount stays 0. If the
        // length check fails, the method returns before binding, so the grid and pager keep their
        // previous contents.
        if (fromFg || isHaveSearch)
        {
            if (!this.ConditionLengthIsValid(where))
                return;

            dt = promotionBL.Search(pageIndex, where, Order, ref recordCount);
        }

        this.gvPromotionList.DataSource = dt;
        this.gvPromotionList.DataBind();

        // Both delete buttons follow whether the grid has any enabled chkSelect checkbox.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvPromotionList, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;


        #region 进行分页控制

        aspNetPagerPromotion.CurrentPageIndex = pageIndex;   //绑定当前页码
        aspNetPagerPromotion.PageSize = DefaultPageSize; //GridView每页显示行数
        aspNetPagerPromotion.RecordCount = recordCount;
        aspNetPagerPromotion.CustomInfoText = String.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), aspNetPagerPromotion.RecordCount, aspNetPagerPromotion.PageCount);

        #endregion
    }

    /// <summary>
    /// 动态组装SQL条件
    /// </summary>
    private string BuildWhere(UserQuery uq)
    {
        // Once built, the WHERE text is cached in ViewState, so paging and sorting reuse the same
        // conditions until btnSearch_Click removes the cache. A fresh build starts with "Where 1 =
        // 1" and adds either the reminder filter or UQ_WhereString directly after it, with no
        // separator.
        StringBuilder strTmp = new StringBuilder();
        if (ViewState["strWhere"] != null)
        {
            strTmp.Append(ViewState["strWhere"]);
        }
        else
        {
            strTmp.Append(" Where 1 = 1 ");

            // The reminder filter applies only on first load with "rmdType". It keeps promotions
            // that have cross-sell prompts with AXS_ST_FLG 0 for customers where GetCustEmpRel
            // returns 1 for the user. It also sets fromFg so the query runs without other
            // conditions.
            if (Request.QueryString["rmdType"] != null && !IsPostBack)
            {
                string empNo = base.UserInfo.EMP_EMP_NO == null ? null : base.UserInfo.EMP_EMP_NO.Replace("'", "''");
                strTmp.Append(" AND PRO_PROM_ID IN ( select AXS_PM_PROM_ID from CUST_XSELL_PROMPT XS where dbo.GetCustEmpRel(XS.AXS_C_CUST_KEY,N'" + empNo + "') =1 and XS.AXS_ST_FLG=0 )  ");
                fromFg = true;
            }
            else
            {
                if ((uq != null) && (!string.IsNullOrEmpty(uq.UQ_WhereString)))
                {
                    strTmp.Append(uq.UQ_WhereString);
                }
            }

            ViewState["strWhere"] = strTmp.ToString();
        }

        return strTmp.ToString();
    }

    //记录排序状态
    private string SortExpression
    {
        // An unset sort expression reads back as "", so ResetSort setting it to null also reads as
        // "".
        get
        {
            string sortExpression = ViewState["__SortExpression"] as string;
            if (sortExpression == null)
                sortExpression = "";
            return sortExpression;
        }
        set
        {
            ViewState["__SortExpression"] = value;
        }
    }
    private string SortDirection
    {
        get
        {
            string sortDriection = ViewState["__SortDirection"] as string;
            if (string.IsNullOrEmpty(sortDriection))
                sortDriection = "";
            return sortDriection;
        }
        set
        {
            ViewState["__SortDirection"] = value;
        }
    }
    /// <summary>
    /// The method un-bolds the header of the current sort column (only the first match) and then
    /// clears the sort expression and direction.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField col in gvPromotionList.Columns)
        {
            if (col.SortExpression == this.SortExpression)
            {
                col.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        SortExpression = null;
        SortDirection = null;
    }
    #endregion

    protected void lbtnPromotionName_Click(object sender, EventArgs e)
    {
        if (!this.ValidateIsSearch())
            { BindSearchControl(); }
        BindgvPromotionList(1);
    }

    /// <summary>
    /// hfIsSearch is a posted hidden field that btnSearch_Click sets to "1", so this stays true on
    /// later postbacks of the same page.
    /// </summary>
    private bool ValidateIsSearch()
    {
        if (this.hfIsSearch.Value == "1")
        {
            return true;  
        }
        else
        {
            return false;
        }
    }
}
