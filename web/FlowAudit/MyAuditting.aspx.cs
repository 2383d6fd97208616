/*
 * Lists the audit items assigned to the current employee in a paged, sortable grid, with filters
 * for document number, creation date range, audit status, document type and proposer. On first
 * load it fills the two code dropdowns, removes some document types, sets localized column headers
 * and binds page 1. Every later rebind goes through BindGrid, whether from search, paging, sorting
 * or a row command. BindGrid reads the filter controls afresh each time and keeps the sort field
 * and direction in two hidden inputs across postbacks. Row binding wires each row's links to modal
 * dialogs for the document, its audit record, the audit action and the flow view.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.FlowAudit;
using ValraLix;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.DAOFactory.FlowAudit;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;

public class FlowAudit_MyAuditting : PageBase
{
    protected HtmlGenericControl btnDisplay;
    protected KYlabel lblNo;
    protected TextBox txtNo;
    protected KYlabel KYlabel2;
    protected DropDownList ddlStatus;
    protected KYlabel KYlabel3;
    protected MinDate txtStart;
    protected MaxDate txtEnd;
    protected KYlabel KYlabel4;
    protected DropDownList ddlType;
    protected KYlabel lblProposer;
    protected TextBox txtProposer;
    protected KYButton btnSearch;
    protected KYButton Reset1;
    protected HtmlTableCell condition;
    protected KYGridView gvMyAddAudit;
    protected HtmlInputHidden hfSortField;
    protected HtmlInputHidden hfSortDirection;
    protected AspNetPager pager;
    protected HtmlInputHidden hfRmk;
    protected HtmlForm form1;

    /// <summary>
    /// One instance is static, so every request to this page in the process shares it.
    /// </summary>
    static readonly AuditFlowBLL auditBll = new AuditFlowBLL();
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!this.Page.IsPostBack)
        {
            UIHelper.BindCodesToDdl(ddlType, "FlowAudit_TYP_CD", true);
            UIHelper.BindCodesToDdl(ddlStatus, "FlowAudit_Audit_CD", true);
            // Walks from the last item down so that removing an item does not shift indices still
            // to be visited, and index 0 is never checked or removed. Types for which
            // RegisterClientBll.CheckProductVerRemoveAuditFlow returns false are dropped.
            for (int i = ddlType.Items.Count - 1; i > 0; i--)
            {
                if (!RegisterClientBll.CheckProductVerRemoveAuditFlow(ddlType.Items[i].Value))
                {
                    ddlType.Items.Remove(ddlType.Items[i]);
                }
            }
            InitMuti();
            BindGrid(1);
        }
    }
    private void InitMuti()
    {
        // Headers are set by column position, so reordering the grid columns in the markup means
        // changing these indices to match.
        this.gvMyAddAudit.Columns[0].HeaderText = GetMutillanguage("FlowAudit_AuditObjectType");//单据类型
        this.gvMyAddAudit.Columns[1].HeaderText = GetMutillanguage("FlowAudit_AuditObjectKey");//单据编号
        this.gvMyAddAudit.Columns[2].HeaderText = GetMutillanguage("FlowAudit_AuditCreateDate");//创建日期
        this.gvMyAddAudit.Columns[3].HeaderText = GetMutillanguage("FlowAudit_OBJ_Proposer");//提单人
        this.gvMyAddAudit.Columns[4].HeaderText = GetMutillanguage("FlowAudit_AuditCurrentStatus");//审核状态
        this.gvMyAddAudit.Columns[5].HeaderText = GetMutillanguage("FlowAudit_AuditNodeName");//审核节点
        this.gvMyAddAudit.Columns[6].HeaderText = GetMutillanguage("FlowAudit_AuditRecord");//审核记录
        this.gvMyAddAudit.Columns[7].HeaderText = GetMutillanguage("FlowAudit_ToAudit");//审核
    }

    /// <summary>
    /// Builds an extra WHERE fragment from the current filter values, with each piece starting with
    /// " and ", then asks the BLL for one page. count comes back as the total number of matching
    /// rows and drives the pager.
    /// </summary>
    private void BindGrid(int pageIndex)
    {
        int count = 0;
        // A sort field that is missing, or that is neither AU_CREATE_DT nor a column
        // SortExpression, falls back to AU_CREATE_DT before it is passed on.
        if (string.IsNullOrEmpty(hfSortField.Value) || !IsSortableField(hfSortField.Value)) hfSortField.Value = "AU_CREATE_DT";
        // The direction is normalised to exactly "asc" or "desc", and any other value, including
        // empty, becomes "desc".
        if (string.Equals(hfSortDirection.Value, "asc", StringComparison.OrdinalIgnoreCase)) hfSortDirection.Value = "asc";
        else hfSortDirection.Value = "desc";

        // Always restricts rows to those whose T2.AD_EMP_NO is the signed-in user's employee
        // number.
        string strWhere = " and T2.AD_EMP_NO='" + UserInfo.EMP_EMP_NO + "' ";
        //单据编号
        string strNo = txtNo.Text;
        if (!string.IsNullOrEmpty(strNo))
        {
            // Single quotes are doubled so the text stays inside the quoted literal, and
            // AU_REL_KEY is matched as a substring.
            strWhere += " and T2.AU_REL_KEY like '%" + strNo.Trim().Replace("'", "''") + "%'";
        }
        //创建日期
        string strStart = txtStart.Text;
        if (!string.IsNullOrEmpty(strStart))
        {
            // The start text is compared as written, without parsing, so rows from that moment on
            // are included.
            strWhere += " and T2.AU_CREATE_DT >='" + strStart.Replace("'", "''") + "'";
        }
        string strEnd = txtEnd.Text;
        DateTime dtEnd;
        // End text that does not parse as a date is ignored, and the search still runs.
        if (!string.IsNullOrEmpty(strEnd) && DateTime.TryParse(strEnd, out dtEnd))
        {
            // The end bound is exclusive at midnight of the next day, so the whole end day is
            // included: an end of day N becomes AU_CREATE_DT < day N+1 00:00:00.
            DateTime today = dtEnd.AddDays(1);
            strWhere += " and T2.AU_CREATE_DT<'" + today.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        }
        //审核状态
        string strStatus = ddlStatus.SelectedValue;
        if (!string.IsNullOrEmpty(strStatus))
        {
            // The selected value goes through Method.FixToInt, so only a number is appended.
            int status = Method.FixToInt(ddlStatus.SelectedValue);
            strWhere += " and T2.AU_STAT_CD=" + status;
        }
        //类型
        string strType = ddlType.SelectedValue;
        if (!string.IsNullOrEmpty(strType))
        {
            int type = Method.FixToInt(ddlType.SelectedValue);
            strWhere += " and T2.FLOW_TYP_CD=" + type + "";
        }
        string strProposer = this.txtProposer.Text;
        if (!string.IsNullOrEmpty(strProposer))
        {
            // The N prefix makes the literal Unicode so that non-Latin proposer names can match,
            // and the name is matched as a substring of T3.EMP_NAME.
            strWhere += " and T3.EMP_NAME LIKE N'%" + strProposer.Trim().Replace("'", "''") + "%' ";
        }
        DataTable dt = auditBll.GetMyAudittingList(strWhere, UIHelper.DefaultPageSize, pageIndex, hfSortField.Value, hfSortDirection.Value, out count);
        gvMyAddAudit.DataSource = dt;
        gvMyAddAudit.DataBind();
        pager.PageSize = UIHelper.DefaultPageSize;
        pager.RecordCount = count;
        pager.CurrentPageIndex = pageIndex;
        // The paging text is a localized format string filled with the total record count as {0}
        // and the page count as {1}.
        pager.CustomInfoText = String.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    /// <summary>
    /// AU_CREATE_DT is accepted even without a matching column. Any other field must equal the
    /// non-empty SortExpression of some grid column.
    /// </summary>
    private bool IsSortableField(string field)
    {
        if (field == "AU_CREATE_DT") return true;
        foreach (DataControlField column in gvMyAddAudit.Columns)
        {
            if (!string.IsNullOrEmpty(column.SortExpression) && column.SortExpression == field) return true;
        }
        return false;
    }

    /// <summary>
    /// BindGrid rereads the filter controls and the hidden sort values, so the new page keeps the
    /// current filters and sort.
    /// </summary>
    protected void pager_PageChanged(object src, PageChangedEventArgs e)
    {
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pager.CurrentPageIndex);
    }

    protected void gvMyAddAudit_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The column 1 link carries the document number as its text and the document type as
            // its CommandArgument. The other links carry the audit ids used in the dialog URLs.
            LinkButton lnb_key = e.Row.Cells[1].FindControl("lbtnTitle") as LinkButton;
            LinkButton lnbToAudit = e.Row.Cells[5].FindControl("lnbToAudit") as LinkButton;
            LinkButton lnbRecord = e.Row.Cells[6].FindControl("lnbRecord") as LinkButton;
            LinkButton lkbtnNode = e.Row.FindControl("lkbtnNode") as LinkButton;
            HiddenField hfNode = e.Row.FindControl("hidNode") as HiddenField;
            string strNo = lnb_key.Text;
            string strAuId = lnbRecord.CommandArgument;
            string strAdId = lnbToAudit.CommandArgument;
            int type = Method.FixToInt(lnb_key.CommandArgument);
            // The document type selects which read-only detail page the number link opens. For
            // example, a Quotation opens QuotationInfo.aspx with op=3 and quotNo set to the
            // number.
            switch (type)
            {
                case (int)ObjectType.Order:
                    ShowModalDialog2(lnb_key, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=readonly&key=" + strNo, 860, 695, true);
                    break;
                case (int)ObjectType.Quotation:
                    ShowModalDialog2(lnb_key, "SalesBehavior_Quotation", "SalesBehavior/QuotationInfo.aspx?op=3&quotNo=" + strNo, 875, 620, true);
                    break;
                case (int)ObjectType.Contract:
                    ShowModalDialog2(lnb_key, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=readonly&key=" + strNo, 770, 770, true);
                    break;
                case (int)ObjectType.Cost:
                    ShowModalDialog2(lnb_key, "SMENUFUNC_MENUTEXT_10003_9", "SalesBehavior/CostInfo.aspx?op=readonly&FeeNo=" + strNo, 730, 500, true);
                    break;
                case (int)ObjectType.Behavior:
                    ShowModalDialog2(lnb_key, "SMENUFUNC_MENUTEXT_10005_8", "Studio/TrackOutContactInfo.aspx?op=readonly&key=" + strNo, 700, 380, true);
                    break;
                case (int)ObjectType.Marketing:
                    // Marketing is the only type opened through ShowModalDialog instead of
                    // ShowModalDialog2.
                    ShowModalDialog(lnb_key, "MarketAnalysis_Market", "MarketAnalysis/MarketingInfo.aspx?op=3&key=" + strNo, 595, 550, true);
                    break;
                // An unrecognised type leaves the number link disabled, but the record, audit and
                // node links are still wired below.
                default: lnb_key.Enabled = false; break;
            }
            ShowModalDialog2(lnbRecord, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?auid=" + strAuId + "&no=" + strNo + "&type=" + type, 620, 400, true);
            ShowModalDialog2(lnbToAudit, "FlowAudit_ToAudit", "FlowAudit/Audit.aspx?adid=" + strAdId + "&auid=" + strAuId + "", 890, 700, true);
            ShowModalDialog2(lkbtnNode, "FlowAudit_FlowView", "FlowAudit/ViewAudit.aspx?node=" + hfNode.Value + "&key=" + lkbtnNode.CommandArgument, 660, 600, true);

        }
    }

    protected void gvMyAddAudit_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Each sort click flips the stored direction, whichever column is clicked, and then
        // restarts at page 1. BindGrid validates the new field.
        if (hfSortDirection.Value == "desc")
        {
            hfSortDirection.Value = "asc";
        }
        else
        {
            hfSortDirection.Value = "desc";
        }
        hfSortField.Value = e.SortExpression;
        this.BindGrid(1);
    }

    protected void gvMyAddAudit_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // After an audit action the grid returns to page 1 so that the list reflects the changed
        // items.
        if (e.CommandName == "auditing")
        {
            BindGrid(1);
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Keeps the filter panel expanded, and its toggle styled as expanded, after the postback.
        this.condition.Style.Value = "display:block";
        this.btnDisplay.Attributes.Add("class", "SearchDisplayExpand");
        BindGrid(1);
    }


}
