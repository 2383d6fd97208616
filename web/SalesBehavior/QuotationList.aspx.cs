/*
 * Lists quotations in a paged, sortable grid with saved custom searches, permission checks per
 * row, and deletion. Each request regenerates the saved-query search fields. The first load then
 * reads permissions and any customer filter from the query string before binding page 1. BindGrid
 * is the shared path for every action: it refreshes audit statuses, builds the where clause,
 * queries only when search details exist, and sets up the pager. The flags UpdateAuth, DelAuth and
 * ShowAll live in ViewState as "1"/"0". BindGrid must set them before conditionstr and
 * gvQuotation_RowDataBound read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using ValraLix;
using System.Data;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;

using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;
public partial class SalesBehavior_QuotationList : PageBase
{   
    /// <summary>
    /// One business object per request; it serves status refresh, listing, row checks and deletion.
    /// </summary>
    QuotationBL quotBl = new QuotationBL();
    /// <summary>
    /// Module key used for saved-query lookup, the search dropdown and condition building, so every
    /// query is scoped to quotations.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.SalBehQuot;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the response expire at once, so the browser refetches the list rather than showing
        // a cached copy.
        Response.Expires = -1;
        
        #region 高级查询
        // Runs on postbacks too, so the generated search table is rebuilt before control events
        // fire.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        #endregion
        
        #region 页面第一次加载的事件

        if (!Page.IsPostBack)
        {
            hfLoad.Value = "1";
            hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // A preselected saved query drops any search details kept from an earlier visit,
                // so BindGrid reads the fresh control values.
                Session["ListResult"] = null;
            }
            // Cleared so the advanced search handler clears the dropdown rather than restoring an
            // older choice.
            SearchSelectedValue = null;
            AuthorizationReview(ConstantEnum.UserControl.SalBehQuot);
            
            //删除临时生成的附件
           
            quotBl.DelTempFile();
            InitMutilLanguage();
            if (Request.QueryString.Count > 0)
            {
                hfLoad.Value = "1";
                //从客户列表页跳转过来
                if (Request.QueryString["custkey"] != null)
                {
                    string custKey = Request.QueryString["custkey"];
                    // Single quotes are doubled so the key fits the N'...' literal; a key A'B
                    // gives " AND QUOT_CUST_KEY = N'A''B' ".
                    string qryFilter = string.Format(" AND QUOT_CUST_KEY = N'{0}' ", custKey.Replace("'", "''"));
                    // Kept in ViewState so conditionstr appends this customer filter on every
                    // later postback.
                    ViewState["qryFilter"] = qryFilter;
                    //第一次按查看权限显示报价单
                    ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CusResCustInfo, ConstantEnum.Operate.View) ? "1" : "0";
                    // Setting all three flags here means BindGrid finds ShowAll present and skips
                    // its own permission lookup.
                    ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalBehQuot, ConstantEnum.Operate.Update) ? "1" : "0";
                    ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalBehQuot, ConstantEnum.Operate.Delete) ? "1" : "0";
                }
            }
            // Also fills the ViewState permission flags when no customer key was given, because
            // ShowAll is still null.
            BindGrid(1);

            //新建操作权限判断
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalBehQuot, ConstantEnum.Operate.Create);
            // The top and bottom New buttons share one visibility.
            btnNewUp.Visible = btnNew.Visible;

            //删除操作权限判断
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalBehQuot, ConstantEnum.Operate.Delete);
            // BindGrid already set both Enabled values from the grid's checkboxes; this copies
            // btnDelete's value again.
            btnDeleteUp.Enabled = btnDelete.Enabled;

            // Both New buttons open the quotation form with op=1; edit rows use op=2 and view
            // links op=0.
            ShowModalDialog2(btnNew, "SalesBehavior_Quotation", "SalesBehavior/QuotationInfo.aspx?op=1", 875, 620, true);
            ShowModalDialog2(btnNewUp, "SalesBehavior_Quotation", "SalesBehavior/QuotationInfo.aspx?op=1", 875, 620, true);
            // The client confirm receives the grid id and two localized messages; a false return
            // cancels the postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvQuotation','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") +
                "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvQuotation','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") +
                "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
        #endregion
        #region 页面加载完成后

        //全部查询
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        // Handlers are attached in code on every request, since an event is raised only if its
        // handler is attached before event handling.
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        //自定义查询功能是否可见
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.AdvancedSearch);
        #endregion
    }

    #region 多语言显示
    private void InitMutilLanguage()
    {
        // Column indexes are fixed, so reordering grid columns means updating these five lines.
        gvQuotation.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_QuotationNo");
        gvQuotation.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_QuotationDate");
        gvQuotation.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_lblCustName");
        gvQuotation.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_lblSalesman");
        gvQuotation.Columns[6].HeaderText = GetMutillanguage("FlowAudit_AuditCurrentStatus");  //状态
        
    }
    #endregion
    #region 方法-全部查询
    /// <summary>
    /// 全部查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Refills the saved-query list, then restores the earlier choice; FindByValue returning
        // null gives index -1, which clears the selection.
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();
        // Passing this sender lets btSearch_Click recognize the button id and keep Session
        // "ListResult".
        btSearch_Click(sender, e);
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            // With no saved query chosen, the generated search fields are removed after the
            // search.
            GeneralSearchControl1.Controls.Clear();
        }
    }
    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The fields are regenerated for the new query before searching; the sender here is the
        // dropdown, so the stored session details are discarded.
        BindSearchControl();
        btSearch_Click(sender, e);
    }
    /// <summary>
    /// 绑定自定义查询的值
    /// </summary>
    private void BindSearchControl()
    {
        int queryId = Method.FixToInt(drpAllSearch.SelectedValue);
        // A value of 0 means no saved query is chosen, and the current search table is left
        // unchanged.
        if (queryId.Equals(0))
        {
            return;
        }
        UserQueryBL uqb = new UserQueryBL();
        UserQuery uq = uqb.GetUserQuery(queryId, ModuleID, false);
        if (uq != null)
        {
            // The query is stamped with the current user's employee number before its fields are
            // generated.
            uq.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(uq);
        }
    }
    #endregion

    #region 报价单状态跟进
    private void UpdateQuotationStatus()
    {
        // Runs over every quotation returned, not just the visible page, on each grid bind.
        DataTable dt_quot = quotBl.GetQuotations();
        if (dt_quot != null && dt_quot.Rows.Count > 0)
        {
            AuditBLL auditBll = new AuditBLL();
            string quotNo, audStatus;
            int stat_cd;
            foreach (DataRow row in dt_quot.Rows)
            {
                quotNo = row["QUOT_NO"].ToString();
                audStatus = row["QUOT_AUDIT_STATUS"].ToString();
                stat_cd = Lorrolio.CRMS.Common.Method.FixToInt(row["AU_STAT_CD"].ToString());
                // Rows with an empty audit status or a zero flow status are skipped.
                if (!string.IsNullOrEmpty(audStatus) && !stat_cd.Equals(0))
                {
                    // Convert.ToInt32 throws if the stored status text is not numeric.
                    int quotAuditStatus = Convert.ToInt32(audStatus);
                    //如果报价单为审核通过的状态，需要判断流程审批表中该报价单对应的验收申请审核流程记录的最近的审批步骤的结果
                    if (quotAuditStatus == 2) //下推之后和暂存之后都为审核中的状态
                    {
                        // Only quotations with audit status 2 are handed to the audit logic,
                        // together with their flow status code.
                        auditBll.SetQuotationAuditStatus(quotNo, stat_cd);
                    }
                }
            }
        }
    }
    #endregion
    
    /// <summary>
    /// 绑定grid
    /// </summary>
    protected void gvQuotation_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            CheckBox ckbSelect = e.Row.FindControl("ckbSelect") as CheckBox;
            LinkButton lkCust = (e.Row.FindControl("lkCust") as LinkButton);
            HiddenField hfCustKey = (e.Row.FindControl("hfCustKey") as HiddenField);

            Label lblRel = e.Row.FindControl("lblRel") as Label;   //标记客户是否已经被编辑

            //已下推的报价单不能编辑
            HiddenField hfRefStatus = (e.Row.FindControl("hfRefStatus") as HiddenField);

            HiddenField hfAudStatus = e.Row.FindControl("hfAudStatus") as HiddenField; //审核状态
            HiddenField hfStatus = e.Row.FindControl("hfStatus") as HiddenField; //保存状态
            LinkButton link = e.Row.FindControl("lkQuotNo") as LinkButton;
            Image img = e.Row.FindControl("imgRmk") as Image;

            // These ViewState reads need BindGrid to have stored all three flags before DataBind
            // raises this event.
            bool canUpdate = ViewState["UpdateAuth"].ToString() == "1"; //是否拥有编辑权限
            bool canDel = ViewState["DelAuth"].ToString() == "1";  //是否拥有删除权限
            bool showAll = ViewState["ShowAll"].ToString() == "1"; //是否查看全部

            // Both checks run once per row; the marker image appears only when reminders apply and
            // this quotation number has products.
            if (quotBl.LessThanRemind() && quotBl.HasProduct(link.Text)) //设置了报价单余额提醒
            {
                img.Visible = true;
            }
            //权限编辑设置
            if (!canUpdate || hfRefStatus.Value != "0") //如果没有编辑权限则禁用
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            else
            {
                // Audit status "1" or "2", or save status "1", also locks editing even with
                // rights.
                if (hfAudStatus.Value == "2" || hfAudStatus.Value == "1" || hfStatus.Value == "1") //如果报价单的状态是审核通过，则不允许编辑
                {
                    ibtnEdit.Enabled = false;
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                }
                else
                {
                    // For quotation Q001 this opens
                    // "SalesBehavior/QuotationInfo.aspx?op=2&quotNo=Q001".
                    string url = "SalesBehavior/QuotationInfo.aspx?op=2&quotNo=" + link.Text;
                    ShowModalDialog2(ibtnEdit, "SalesBehavior_Quotation", url, 875, 620, true);
                }
            }

            //权限删除设置
            if (!canDel)  //如果没有删除权限则禁用
            {
                // A disabled checkbox is not posted back as checked, so btnDelete_Click never
                // deletes that row.
                ckbSelect.Enabled = false;
            }
            else
            {
                // The same status rule as editing stops selection for deletion.
                if (hfAudStatus.Value == "2" || hfAudStatus.Value == "1" || hfStatus.Value == "1") //如果报价单的状态是审核通过，则不允许删除
                {
                    ckbSelect.Enabled = false;
                }
            }
            //权限显示设置
            if (!showAll && (lblRel.Text.Trim() == "0"))  //如果查看权限是本人，那么客户必须是自己相关客户才可以编者链接
            {
                lkCust.Enabled = false; 
                lkCust.Text = HtmlEcodeToText(lkCust.Text);
            }
            else
            {
                ShowModalDialog2(lkCust, "CustomerResource_CustomerInfo",
                    "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + hfCustKey.Value, 928, 712, true);
            }
            
            // The quotation number always opens in read-only mode, op=0.
            string viewUrl = "SalesBehavior/QuotationInfo.aspx?op=0&quotNo=" + link.Text;
            ShowModalDialog2(link, "SalesBehavior_Quotation", viewUrl, 875, 620, true);
        }
    }
    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // Any value other than "0" is normalized to "1", so the panel state posts back as one of
        // two values.
        if (hiddisplay.Value == "0")  //判断查询是否最小化
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }

        //点击查询按钮
        bool isremove = true;
        // Only a KYButton whose id is btnAdvancedSearch keeps the stored session details; every
        // other caller discards them.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                isremove = false;
            }
        }
        if (isremove)
        {
            // With the session entry gone, BindGrid takes search details from the generated search
            // control.
            Session.Remove("ListResult");
        }

        hfLoad.Value = "1";
        //重置排序
        ResetSort();
        // Removing the flags and the cached where clause makes BindGrid reread permissions and
        // rebuild the condition from current input.
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        ViewState.Remove("strWhere");
        // Marks that a search has run, so later paging, sorting and refresh handlers skip
        // regenerating the search fields.
        hfIsSearch.Value = "1";
        BindGrid(1);

        //如果只有一条记录则直接打开该条记录
        if (this.gvQuotation.Rows.Count == 1)
        {
            // With exactly one result, that quotation's view dialog is attached to its link using
            // the non-"2" dialog helper.
            LinkButton link = this.gvQuotation.Rows[0].FindControl("lkQuotNo") as LinkButton;
            string url = "SalesBehavior/QuotationInfo.aspx?op=0&quotNo=" + link.Text;
            ShowModalDialog(link, "SalesBehavior_Quotation", url, 875, 620, false);
        }
    }
    /// <summary>
    /// 加载主列表的具体实现
    /// </summary>
    /// <param name="pageIndex"></param>
    private void BindGrid(int pageIndex)
    {
        // Runs before the query so the listed audit statuses are current.
        UpdateQuotationStatus();//报价单状态跟进

        int count = 0;
        int uqKey = Method.FixToInt(drpAllSearch.SelectedValue);


        UserQuery uq = new UserQuery();
        // Details stored in Session take precedence over the values in the search control.
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = (Session["ListResult"] as List<UserQueryDetail>);
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        // conditionstr later reads uq.UQ_WhereString from this same object.
        quotBl.GetCondition(uq, ModuleID);

        #region  获取quotationlist 查询条件 filter
                
        //获取是否可以编辑和删除，是否查看全部的权限
        string strWhere = "";
        // The flags are set together, so a missing ShowAll means all three must be fetched.
        if (ViewState["ShowAll"] == null)  //如果是第一次加载则查询相关权限
        {
            ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalBehQuot, ConstantEnum.Operate.Update) ? "1" : "0";
            ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalBehQuot, ConstantEnum.Operate.Delete) ? "1" : "0";
            ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CusResCustInfo, ConstantEnum.Operate.View) ? "1" : "0";
        }

        string sortStr = "";
        if (ViewState["sortStr"] != null)
        { 
            sortStr = ViewState["sortStr"].ToString();
        }
               
        // Paging and sorting reuse the cached clause; edited search inputs apply only after
        // btSearch_Click clears it.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            strWhere = conditionstr(uq);
            ViewState["strWhere"] = strWhere;
        }
        #endregion

        DataTable dt = new DataTable();
        // With no search details no query runs: dt stays an empty table, count stays 0 and the
        // generated fields are cleared.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            // An over-long condition returns early, leaving the grid and pager as they were.
            if (!ConditionLengthIsValid(strWhere))
            {
                return;
            }
            // count comes back by reference as the total matching records, which feeds the pager.
            dt = quotBl.GetList(pageIndex, strWhere.ToString(), sortStr, ref count, UserInfo.EMP_EMP_NO);
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }

        #region 绑定gvQuotation，计算页码

        this.gvQuotation.DataSource = dt;
        gvQuotation.DataBind();
        //控制删除按钮
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvQuotation, "ckbSelect");
        // The top Delete button mirrors the enablement computed for the bottom one.
        btnDeleteUp.Enabled = btnDelete.Enabled;
        //计算页码
        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = count;
        // The localized paging text receives the record count as {0} and the page count as {1}.
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
        #endregion
    }

    /// <summary>
    /// 构造查询条件的方法
    /// </summary>
    /// <param name="uq"></param>
    /// <returns></returns>
    private string conditionstr(UserQuery uq)
    {
        StringBuilder strWhere = new StringBuilder();
        // The clause is built in order: saved query, optional customer filter, then the
        // per-employee restriction.
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            strWhere.Append(uq.UQ_WhereString);
        }

        if (ViewState["qryFilter"] != null)
        {
            strWhere.Append(ViewState["qryFilter"]);
        }
        
        // Needs ShowAll already in ViewState, which BindGrid ensures before calling here.
        bool showAll = ViewState["ShowAll"].ToString() == "1"; //是否查看全部
        if (!showAll)   //如果查看权限不是全部，则按权限限制
        {
            // For employee E01 this appends " and (dbo.GetSRFEmpRel(SR.SRF_KEY,N'E01')>0 ) "; a
            // null number becomes an empty literal.
            strWhere.AppendFormat(" and (dbo.GetSRFEmpRel(SR.SRF_KEY,N'{0}')>0 ) ", (UserInfo.EMP_EMP_NO ?? "").Replace("'", "''"));
        }
        
        return strWhere.ToString();
    }
    #region 分页
    protected void pager_PageChanged(Object src, PageChangedEventArgs e)
    {
        // Before any search has run, the saved query's fields are regenerated before changing
        // page.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        // The new index is set on the pager and then passed to BindGrid, which sets it again.
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pager.CurrentPageIndex);
    }
    #endregion
    /// <summary>
    /// 查询客户
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearchCust_Click(object sender, EventArgs e)
    {
        // Only drops the stored customer search result; the grid is not rebound.
        if (Session["SearchCust"] != null)
        {
            Session.Remove("SearchCust");
        }

    }

    /// <summary>
    /// 新建
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Refreshes from page 1 with default sort, keeping the cached condition and permissions.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        BindGrid(1);
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvrow in gvQuotation.Rows)
        {
           
                CheckBox ckbSelect = (CheckBox)gvrow.FindControl("ckbSelect");
                // A row without a checkbox ends the whole handler, with no rebind.
                if (ckbSelect == null)
                {
                    return;
                }
                else if (ckbSelect.Checked)
                {
                    LinkButton lkb = (LinkButton)gvrow.FindControl("lkQuotNo");
                    // Only quotations still found are deleted; their audit records and a log entry
                    // follow each deletion.
                    if (quotBl.GetModel(lkb.Text.Trim()) != null)
                    {
                        quotBl.Delete(lkb.Text);
                        AuditFlowBLL flowbll = new AuditFlowBLL();
                        flowbll.DeleteAudit(lkb.Text, (int)ConstantEnum.AuditRelateType.QUOTATION);
                        //写日志
                        WriteBusinessLog(ConstantEnum.LogClass.QUOTATION, lkb.Text, ConstantEnum.LogEditType.Delete);
                    }
                }
           
        }
        // After deleting, the list is rebound at page 1 with the current sort kept.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        BindGrid(1);
    }

    /// <summary>
    /// 编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Same refresh as New: default sort, page 1.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        BindGrid(1);
    }
    protected void lkQuotNo_Click(object sender, EventArgs e)
    {
        // Refreshes page 1 but keeps the current sort order.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        BindGrid(1);
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvQuotation_Sorting(object sender, GridViewSortEventArgs e)
    {
        bool isColumnSort = false;
        foreach (DataControlField dcf in gvQuotation.Columns)
        {
            // A sort expression that matches no grid column is ignored, so only column expressions
            // reach ViewState.
            if (!string.IsNullOrEmpty(dcf.SortExpression) && dcf.SortExpression == e.SortExpression)
            {
                isColumnSort = true;
                break;
            }
        }
        if (!isColumnSort)
        {
            return;
        }
        foreach (DataControlField dcf in gvQuotation.Columns)
        {
            // The header bolding moves from the previous sort column to the new one.
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
            }
            if (dcf.SortExpression == e.SortExpression)
            {
                dcf.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column flips the direction; a new column starts ascending ("0").
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string direction = "";
        if (hfSortDirection.Value == "1")
        {
            direction = " DESC ";
        }
        // Column X sorted descending gives "X DESC "; ascending gives just "X".
        string sort = e.SortExpression + direction;
        ViewState["sortStr"] = sort;
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        // Any sort change restarts at page 1.
        BindGrid(1);
    }
    /// <summary>
    /// 重置排序
    /// </summary>
    private void ResetSort()
    {
        // Only the header of the previously sorted column needs unbolding, so the loop stops at
        // the first match.
        foreach (DataControlField dcf in gvQuotation.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        // An empty sort string makes BindGrid pass no explicit order.
        ViewState["sortStr"] = "";
    }
    /// <summary>
    /// 判断回发值是否执行过查询
    /// </summary>
    private bool ValidateIsSearch()
    {
        // True only after btSearch_Click has set the hidden field during this page's postbacks.
        if (hfIsSearch.Value == "1")
        {
            return true;
        }
        return false;
    }
}
