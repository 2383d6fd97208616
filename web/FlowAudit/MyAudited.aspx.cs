/*
 * Lists the audits that the signed-in employee has taken part in, with filters, sorting and
 * paging, and adds per-row dialog links to the audited object, its audit record, the flow view
 * and, when allowed, a re-audit dialog. Page_Load checks execute permission once and keeps it in
 * ViewState. BindGrid builds the where clause from the filter controls and the sort hidden fields,
 * and the search, sort, paging and re-audit handlers all call it. Row binding asks ShowReAudit,
 * which checks permission, the audit, the employee's own step and then the business object of that
 * type.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Lorrolio.CRMS;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Entities = Lorrolio.CRMS.Entities;

public partial class FlowAudit_MyAudited : PageBase
{
    AuditFlowBLL auditFlowBll = new AuditFlowBLL();

    /// <summary>
    /// 记录执行权限。
    /// </summary>
    protected Boolean ExecuteAuth
    {
        // The value lives in ViewState so postbacks keep the result; before it is set, it reads as
        // false.
        get
        {
            if (this.ViewState["ExecuteAuth"] == null)
            {
                return false;
            }
            return (bool)this.ViewState["ExecuteAuth"];
        }
        set
        {
            this.ViewState["ExecuteAuth"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // Permission is checked only on the first request; later requests reuse the stored
            // value.
            ExecuteAuth = Authorization.Validate(UserInfo.USER_ID, KyFunction.MYAA, KyOperate.EXECUTE);
            UIHelper.BindCodesToDdl(ddlType, "FlowAudit_TYP_CD", true);
            UIHelper.BindCodesToDdl(ddlStatus, "FlowAudit_Audit_CD", true);

            // Walks backwards so removing an item never shifts items not yet visited; index 0 is
            // never checked or removed.
            for (int i = ddlType.Items.Count - 1; i > 0; i--)
            {
                if (!RegisterClientBll.CheckProductVerRemoveAuditFlow(ddlType.Items[i].Value))
                { ddlType.Items.Remove(ddlType.Items[i]); }
            }
            this.InitMuti();
            this.BindGrid(1);
        }
    }

    private void InitMuti()
    {
        this.gvMyAddAudit.Columns[0].HeaderText = GetMutillanguage(KeyLanguageInfo.FlowAudit_AuditObjectType);
        this.gvMyAddAudit.Columns[1].HeaderText = GetMutillanguage(KeyLanguageInfo.FlowAudit_AuditObjectKey);
        this.gvMyAddAudit.Columns[2].HeaderText = GetMutillanguage(KeyLanguageInfo.FlowAudit_AuditCreateDate);
        this.gvMyAddAudit.Columns[3].HeaderText = GetMutillanguage(KeyLanguageInfo.FlowAudit_OBJ_Proposer);
        this.gvMyAddAudit.Columns[4].HeaderText = GetMutillanguage(KeyLanguageInfo.FlowAudit_AuditCurrentStatus);
        this.gvMyAddAudit.Columns[5].HeaderText = GetMutillanguage(KeyLanguageInfo.FlowAudit_AuditNodeName);
        this.gvMyAddAudit.Columns[6].HeaderText = GetMutillanguage(KeyLanguageInfo.FlowAudit_AuditRecord);
    }

    /// <summary>
    /// Callers pass 1 for the first page; the same index is copied to the pager.
    /// </summary>
    private void BindGrid(int pageIndex)
    {
        int totalRows = 0;
        // Only AU_CREATE_DT or a grid column's SortExpression is accepted as the sort field;
        // anything else falls back to AU_CREATE_DT.
        if (string.IsNullOrEmpty(hfSortField.Value) || !IsGridSortExpression(hfSortField.Value))
        {
            hfSortField.Value = "AU_CREATE_DT";
        }
        // Any direction other than asc or desc becomes desc, so the first load sorts newest first.
        if (hfSortDirection.Value != "asc" && hfSortDirection.Value != "desc")
        {
            hfSortDirection.Value = "desc";
        }
        // Every query is limited to this employee's audit details; each filter below appends its
        // own " and " clause.
        string where = " and T2.AD_EMP_NO='" + UserInfo.EMP_EMP_NO + "' ";
        string no = txtNo.Text;
        if (!string.IsNullOrEmpty(no))
        {
            where += " and T2.AU_REL_KEY like '%" + no.Trim().Replace("'", "''") + "%'";
        }

        // The start date text is used as entered, with only apostrophes doubled, whereas the end
        // date must parse or it is ignored.
        string dtStart = txtStart.Text;
        if (!string.IsNullOrEmpty(dtStart))
        {
            where += " and T2.AU_CREATE_DT >='" + dtStart.Replace("'", "''") + "'";
        }

        string dtEnd = txtEnd.Text;
        DateTime end;
        // The end date counts the whole day: day D becomes a strict "less than" on D+1 at
        // 00:00:00, so records made late on D still match.
        if (!string.IsNullOrEmpty(dtEnd) && DateTime.TryParse(dtEnd, out end))
        {
            DateTime enda = end.AddDays(1);
            where += " and T2.AU_CREATE_DT<'" + enda.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        }

        string status = ddlStatus.SelectedValue;
        // Status and type values are converted to integers before they are appended.
        if (!string.IsNullOrEmpty(status))
        {
            int statusCode = Method.FixToInt(ddlStatus.SelectedValue);
            where += " and T2.AU_STAT_CD=" + statusCode;
        }

        string type = ddlType.SelectedValue;
        if (!string.IsNullOrEmpty(type))
        {
            int typeCode = Method.FixToInt(ddlType.SelectedValue);
            where += " and T2.FLOW_TYP_CD=" + typeCode;
        }

        string proposer = txtProposer.Text;
        if (!string.IsNullOrEmpty(proposer))
        {
            where += " and T3.EMP_NAME LIKE N'%" + proposer.Trim().Replace("'", "''") + "%' ";
        }

        // The BLL returns one page of rows and reports the total match count through totalRows for
        // the pager.
        DataTable dt = auditFlowBll.GetMyAuditedList(where, UIHelper.DefaultPageSize, pageIndex, hfSortField.Value, hfSortDirection.Value, out totalRows);
        this.gvMyAddAudit.DataSource = dt;
        this.gvMyAddAudit.DataBind();

        pager.PageSize = UIHelper.DefaultPageSize;
        pager.RecordCount = totalRows;
        pager.CurrentPageIndex = pageIndex;
        // The localized format receives the record count first and the page count second.
        pager.CustomInfoText = string.Format(GetMutillanguage(KeyLanguageInfo.COMMON_GridView_Paging_Text), pager.RecordCount, pager.PageCount);
    }

    private bool IsGridSortExpression(string field)
    {
        // AU_CREATE_DT is accepted even when no column declares it, because it is the default
        // sort.
        if (field == "AU_CREATE_DT")
        {
            return true;
        }
        foreach (DataControlField column in this.gvMyAddAudit.Columns)
        {
            if (!string.IsNullOrEmpty(column.SortExpression) && column.SortExpression == field)
            {
                return true;
            }
        }
        return false;
    }

    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Rebinds with the new index, keeping the current filters and sort.
        this.pager.CurrentPageIndex = e.NewPageIndex;
        this.BindGrid(pager.CurrentPageIndex);
    }

    #region gridview事件

    protected void gvMyAddAudit_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The title link's Text holds the object number and its CommandArgument the object
            // type; the record link's CommandArgument holds the audit key.
            LinkButton lbtnLink = e.Row.Cells[1].FindControl("lbtnTitle") as LinkButton;
            LinkButton lbtnRecode = e.Row.Cells[5].FindControl("lnbRecord") as LinkButton;
            LinkButton lbtnNode = e.Row.FindControl("lkbtnNode") as LinkButton;
            LinkButton lbtnReaudit = e.Row.FindControl("lbtnReaudit") as LinkButton;
            HiddenField hidNode = e.Row.FindControl("hidNode") as HiddenField;

            string no = lbtnLink.Text;
            String auid = lbtnRecode.CommandArgument;
            int type = Method.FixToInt(lbtnLink.CommandArgument);
            // Each known type opens its own read-only page sized for it; any type without a case,
            // DINGDAN included, leaves the title link disabled.
            switch (type)
            {
                case KyConstant.PROJECTINFO:
                    {
                        PageBase.ShowModalDialog2(lbtnLink, KeyLanguageInfo.SMENUFUNC_MENUTEXT_10003_7, "SalesBehavior/NewOrder.aspx?op=readonly&key=" + no, 860, 695, true);
                        //项目信息
                        break;
                    }
                case KyConstant.OBJECT_QUOT:
                    {
                        PageBase.ShowModalDialog2(lbtnLink, KeyLanguageInfo.SalesBehavior_Quotation, "SalesBehavior/QuotationInfo.aspx?op=3&quotNo=" + no, 875, 620, true);
                        break;
                    }
                case KyConstant.OBJECT_CONTRACT:
                    {
                        PageBase.ShowModalDialog2(lbtnLink, KeyLanguageInfo.SMENUFUNC_MENUTEXT_10003_8, "SalesBehavior/ContractInfo.aspx?op=readonly&key=" + no, 770, 770, true);
                        break;
                    }
                case KyConstant.OBJECT_SIF_FEE:
                    {
                        PageBase.ShowModalDialog2(lbtnLink, KeyLanguageInfo.SMENUFUNC_MENUTEXT_10003_9, "SalesBehavior/CostInfo.aspx?op=readonly&FeeNo=" + no, 730, 500, true);
                        break;
                    }
                case KyConstant.OBJECT_TRACK:
                    {
                        PageBase.ShowModalDialog2(lbtnLink, KeyLanguageInfo.SMENUFUNC_MENUTEXT_10005_8, "Studio/TrackOutContactInfo.aspx?op=readonly&key=" + no, 700, 380, true);
                        break;
                    }
                case KyConstant.OBJECT_MARKET:
                    {
                        PageBase.ShowModalDialog(lbtnLink, KeyLanguageInfo.MarketAnalysis_Market, "MarketAnalysis/MarketingInfo.aspx?op=3&key=" + no, 595, 550, true);
                        break;
                    }
                default:
                    {
                        lbtnLink.Enabled = false;
                        break;
                    }
            }

            // The record and flow-view dialogs are wired for every row whatever the type;
            // AuditRecord.aspx reads auid, no and type from this URL.
            PageBase.ShowModalDialog2(lbtnRecode, KeyLanguageInfo.FlowAudit_AuditRecord, "FlowAudit/AuditRecord.aspx?auid=" + auid + "&no=" + no + "&type=" + type, 620, 400, true);
            PageBase.ShowModalDialog2(lbtnNode, KeyLanguageInfo.FlowAudit_FlowView, "FlowAudit/ViewAudit.aspx?node=" + hidNode.Value + "&key=" + lbtnNode.CommandArgument, 660, 600, true);

            // This check runs several BLL lookups per row, so it is repeated on every bind.
            if (ShowReAudit(type, no, Method.FixToInt(auid)))
            {
                lbtnReaudit.Visible = true;
                PageBase.ShowModalDialog2(lbtnReaudit, KeyLanguageInfo.Audit_Reaudit, "FlowAudit/ReAudit.aspx?auid=" + auid + "&fpkey=" + hidNode.Value, 620, 320, true);
            }
            else
                lbtnReaudit.Visible = false;
        }
    }

    /// <summary>
    /// 检查审核是否可以被重提
    /// </summary>
    private Boolean ShowReAudit(int type, String relNo, int auKey)
    {
        // Checks run in order and the first failing one returns false: execute permission, the
        // audit exists, its status is neither 2 nor 3, and this employee's step passed; only then
        // is the type-specific check used.
        Boolean isCanReAudit = false;

        if (!ExecuteAuth)
        { return false; }

        AuditBLL auditBll = new AuditBLL();
        Entities.FlowAudit.AUDIT audit = auditBll.GetAuditByKey(auKey);
        if (audit == null)
        { return false; }
        if (audit.AU_STAT_CD == 3 || audit.AU_STAT_CD == 2)
        { return false; }

        AuditDetailBLL auditDtlBll = new AuditDetailBLL();
        if (!auditDtlBll.GetEmpAuditStatusIsPass(auKey, UserInfo.EMP_EMP_NO))
        { return false; }

        switch (type)
        {
            //合同
            case KyConstant.OBJECT_CONTRACT:
                isCanReAudit = this.ShowContractReAudit(relNo, auKey); break;
            //合同费用
            case KyConstant.OBJECT_SIF_FEE:
                isCanReAudit = this.ShowFeeReAudit(relNo, auKey); break;
            //订单
            case KyConstant.DINGDAN:
                isCanReAudit = this.ShowOrderReAudit(relNo, auKey); break;
            //报价
            case KyConstant.OBJECT_QUOT:
                isCanReAudit = this.ShowPriceReAudit(relNo, auKey); break;
            //访客
            case KyConstant.OBJECT_TRACK:
                isCanReAudit = this.ShowVisitCustomerReAudit(relNo, auKey); break;
            //市场活动
            case KyConstant.OBJECT_MARKET:
                isCanReAudit = this.ShowMarketReAudit(relNo, auKey); break;
            // Types without a case, including PROJECTINFO, never allow a re-audit.
            default:
                break;
        }

        return isCanReAudit;
    }

    #region 检查各业务类型的详细

    /// <summary>
    /// 检查合同
    /// </summary>
    private Boolean ShowContractReAudit(String relNo, int auKey)
    {
        Lorrolio.CRMS.BLL.SalesBehavior.ContractBL contractDao = new Lorrolio.CRMS.BLL.SalesBehavior.ContractBL();
        Entities.SalesBehavior.Contract contract = contractDao.GetModel(relNo);
        if (contract == null)
        { return false; }
        // By contract status: 1 blocks when audit status is 3 or AU_NEW, 4 blocks only on AU_NEW,
        // 2 and 3 always block, and any other status allows it.
        switch (contract.SC_STATUS)
        {
            //此时与订单状态一样，编辑 未审核过， 编辑 审核过,审核未通过 可以重提审核
            case 1:
                {
                    if (contract.SC_AUDIT_STATUS == 3 || contract.SC_AUDIT_STATUS == KyConstant.AU_NEW)
                    { return false; }
                    break;
                }
            //驳回状态，审核状态不为新，则可以重提
            case 4:
                {
                    if (contract.SC_AUDIT_STATUS == KyConstant.AU_NEW)
                    { return false; }
                    break;
                }
            //审核状态。审核状态为新的则不能重提,审核状态为1则不能重提
            case 2:
                {
                    return false;
                }
            ///审核通过，终止，驳回后不能重提;
            case 3:
                { return false; }
        }
        return true;
    }

    /// <summary>
    /// 检查合同费用
    /// </summary>
    private Boolean ShowFeeReAudit(String relNo, int auKey)
    {
        Lorrolio.CRMS.BLL.SalesBehavior.CostBL costBll = new Lorrolio.CRMS.BLL.SalesBehavior.CostBL();
        Entities.SalesBehavior.CostModel cost = costBll.GetModel(relNo);
        if (cost == null)
        { return false; }
        // A fee with SCS_STATUS 1 is refused before its audit status is looked at.
        if (cost.SCS_STATUS == 1)
        { return false; }

        if (cost.AuditStatus == 3 || cost.AuditStatus == KyConstant.AU_NEW)
        { return false; }
        return true;
    }

    /// <summary>
    /// 检查订单
    /// </summary>
    private Boolean ShowOrderReAudit(String relNo, int auKey)
    {
        Lorrolio.CRMS.BLL.SalesBehavior.orderBL orderBLL = new Lorrolio.CRMS.BLL.SalesBehavior.orderBL();
        Entities.orderData order = orderBLL.GetModel(relNo);
        if (order == null)
        { return false; }
        // By order status: 0 blocks on audit status 3 or AU_NEW, 1 blocks on AU_NEW or when a
        // contract already exists for the order, 8 and 9 always block, and others allow it.
        switch (order.SO_ORDER_STATUS)
        {
            //编辑状态
            case 0:
                {
                    if (order.SO_AUDIT_STATUS == 3 || order.SO_AUDIT_STATUS == KyConstant.AU_NEW)
                    { return false; }
                    break;
                }
            //已审核状态
            case 1:
                {
                    //基础信息或其他审核未通过，未审核的，可以重提
                    if (order.SO_AUDIT_STATUS == KyConstant.AU_NEW)
                    { return false; }
                    //所有审核过，生合同则不能重提
                    if (orderBLL.ExistContract(order.SO_ORDER_NO))
                    { return false; }
                    break;
                }
            //取消状态
            case 8:
                return false;
            //终止状态
            case 9:
                return false;
        }
        return true;
    }

    /// <summary>
    /// 检查报价
    /// </summary>
    private Boolean ShowPriceReAudit(String relNo, int auKey)
    {
        Lorrolio.CRMS.BLL.SalesBehavior.QuotationBL quotBll = new Lorrolio.CRMS.BLL.SalesBehavior.QuotationBL();
        Entities.SalesBehavior.QUOTION quot = quotBll.GetModel(relNo);
        if (quot == null)
        { return false; }

        //编辑状态 审核过,审核未通过 可以重提审核
        if (quot.QUOT_AUDIT_STATUS == 3 || quot.QUOT_AUDIT_STATUS == KyConstant.AU_NEW)
        { return false; }

        //报价是否终擦
        Lorrolio.CRMS.BLL.SalesBehavior.OpportunityBL opportunityBll = new Lorrolio.CRMS.BLL.SalesBehavior.OpportunityBL();
        // Besides its own audit status, a quotation needs its referenced opportunity to exist with
        // SRF_STATUS 0.
        Entities.OpportunityData opModle = opportunityBll.GetModel(quot.QUOT_REF_KEY);
        if (opModle == null)
        { return false; }

        if (opModle.SRF_STATUS != 0)
        { return false; }

        return true;
    }

    /// <summary>
    /// 检查拜访客户
    /// </summary>
    private Boolean ShowVisitCustomerReAudit(String relNo, int auKey)
    {
        Lorrolio.CRMS.BLL.Studio.TrackContactOutBL slDao = new Lorrolio.CRMS.BLL.Studio.TrackContactOutBL();
        DataTable contactDt = new DataTable();
        // The contact record is loaded into the table; no rows means the item is gone and re-audit
        // is refused.
        slDao.DtInitValue(relNo, ref contactDt);

        if (contactDt.Rows.Count <= 0)
        { return false; }

        // Only the first row's audit status is read.
        int auditStatus = Method.FixToInt(contactDt.Rows[0]["SLO_AUDIT_STATUS"]);

        //编辑状态 审核过,审核未通过 可以重提审核
        if (auditStatus == 3 || auditStatus == KyConstant.AU_NEW)
        { return false; }

        return true;
    }

    /// <summary>
    /// 检查市场活动
    /// </summary>
    private Boolean ShowMarketReAudit(String relNo, int auKey)
    {
        Lorrolio.CRMS.BLL.MarketAnalysis.MarketingBL marketBl = new Lorrolio.CRMS.BLL.MarketAnalysis.MarketingBL();
        Entities.MarketAnalysis.Marketing market = marketBl.GetModel(relNo);
        if (market == null)
        { return false; }

        //编辑状态 审核过,审核未通过 可以重提审核
        if (market.MKT_AUDIT_STATUS == 3 || market.MKT_AUDIT_STATUS == KyConstant.AU_NEW)
        { return false; }

        return true;
    }
    #endregion
    #endregion

    #region 按钮事件

    protected void lbtnReaudit_Click(object sender, EventArgs e)
    {
        // Rebinding refreshes each row's re-audit visibility after a re-audit and returns to page
        // 1.
        this.BindGrid(1);
    }

    /// <summary>
    /// 排序事件
    /// </summary>
    protected void gvMyAddAudit_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The direction flips on every sort click, even when a different column is clicked; from
        // the default desc the first click gives asc.
        if (hfSortDirection.Value == "desc")
        {
            hfSortDirection.Value = "asc";
        }
        else
        {
            hfSortDirection.Value = "desc";
        }
        this.hfSortField.Value = e.SortExpression;
        this.BindGrid(1);
    }

    protected void gvMyAddAudit_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "auditing")
        {
            String auKey = e.CommandArgument + "";
        }
    }

    /// <summary>
    /// 查询
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Keeps the filter panel expanded after a search and restarts at page 1 so the new results
        // are shown from the start.
        condition.Style.Value = "display:block";
        this.btnDisplay.Attributes.Add("class", "SearchDisplayExpand");
        BindGrid(1);
    }

    #endregion
}
