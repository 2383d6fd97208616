/*
 * Lists sales contracts in a paged, sortable grid, filtered by a saved custom search, a customer
 * key from the query string, or a payment-reminder query. Page_Load sets up buttons, rights and
 * search controls, then initGrid builds a WHERE fragment, caches it in ViewState["strWhere"] and
 * binds one page from ContractBL. Search, sort, paging, edit, new, link and delete handlers either
 * reuse that cached filter or clear it before calling initGrid again. The ViewState keys
 * UpdateAuth, DelAuth and ShowAll must be cached before rows bind, because
 * gvContractList_RowDataBound and conditionstr read them with no null check.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Lorrolio.CRMS.BLL.SalesBehavior;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using System.Web.Profile;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Common.Controls;

public partial class SalesBehavior_ContractList : PageBase
{
    #region Fields
    /// <summary>
    /// Module number used for the custom-search setup, the rights checks, the saved-query lookup
    /// and the hfModuleID hidden field.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.SALESBEHAVIOR_CONTRACT;
    #endregion

    #region Properties
    /// <summary>
    /// True once the grid was loaded through the rmdType reminder query; initGrid then queries even
    /// with no search details. It is false while unset and is cleared by btnSearch_Click when no
    /// saved search is selected.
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

    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the table generated from the selected
        // saved query exists before the event handlers read GeneralSearchControl1.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            this.hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // With a saved search preselected, any ListResult left in Session is dropped, so
                // initGrid falls back to GeneralSearchControl1.ListResult.
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            AuthorizationReview(ConstantEnum.UserControl.SALESBEHAVIOR_CONTRACT);

            // The bottom and top New buttons both open the contract form in new mode in a 770 by
            // 770 modal dialog.
            PageBase.ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=new&&key=", 770, 770, true);
            PageBase.ShowModalDialog2(btnNewUp, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=new&&key=", 770, 770, true);

            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_CONTRACT, ConstantEnum.Operate.ADD);
            // The delete buttons ask for client-side confirmation on gvContractList; when the
            // script returns false the postback is cancelled.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvContractList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvContractList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_CONTRACT, ConstantEnum.Operate.DELETE);
            // The top buttons only mirror the rights already worked out for the bottom ones.
            btnNewUp.Visible = btnNew.Visible;
            btnDeleteUp.Visible = btnDelete.Visible;
            InitLanguage();
            // A customer key in the query string limits the list to that customer. ShowAll and
            // both rights are cached, so initGrid does not recompute them while ShowAll stays set.
            if (Request.QueryString.Count > 0)
            {
                hfLoad.Value = "1";
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"];
                    // Single quotes are doubled so the key stays inside the N'...' literal, e.g.
                    // O'Neil becomes O''Neil.
                    string qryFilter = string.Format(" AND SC_CUST_KEY = N'{0}' ", custkey.Replace("'", "''"));
                    ViewState["qryFilter"] = qryFilter;
                    // Caching ShowAll here makes initGrid skip its own rights lookup, so all three
                    // keys are set together.
                    ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSTOMERRESOURCE_CUSTOMERINFO, ConstantEnum.Operate.SHOW) ? "1" : "0";
                    ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_CONTRACT, ConstantEnum.Operate.UPDATE) ? "1" : "0";
                    ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_CONTRACT, ConstantEnum.Operate.DELETE) ? "1" : "0";
                }
            }
            // Set on every first load, so the own-records clause in conditionstr, which needs
            // hfLoad "0", is not added on this bind.
            hfLoad.Value = "1";
            initGrid(1);
        }

        // Attached on every request, postbacks included, so the events raised by this postback
        // find their handler.
        this.btnAdvancedSearch.Click += new System.EventHandler(btnAdvancedSearch_Click);
        this.drpAllSearch.SelectedIndexChanged += new System.EventHandler(this.drpAllSearch_SelectedIndexChanged);

        // The advanced search button shows only when the product version includes custom search.
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CUSTOMSEARCH);
    }
    #endregion

    #region 查询条件
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // The dropdown is rebound first so a newly saved search is among the items before the
        // earlier selection is restored.
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            // If the saved value is no longer listed, FindByValue gives null, IndexOf gives -1 and
            // the selection is cleared.
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }

        BindSearchControl();
        // Because the sender is btnAdvancedSearch, btnSearch_Click keeps the Session ListResult
        // instead of removing it.
        btnSearch_Click(sender, e); //新收藏必须移动到此处

        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            // With no saved search selected, the generated search fields are removed so none from
            // an earlier query remain.
            this.GeneralSearchControl1.Controls.Clear();
        }
    }

    /// <summary>
    /// 将自定义条件绑定到查询下拉列表中
    /// </summary>
    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }

    private void BindSearchControl()
    {
        int queryKey = Lorrolio.CRMS.Common.Method.FixToInt(drpAllSearch.SelectedValue);
        // A key of 0 means no saved search, and the generated control is left as it is.
        if (queryKey.Equals(0))
            return;
        UserQuery uq = new UserQueryBL().GetUserQuery(queryKey, ModuleID, false);
        if (uq != null)
        {
            // The query is stamped with the current employee number before the search table is
            // generated from it.
            uq.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(uq);
        }
    }
    #endregion

    #region 绑定数据表格
    /// <summary>
    /// Binds page Index (the first page is 1) with the cached or newly built filter and sort, then
    /// sets up the pager and the delete buttons.
    /// </summary>
    private void initGrid(int Index)
    {
        // Audit results are written into the contracts before every bind, so the status values and
        // the edit and delete rules below see them.
        UpdateContractStatus();

        int recordsCount = 0;
        int userQueryKey = Lorrolio.CRMS.Common.Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery queryModel = new UserQuery();
        // Details held in Session win over the generated control's current results.
        if (Session["ListResult"] != null)
        {
            queryModel.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>; ;
        }
        else
        {
            queryModel.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }
        ContractBL BLL = new ContractBL();
        // GetCondition receives the detail list and module before conditionstr reads
        // queryModel.UQ_WhereString.
        BLL.GetCondition(queryModel, ModuleID);
        ContractBL bll = new ContractBL();
        DataTable dt = new DataTable();

        // Only the pager uses the page size; GetList is given the page index alone.
        int pageSize = DefaultPageSize;
        string strWhere = "";
        string sortStr = "";

        // Rights are looked up only when ShowAll is missing: on a first load without custkey, or
        // after btnSearch_Click removed the keys.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_CONTRACT, ConstantEnum.Operate.UPDATE) ? "1" : "0";
            ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_CONTRACT, ConstantEnum.Operate.DELETE) ? "1" : "0";
            ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSTOMERRESOURCE_CUSTOMERINFO, ConstantEnum.Operate.SHOW) ? "1" : "0";
        }

        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }
        // Paging and sorting reuse the cached filter; only btnSearch_Click removes it, which
        // forces a rebuild.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            // On the first request with rmdType, shows successful contracts of the current
            // employee that have an unended payment due on or before today plus SR_BEF_DAY; with
            // SR_BEF_DAY 3, payments due up to three days from today match.
            if (Request.QueryString["rmdType"] != null && !IsPostBack)
            {
                strWhere = " " + " and SC_NO in(select SCP_SC_NO from SALES_CONT_PAY pay where exists(select 1 from SETREMID where SR_ID=6 and " +
                " SR_FG=1 and pay.SCP_PAY_DT<= dateadd(day,SETREMID.SR_BEF_DAY,'" + Method.FixToDateTime(System.DateTime.Now).ToShortDateString() + "') )  and isnull(SCP_END_FG,0)!=1)  and SC_STATUS=" + ((int)ContractStatus.SUCCEED).ToString() + "" + " and d.SRF_EMP_NO =N'" + UserInfo.EMP_EMP_NO + "' ";
                // Reminder mode lets the grid query even though no search details exist.
                fromFg = true;
            }
            else
            {
                strWhere = conditionstr(queryModel); //非收藏方式
            }
            ViewState["strWhere"] = strWhere;
        }

        // Without search details and outside reminder mode, no query runs and an empty table binds
        // with a record count of 0.
        bool isDataTableExists = false;
        if (queryModel.ListUserQueryDetail != null && queryModel.ListUserQueryDetail.Count > 0)
        {
            isDataTableExists = true;
        }
        else
        {
            this.GeneralSearchControl1.Controls.Clear();
        }

        if (fromFg || isDataTableExists)
        {
            // When the condition is too long, the method returns before binding, so the grid and
            // pager keep their previous content.
            if (!ConditionLengthIsValid(strWhere))
                return;
            // recordsCount is filled by reference with the total matching rows, which the pager
            // needs.
            dt = bll.GetList(Index, strWhere, sortStr, ref recordsCount, UserInfo.EMP_EMP_NO);
        }

        // Only the CDE_CODE_DESCR column is translated into the user's language.
        GetMutillanguageDataTable(dt, new string[] { "CDE_CODE_DESCR" });
        this.gvContractList.DataSource = dt;
        this.gvContractList.DataBind();
        this.pageItem.CurrentPageIndex = Index;
        this.pageItem.PageSize = pageSize;
        this.pageItem.RecordCount = recordsCount;
        this.pageItem.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageItem.RecordCount, pageItem.PageCount);

        // UIHelper decides from the rows' chkSelect boxes, which RowDataBound has already enabled
        // or disabled.
        this.btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvContractList, "chkSelect");
        this.btnDeleteUp.Enabled = btnDelete.Enabled;
    }

    private void InitLanguage()
    {
        // Header texts are set by fixed column index; columns 0 and 1 are not touched, and moving
        // a column in the markup means changing these indexes and the currency formatting below.
        this.gvContractList.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_ContractNo");
        this.gvContractList.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_ContractSubject");
        this.gvContractList.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_ContractCustName");
        this.gvContractList.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_ContractSignDT");
        this.gvContractList.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_signor");
        this.gvContractList.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_Opportunity_Subject");
        this.gvContractList.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_ContractStatus");
        this.gvContractList.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_Amount");
        this.gvContractList.Columns[10].HeaderText = GetMutillanguage("SalesBehavior_Paid");
        this.gvContractList.Columns[11].HeaderText = GetMutillanguage("SalesBehavior_UnPaid");
        // Amount, paid and unpaid columns get the configured currency format.
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Currency(gvContractList.Columns[9], gvContractList.Columns[10],gvContractList.Columns[11]);
    }
    #endregion
    #region 更新合同状态
    /// <summary>
    /// For each row from GetContracts whose SC_AUDIT_STATUS is APPROVED and whose AU_STAT_CD is not
    /// empty, passes that code to SetContractAuditStatus; rows with either value empty are skipped,
    /// and a non-numeric audit status makes Convert.ToInt32 throw.
    /// </summary>
    private void UpdateContractStatus()
    {
        ContractBL contractBll = new ContractBL();
        DataTable dt = contractBll.GetContracts();

        if (dt != null && dt.Rows.Count > 0)
        {
            AuditBLL bll = new AuditBLL();
            string sc_no, isApprove, statCode;
            foreach (DataRow dr in dt.Rows)
            {
                sc_no = dr["SC_NO"].ToString();
                isApprove = dr["SC_AUDIT_STATUS"].ToString();
                statCode = dr["AU_STAT_CD"].ToString();

                if (!string.IsNullOrEmpty(isApprove) && !string.IsNullOrEmpty(statCode))
                {
                    int _isApprove = Convert.ToInt32(isApprove);
                    if (_isApprove == (int)AuditStatusEnum.APPROVED)
                    {
                        bll.SetContractAuditStatus(sc_no, Lorrolio.CRMS.Common.Method.FixToInt(statCode));
                    }
                }
            }
        }
    }
    #endregion

    #region 查询按钮
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Any value other than "0" becomes "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }

        // The Session ListResult is kept only when the sender is the advanced search button; a
        // click on the search button or a dropdown change clears it.
        bool removeListResult = true;
        if (sender is Button)
        {
            KYButton button = sender as KYButton;
            if (button != null && button.ID == "btnAdvancedSearch")
            {
                removeListResult = false;
            }
        }
        if (removeListResult)
        {
            this.Session.Remove("ListResult");
        }

        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            // With no saved search selected, reminder mode ends.
            fromFg = false;
        }

        hfLoad.Value = "1";
        // Removing the cached filter and rights makes initGrid rebuild both, including those
        // cached for a custkey load.
        ViewState.Remove("strWhere");
        ResetSort();
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        // From now on the other handlers skip BindSearchControl, since ValidateIsSearch returns
        // true.
        hfIsSearch.Value = "1";
        initGrid(1);
        // When exactly one contract matches, its view dialog is attached to that row's contract
        // link.
        if (gvContractList.Rows.Count == 1)
        {
            LinkButton lb = (LinkButton)gvContractList.Rows[0].FindControl("Contract_KEYLink");
            ShowModalDialog(lb, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=view&&key=" + lb.Text.Trim(), 770, 770);
        }
    }
    #endregion

    #region 行数据点击事件
    protected void gvContractList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton Custinfo = (LinkButton)e.Row.FindControl("Custinfo");
            LinkButton Contract_KEYLink = (LinkButton)e.Row.FindControl("Contract_KEYLink");
            ImageButton ibtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            CheckBox chkSelect = (CheckBox)e.Row.FindControl("chkSelect");
            Label rel = e.Row.FindControl("lblRel") as Label;
            Label custkey = (Label)e.Row.FindControl("Custkey");
            Label ContactStatus = (Label)e.Row.FindControl("Contact_STATUS");
            Label chanceStatus = (Label)e.Row.FindControl("chanceStatus");
            Label auditStatus = (Label)e.Row.FindControl("Contract_AuditStatus");
            Label lblOrderNo = e.Row.FindControl("lblOrderNo") as Label;
            Image imgRmk = e.Row.FindControl("imgRmk") as Image;
            // ToString here needs UpdateAuth and DelAuth cached by initGrid before the grid binds.
            bool canUpdate = this.ViewState["UpdateAuth"].ToString() == "1";
            bool candelete = this.ViewState["DelAuth"].ToString() == "1";
            ContractBL reminder = new ContractBL();
            orderBL order = new orderBL();
            // The reminder icon is shown only when LessThanRemind is true and the row's order has
            // a product; otherwise its markup visibility stays.
            if (reminder.LessThanRemind() && order.HasProduct(lblOrderNo.Text))
            {
                imgRmk.Visible = true;
            }
            //已中止已结束的合同不能编辑和删除
            if (ContactStatus.Text.Trim() == ((int)ContractStatus.STOP).ToString() || ContactStatus.Text.Trim() == ((int)ContractStatus.END).ToString()
                || ContactStatus.Text.Trim() == ((int)ContractStatus.SUCCEED).ToString() || !canUpdate || chanceStatus.Text.Trim() == "2")
            {
                // Editing is disabled for stopped, ended or successful contracts, without the
                // update right, or when chanceStatus is "2".
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "../images/disedit.png";
            }
            else if (auditStatus.Text == ((int)AuditStatusEnum.APPROVED).ToString() || auditStatus.Text == ((int)AuditStatusEnum.UNCHECK).ToString())
            {
                // Contracts approved or still unchecked in audit cannot be edited either.
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "../images/disedit.png";
            }
            else
            {
                // Only the remaining rows get an edit dialog attached.
                ShowModalDialog2(ibtnEdit, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=edit&&key=" + Contract_KEYLink.Text.Trim(), 770, 770);
            }
            if (ContactStatus.Text.Trim() == ((int)ContractStatus.END).ToString() || ContactStatus.Text.Trim() == ((int)ContractStatus.SUCCEED).ToString() || !candelete)
            {
                // Ended or successful contracts, or users without the delete right, cannot select
                // the row; stopped contracts stay selectable.
                chkSelect.Enabled = false;
            }
            else if (auditStatus.Text == ((int)AuditStatusEnum.APPROVED).ToString())
            {
                // Approved contracts cannot be selected for deletion either.
                chkSelect.Enabled = false;
            }
            if ("1" != this.ViewState["ShowAll"].ToString() && rel.Text.Trim() == "0")
            {
                // Without ShowAll, a customer with lblRel "0" is shown as plain decoded text with
                // the link disabled.
                Custinfo.Enabled = false;
                Custinfo.Text = PageBase.HtmlEcodeToText(Custinfo.Text);
            }
            else
            {
                ShowModalDialog2(Custinfo, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + custkey.Text.Trim(), 928, 712);
            }
            // The contract number link always opens the view dialog.
            ShowModalDialog2(Contract_KEYLink, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=view&&key=" + Contract_KEYLink.Text.Trim(), 770, 770);
        }
    }
    #endregion

    #region 查询方法
    /// <summary>
    /// 查询方法
    /// </summary>
    /// <param name="uq">自定义查询条件</param>
    private string conditionstr(UserQuery uq)
    {
        //记录过滤
        StringBuilder where = new StringBuilder();
        where.Append(" and 1=1 ");

        //频幕参数传递
        if (ViewState["qryFilter"] != null)
        {
            where.Append(ViewState["qryFilter"].ToString());
        }

        #region 通用查询
        // The fragment begins with " and 1=1 " and the custkey filter, so each appended piece,
        // including this saved-search text, must itself begin with " and ".
        if (null != uq && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            where.Append(uq.UQ_WhereString);
        }
        #endregion

        // Applies only while hfLoad is "0"; Page_Load and btnSearch_Click set it to "1" before
        // binding.
        if (hfLoad.Value == "0")
        {
            where.Append(" and d.SRF_EMP_NO=N'" + UserInfo.EMP_EMP_NO + "'");
        }

        // ShowAll must be cached first; without it the rows are limited to those where
        // dbo.GetSRFEmpRel is above 0 for the current employee.
        bool canViewPeerReport = ViewState["ShowAll"].ToString() == "1";
        if (!canViewPeerReport)
        {
            where.AppendFormat(" and dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0  ", UserInfo.EMP_EMP_NO);
        }

        return where.ToString();
    }
    #endregion

    #region ibtnEdit_Click
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // The generated search control is rebuilt only when no search has run yet; then page 1
        // binds with the default sort.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }

        ResetSort();
        initGrid(1);
    }
    #endregion

    #region 分页
    protected void pageItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }

        // The pager index is updated first, then the requested page binds with the cached filter
        // and sort.
        pageItem.CurrentPageIndex = e.NewPageIndex;

        initGrid(e.NewPageIndex);
    }
    #endregion

    #region btnDelete_Click
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Each checked row is loaded and deleted in turn; deletions of earlier rows stay even if
        // the loop stops later.
        for (int i = 0; i < gvContractList.Rows.Count; i++)
        {

            GridViewRow gvr = gvContractList.Rows[i];

            LinkButton Contract_KEYLink = (LinkButton)gvr.FindControl("Contract_KEYLink");
            CheckBox chkSelect = (CheckBox)gvr.FindControl("chkSelect");

            ContractBL cbll = new ContractBL(); //合同BLL
            if (chkSelect != null && chkSelect.Checked)
            {
                Lorrolio.CRMS.Entities.SalesBehavior.Contract conInfoEntity = cbll.GetModel(Contract_KEYLink.Text.Trim());
                if (conInfoEntity != null)
                {
                    // A successful contract shows a warning and stops the loop, so checked rows
                    // after it are not processed.
                    if (conInfoEntity.SC_STATUS == (int)ContractStatus.SUCCEED)
                    {
                        this.DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                        break;
                    }

                    // The contract, its audit records and the log entry are removed only when its
                    // attachment files were deleted without an exception.
                    if (DeleteContractAttachmentFile(Contract_KEYLink.Text.Trim()))
                    {
                        cbll.Del(Contract_KEYLink.Text.Trim());
                        new AuditFlowBLL().DeleteAudit(Contract_KEYLink.Text.Trim(), (int)AuditRelateType.CONTRACT);
                        WriteBusinessLog(LogClass.CONTRACT_MANAGE, Contract_KEYLink.Text.Trim(), LogEditType.DELETE);
                    }
                }
            }
        }

        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        // After deleting, the list rebinds from page 1.
        initGrid(1);
    }
    #endregion

    #region 删除附件
    /// <summary>
    /// 删除合同附件
    /// </summary>
    /// <param name="ContractNo"></param>
    /// <returns>操作是否成功</returns>
    private bool DeleteContractAttachmentFile(string ContractNo)
    {


        // Deletes each file at UploadMapPath/AT_FILE_URL that exists and returns true, also for an
        // empty list; any exception returns false, and files deleted before it stay deleted.
        try
        {
            AttachmentBl attBl = new AttachmentBl();
            DataTable dt = attBl.GetItems(ContractNo, (int)Lorrolio.CRMS.Entities.DataControl.ItemType.SCAttachment);
            string path = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                path = UploadMapPath + '/' + dt.Rows[i]["AT_FILE_URL"].ToString();
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
    }
    #endregion

    #region btnNew_Click
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 with the default sort, rebuilding the search control only when no search
        // has run.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        initGrid(1);
    }
    #endregion

    #region Contract_KEYLink_Click
    protected void Contract_KEYLink_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 and, unlike the edit and new handlers, keeps the current sort.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        initGrid(1);
    }
    #endregion

    #region 绑定数据表格排序事件
    protected void gvContractList_Sorting(object sender, GridViewSortEventArgs e)
    {
        //sorting
        //只接受表格列中定义的排序字段
        bool isColumnSortExpression = gvContractList.Columns.Cast<DataControlField>()
            .Any(c => !string.IsNullOrEmpty(c.SortExpression) && c.SortExpression == e.SortExpression);
        // Only sort expressions defined on a grid column are accepted, because the value becomes
        // part of the sort text passed to GetList.
        if (!isColumnSortExpression)
        {
            return;
        }
        //判断是否是同一列
        foreach (DataControlField dataColumn in gvContractList.Columns)
        {
            // The header of the previously sorted column loses its bold, and the newly chosen one
            // gets it.
            if (dataColumn.SortExpression == hfSortField.Value)
            {
                dataColumn.HeaderStyle.Font.Bold = false;
            }
            if (dataColumn.SortExpression == e.SortExpression)
            {
                dataColumn.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column flips direction between "0" and "1"; a new column starts
        // ascending, e.g. a column sorted by X gives "X", then "X DESC ".
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string sortStr = "";
        if (hfSortDirection.Value == "1")
        {
            sortStr = " DESC ";
        }
        sortStr = hfSortField.Value + sortStr;
        ViewState["sortStr"] = sortStr;

        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        // Sorting returns to page 1 and keeps the cached filter.
        initGrid(1);
    }

    /// <summary>
    /// 重置排序规则
    /// </summary>
    private void ResetSort()
    {
        // Unbolds the sorted header, clears field and direction, and leaves an empty sort string
        // for GetList.
        foreach (DataControlField dataColumn in gvContractList.Columns)
        {
            if (dataColumn.SortExpression == hfSortField.Value)
            {
                dataColumn.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
    }
    #endregion

    protected void Custinfo_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 with the current sort, rebuilding the search control only when no search
        // has run.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        initGrid(1);

    }
    private bool ValidateIsSearch()
    {
        // True only after btnSearch_Click has set hfIsSearch to "1".
        if ("1" == hfIsSearch.Value)
        {
            return true;
        }
        return false;
    }
}
