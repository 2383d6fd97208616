/*
 * Shows quotations in a paged, sortable grid. The list is filtered by the search boxes, or by a
 * customer key when the page is opened with a query string. On first load it checks rights and
 * stores Modify, Delete and View flags in ViewState. Each BindGrid call first syncs audit
 * statuses, then builds or reuses a cached WHERE fragment and fetches one page through
 * QuotationBL.GetList. RowDataBound reads the cached flags and row status fields to lock edit
 * icons and delete checkboxes. Search, paging, sorting, delete and dialog-return handlers all
 * rebind from page 1 or the chosen page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using System.Text;
using Lorrolio.CRMS.Common.Controls;

public partial class SalesBehavior_QuotationList_sub : PageBase
{
    /// <summary>
    /// A single business-layer instance serves every bind, row check and delete in one request.
    /// </summary>
    QuotationBL quotBl = new QuotationBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser fetches the list
        // again instead of showing a cached copy.
        Response.Expires = -1;
        if (!this.Page.IsPostBack)
        {

            AuthorizationReview(ConstantEnum.UserControl.QuotationInfo);
            InitMutilLanguage();
            // Any query string counts as the customer sub-list case, and hfLoad "1" keeps
            // conditionstr from limiting rows to the current user's own quotations.
            if (Request.QueryString.Count > 0)
            {
                hfLoad.Value = "1";
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"].ToString();
                    ShowModalDialog2(btnNew, "SalesBehavior_Quotation", "SalesBehavior/QuotationInfo.aspx?op=1&custkey=" + custkey + "", 875, 620, true);
                    // Stored as qryFilter so conditionstr puts it at the front of every rebuilt
                    // WHERE clause. For example, custkey C01 gives " AND QUOT_CUST_KEY = N'C01' ".
                    string filter = string.Format(" AND QUOT_CUST_KEY = N'{0}' ", FilterSql(custkey));
                    this.ViewState["qryFilter"] = filter;
                    // ShowAll set to "1" here makes BindGrid skip its own rights lookup, so the
                    // customer view ignores the View right; that is why the Modify and Delete
                    // flags must be computed here too.
                    this.ViewState["ShowAll"] = "1";
                    this.ViewState["UpdateAuth"] = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationInfo, ConstantEnum.Operate.Modify) ? "1" : "0";
                    this.ViewState["DelAuth"] = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationInfo, ConstantEnum.Operate.Delete) ? "1" : "0";
                }

            }
            else
            {

                // The default range runs from the first of the current month to today and is read
                // by conditionstr on the first bind.
                txtStartDT.Text = DateTimeEx.GetFirstofMonthDate(System.DateTime.Now).ToShortDateString();
                txtEndDT.Text = System.DateTime.Now.ToShortDateString();
            }
            // This must follow the ViewState and date setup above, because BindGrid builds the
            // filter from them and caches it.
            BindGrid(1);
            btnNew.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationInfo, ConstantEnum.Operate.Add);
            btnDelete.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationInfo, ConstantEnum.Operate.Delete);
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvQuotation','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            AutoCompleteAsyn.SetAttribute(txtPartNumber,"''","''",ConstantEnum.UserControl.QuotationInfo, "GetProductInfoByName", "", "");
        }
    }

    //多语言
    private void InitMutilLanguage()
    {
        // The indexes match the column order in the grid markup, so moving columns there means
        // changing these numbers.
        gvQuotation.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_QuotationNo");
        gvQuotation.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_QuotationDate");
        gvQuotation.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_lblSalesman");
    }
    //更新报价单状态
    private void UpdateQuotationStatus()
    {
        // Copies the audit-flow status (AU_STAT_CD) onto quotations whose own audit status is
        // still PROCESSING. Rows with an empty QUOT_AUDIT_STATUS or an AU_STAT_CD that converts to
        // 0 are skipped.
        DataTable dtSource = quotBl.GetQuotations();
        if (dtSource != null && dtSource.Rows.Count > 0)
        {
            Lorrolio.CRMS.BLL.FlowAudit.AuditBLL auditBLL = new Lorrolio.CRMS.BLL.FlowAudit.AuditBLL();
            foreach (DataRow dr in dtSource.Rows)
            {
                string strQuotNo = dr["QUOT_NO"].ToString();
                string strStatus = dr["QUOT_AUDIT_STATUS"].ToString();
                int intAuditStatus = Method.FixToInt(dr["AU_STAT_CD"].ToString());

                if (!string.IsNullOrEmpty(strStatus) && !intAuditStatus.Equals(0))
                {
                    // Convert.ToInt32 throws if a non-empty status is not numeric, which aborts
                    // the whole bind.
                    int statusSource = Convert.ToInt32(strStatus);
                    if (statusSource == (int)ConstantEnum.AUD_STAT.PROCESSING)
                    {
                        auditBLL.SetQuotationAuditStatus(strQuotNo, intAuditStatus);
                    }
                }
            }
        }
    }

    protected void gvQuotation_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            object objItem = e.Row.DataItem;

            HiddenField hfRefStatus = e.Row.FindControl("hfRefStatus") as HiddenField;
            HiddenField hfAudStatus = e.Row.FindControl("hfAudStatus") as HiddenField;
            HiddenField hfStatus = e.Row.FindControl("hfStatus") as HiddenField;

            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            CheckBox ckbSelect = e.Row.FindControl("ckbSelect") as CheckBox;
            LinkButton lkQuotNo = e.Row.FindControl("lkQuotNo") as LinkButton;
            Image imgRmk = e.Row.FindControl("imgRmk") as Image;

            // These keys are always present here, because BindGrid sets any missing ones before
            // DataBind raises this event.
            bool UpdateAuth = (this.ViewState["UpdateAuth"].ToString() == "1");
            bool DelAuth = (this.ViewState["DelAuth"].ToString() == "1");
            bool ShowAll = this.ViewState["ShowAll"].ToString() == "1";

            // The reminder icon needs both checks to pass, which costs two business-layer calls
            // for every row.
            if (this.quotBl.LessThanRemind() &&
                this.quotBl.HasProduct(lkQuotNo.Text))
            {
                imgRmk.Visible = true;
            }

            // Editing is blocked without the Modify right, or when hfRefStatus holds any value
            // other than "0".
            if (!UpdateAuth || !hfRefStatus.Value.Equals("0"))
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            else if ((hfAudStatus.Value.Equals(((int)ConstantEnum.AUD_STAT.FINISH).ToString())) || (hfAudStatus.Value.Equals(((int)ConstantEnum.AUD_STAT.PROCESSING).ToString())) || hfStatus.Value.Equals(((int)ConstantEnum.Quotation.Close).ToString()))
            {
                // A quotation whose audit is finished or processing, or whose status is Close,
                // cannot be edited.
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            else
            {
                // op=2 opens the detail dialog in edit mode for this quotation number.
                string url = "SalesBehavior/QuotationInfo.aspx?op=2&quotNo=" + lkQuotNo.Text + "";
                ShowModalDialog2(ibtnEdit, "SalesBehavior_Quotation", url, 875, 620, true);
            }
            if (!DelAuth)
            {
                // The delete checkbox follows the same audit and Close rules as editing, but it
                // does not look at hfRefStatus.
                ckbSelect.Enabled = false;
            }
            else if (hfAudStatus.Value.Equals(((int)ConstantEnum.AUD_STAT.FINISH).ToString()) || (hfAudStatus.Value.Equals(((int)ConstantEnum.AUD_STAT.PROCESSING).ToString())) || hfStatus.Value.Equals(((int)ConstantEnum.Quotation.Close).ToString()))
            {
                ckbSelect.Enabled = false;
            }

            // The number link always opens the read-only (op=0) dialog, whatever the user's
            // rights.
            string curl = "SalesBehavior/QuotationInfo.aspx?op=0&quotNo=" + lkQuotNo.Text + "";
            ShowModalDialog2(lkQuotNo, "SalesBehavior_Quotation", curl, 875, 620, true);
        }
    }
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // After a search, conditionstr no longer adds the own-records limit or overwrites
        // txtSales.
        hfLoad.Value = "1";
        ResetSort();
        // Removing these keys makes BindGrid recompute rights and rebuild the filter from the
        // current boxes; qryFilter is kept, so a customer restriction stays in place.
        this.ViewState.Remove("UpdateAuth");
        this.ViewState.Remove("DelAuth");
        this.ViewState.Remove("ShowAll");
        this.ViewState.Remove("strWhere");
        BindGrid(1);
        if (gvQuotation.Rows.Count == 1)
        {
            LinkButton lkQuotNo;
            lkQuotNo = gvQuotation.Rows[0].FindControl("lkQuotNo") as LinkButton;

            string curl = "SalesBehavior/QuotationInfo.aspx?op=0&quotNo=" + lkQuotNo.Text + "";
            ShowModalDialog(lkQuotNo, "SalesBehavior_Quotation", curl, 875, 620, false);
        }
    }
    private void BindGrid(int pageIndex)
    {
        // Running the audit sync before every fetch keeps the status-based row locks current.
        UpdateQuotationStatus();
        int total = 0;
        string sortStr = "";
        // Rights are looked up only when ShowAll is absent, which means on first load without a
        // customer key or after Search cleared it.
        if (this.ViewState["ShowAll"] == null)
        {
            this.ViewState["UpdateAuth"] = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationInfo, ConstantEnum.Operate.Modify) ? "1" : "0";
            this.ViewState["DelAuth"] = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationInfo, ConstantEnum.Operate.Delete) ? "1" : "0";
            this.ViewState["ShowAll"] = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationInfo, ConstantEnum.Operate.View) ? "1" : "0";
        }
        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }
        string strWhere = "";
        // The cached clause is reused for paging, sorting and dialog returns, so changes in the
        // search boxes apply only after Search clears it.
        if (this.ViewState["strWhere"] != null)
        {
            strWhere = this.ViewState["strWhere"].ToString();
        }
        else
        {
            strWhere = conditionstr();
            this.ViewState["strWhere"] = strWhere;
        }

        DataTable dtQuot = new DataTable();

        // total comes back by ref and drives the pager's record count.
        dtQuot = this.quotBl.GetList(pageIndex, strWhere.ToString(), sortStr, ref total, base.UserInfo.EMP_EMP_NO);
        this.gvQuotation.DataSource = dtQuot;
        this.gvQuotation.DataBind();
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvQuotation, "ckbSelect");
        pager.PageSize = PageBase.DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = total;
        // The format string takes the record count and the page count, for example 45 rows at page
        // size 20 give 3 pages.
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }
    /// <summary>
    /// Each fragment starts with " AND " so the list query can append the result after its own
    /// conditions.
    /// </summary>
    private string conditionstr()
    {
        StringBuilder strWhere = new StringBuilder();
        if (this.ViewState["qryFilter"] != null)
        {
            strWhere.Append(this.ViewState["qryFilter"].ToString());
        }
        strWhere.Append(string.IsNullOrEmpty(txtQuotationNo.Text.Trim()) ? " " : " AND Q.QUOT_NO LIKE N'%" + FilterSql(txtQuotationNo.Text) + "%'");
        if (txtStartDT.Text.Trim() != "")
        {
            // The start date is inclusive, compared against its short date string.
            strWhere.AppendFormat(" AND Q.QUOT_DATE>=N'{0}' ", Method.FixToDateTime(txtStartDT.Text.Trim()).ToShortDateString());

        }
        if (txtEndDT.Text.Trim() != "")
        {
            // One day is added and compared with <, so an end date D matches every time of day on
            // D.
            strWhere.AppendFormat(" AND Q.QUOT_DATE<N'{0}' ", Method.FixToDateTime(txtEndDT.Text.Trim()).AddDays(1).ToString(DateTimeEx.DATETIME_SHORT_FORMART));

        }
        // A product filter matches quotations that have any QUOT_ITEM line whose product name
        // contains the text.
        strWhere.Append(string.IsNullOrEmpty(txtPartNumber.Text.Trim()) ? " " : "" +
                     "  AND EXISTS(SELECT 1 FROM QUOT_ITEM I " +
                     " WHERE I.QUIT_QUOT_NO = Q.QUOT_NO AND QUIT_PROD_NAME LIKE N'%" +
                     FilterSql(txtPartNumber.Text) + "%')");
        strWhere.Append(string.IsNullOrEmpty(txtSales.Text.Trim()) ? " " : " AND E.EMP_NAME LIKE N'%" + FilterSql(txtSales.Text) + "%'");
        // ShowAll must already be set, and BindGrid guarantees this before it calls this method.
        bool bl_All = this.ViewState["ShowAll"].ToString() == "1";
        if (!bl_All)
        {
            // Without the View right, only rows where dbo.GetSRFEmpRel returns a positive value
            // for the current employee are listed.
            strWhere.AppendFormat(" and (dbo.GetSRFEmpRel(SR.SRF_KEY,N'{0}')>0 ) ", UserInfo.EMP_EMP_NO);
        }
        // While hfLoad is "0", the list is limited to the current user's own records and the Sales
        // box is filled with their name.
        if (hfLoad.Value == "0")
        {
            txtSales.Text = UserInfo.EMP_NAME;
            strWhere.AppendFormat(" AND SR.SRF_EMP_NO = N'{0}' ", UserInfo.EMP_EMP_NO);
        }
        return strWhere.ToString();

    }
    /// <summary>
    /// The cached filter and sort are reused, so only the page index changes.
    /// </summary>
    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pager.CurrentPageIndex);
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort(); 
        BindGrid(1);
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // If a row has no checkbox, the loop stops without rebinding the grid.
        foreach (GridViewRow item in this.gvQuotation.Rows)
        {
            CheckBox ckbSelect = (CheckBox)item.FindControl("ckbSelect");
            if (ckbSelect == null)
            {
                return;
            }
            if (ckbSelect.Checked)
            {
                LinkButton lkQuotNo = (LinkButton)item.FindControl("lkQuotNo");
                // Quotations that are already gone are skipped; the rest are deleted with their
                // audit records and logged.
                if (this.quotBl.GetModel(lkQuotNo.Text.Trim()) != null)
                {
                    quotBl.Delete(lkQuotNo.Text);
                    new Lorrolio.CRMS.BLL.FlowAudit.AuditFlowBLL().DeleteAudit(lkQuotNo.Text, (int)ConstantEnum.AuditRelateType.QUOTATION);
                    base.WriteBusinessLog(ConstantEnum.LogClass.QuotDel, lkQuotNo.Text, ConstantEnum.LogEditType.Delete);
                }
            }
        }
        // Rebinding to page 1 also re-enables or disables the delete button from the new rows.
        BindGrid(1);
    }
    protected void ibtnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        ResetSort(); 
        BindGrid(1);
    }
    protected void lkQuotNo_Click(object sender, EventArgs e)
    {
        BindGrid(1);
    }

    protected void gvQuotation_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Only expressions that belong to a grid column are accepted and stored in sortStr.
        if (!IsGridSortExpression(e.SortExpression))
        {
            return;
        }
        foreach (DataControlField dcf in this.gvQuotation.Columns)
        {
            if (dcf.SortExpression == this.hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
            }
            if (dcf.SortExpression == e.SortExpression)
            {
                dcf.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the same column again flips the direction; a new column starts ascending. For
        // example, QUOT_NO clicked twice gives "QUOT_NO DESC ".
        if (this.hfSortField.Value == e.SortExpression)
        {
            this.hfSortDirection.Value = (this.hfSortDirection.Value == "0") ? "1" : "0";
        }
        else
        {
            this.hfSortField.Value = e.SortExpression;
            this.hfSortDirection.Value = "0";
        }

        string Direction = "";
        if (this.hfSortDirection.Value == "1")
        {
            Direction = " DESC ";
        }
        string sortStr = e.SortExpression + Direction;
        this.ViewState["sortStr"] = sortStr;
        BindGrid(1);
    }

    private bool IsGridSortExpression(string expression)
    {
        if (string.IsNullOrEmpty(expression))
        {
            return false;
        }
        foreach (DataControlField dcf in this.gvQuotation.Columns)
        {
            if (dcf.SortExpression == expression)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears the bold header and the stored sort, so BindGrid passes an empty sort string.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField dcf in this.gvQuotation.Columns)
        {
            if (dcf.SortExpression == this.hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        this.hfSortField.Value = "";
        this.hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }
}
