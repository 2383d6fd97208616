/*
 * Lists sales contracts in a paged, sortable grid with search filters, and lets the user open,
 * edit or delete them through modal dialogs. Page_Load sets permissions and button scripts once,
 * then initGrid builds a SQL WHERE fragment, caches it and the sort string in ViewState, and
 * fetches one page through ContractBL.GetList. Search, sort, paging, edit and new events reuse or
 * reset that cached state before calling initGrid again. Row binding reads the UpdateAuth and
 * DelAuth flags, so initGrid must have filled them before any grid bind. Delete removes attachment
 * files first, then the contract and its audit record, and logs each removal.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SalesBehavior;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Entities;
using System.IO;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.FlowAudit;

public partial class SalesBehavior_ContractList_sub : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs on first load only; postbacks rely on the ViewState values and control state
        // kept from here.
        if (!IsPostBack)
        {
           
            AuthorizationReview(ConstantEnum.UserControl.ContractList);

            ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=new&&key=", 750, 770);

            ShowModalDialogClientReturn(btnSearchEMP, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "txtContactSignor|txtContactSignor");

            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ContractList, ConstantEnum.Operate.Add);
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvContractList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ContractList, ConstantEnum.Operate.Delete);
            UIHelper.BindCodesToDdl(ddlContractStatus, "ContractStatus_CD", true);
            InitLanguage();
            // Any query string sets hfLoad to "1", which keeps conditionstr from limiting the list
            // to the current user's own contracts.
            if (Request.QueryString.Count > 0)
            {
                hfLoad.Value = "1";
                // With custkey the customer filter is cached as qryFilter and ShowAll is forced to
                // "1", so the GetSRFEmpRel check is skipped. The update and delete flags are set
                // here because initGrid only computes them while ShowAll is null.
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"];
                    string qryFilter = string.Format(" AND SC_CUST_KEY = N'{0}' ", Method.FilterSql(custkey));
                    ViewState["qryFilter"] = qryFilter;
                    ViewState["ShowAll"] = "1";
                    ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ContractList, ConstantEnum.Operate.Update) ? "1" : "0";
                    ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ContractList, ConstantEnum.Operate.Delete) ? "1" : "0";
                }

            }
            initGrid(1);
        }

    }
    /// <summary>
    /// 初始化查询
    /// </summary>
    private void initGrid(int Index)
    {
        // Audit statuses are synced before every fetch, so the listed audit column reflects the
        // latest flow state.
        UpdateContractStatus();
        int totalCount = 0;
        ContractBL bll = new ContractBL();
        DataTable dt = new DataTable();
        int currentPageSize = PageBase.DefaultPageSize;
        string sqlwhere = "";
        string sortstr = "";
        // A null ShowAll means the permission flags have not been computed yet; btnSearch_Click
        // removes all three to force a fresh check.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ContractList, ConstantEnum.Operate.Update) ? "1" : "0";
            ViewState["DelAuth"] =  Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ContractList, ConstantEnum.Operate.Delete) ? "1" : "0";
            ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.GeneralPerspective, ConstantEnum.Operate.ViewAll) ? "1" : "0";
        }
        if (ViewState["sortStr"] != null)
        {
            sortstr = ViewState["sortStr"].ToString();
        }
        // The cached filter is reused for paging and sorting. Edits to the search boxes therefore
        // take effect only after btnSearch_Click removes strWhere.
        if (ViewState["strWhere"] != null)
        {
            sqlwhere = ViewState["strWhere"].ToString();
        }
        else
        {
            // On first load with rmdType, the filter selects contracts owned by the current user
            // with SC_STATUS=2 that have a payment dated from today up to today plus SR_BEF_DAY
            // days, taken from the SETREMID row the query picks.
            if (Request.QueryString["rmdType"] != null && !IsPostBack)
            {
                sqlwhere = "  and SC_NO" + @" in(select SCP_SC_NO from SALES_CONT_PAY pay where cast(convert(char(8),SCP_PAY_DT,112) as datetime)>='" + Method.FixToDateTime(System.DateTime.Now).ToShortDateString() + "' and "
                             + @" exists(select 1 from SETREMID where SR_ID=6 and  SR_FG=1 and pay.SCP_PAY_DT<= dateadd(day,SETREMID.SR_BEF_DAY,'" + Method.FixToDateTime(DateTime.Now).ToShortDateString() + @"') ) ) " + @" and SC_STATUS=2 and d.SRF_EMP_NO =N'" + UserInfo.EMP_EMP_NO + @"' ";
            }
            else
            {
                sqlwhere = conditionstr();
            }
            // The filter is cached even when it is only " and 1=1 ", so later pages reuse exactly
            // the same condition.
            ViewState["strWhere"] = sqlwhere;
        }
        // GetList returns only the requested page and reports the full match count through
        // totalCount, which drives the pager.
        dt = bll.GetList(Index, sqlwhere, sortstr, ref totalCount, UserInfo.EMP_EMP_NO);
        base.GetMutillanguageDataTable(dt, new string[] { "CDE_CODE_DESCR" });
        gvContractList.DataSource = dt;
        gvContractList.DataBind();
        pageItem.CurrentPageIndex = Index;
        pageItem.PageSize = currentPageSize;
        pageItem.RecordCount = totalCount;
        pageItem.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageItem.RecordCount, pageItem.PageCount);
        // The delete button is enabled according to the rendered chkSelect boxes, so it is
        // evaluated after DataBind.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvContractList, "chkSelect");
    }

    private void InitLanguage()
    {
        this.gvContractList.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_ContractNo");
        this.gvContractList.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_ContractSubject");
        this.gvContractList.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_ContractSignDT");
        this.gvContractList.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_signor");
        this.gvContractList.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_Opportunity_Subject");
        this.gvContractList.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_ContractStatus");
    }

    /// <summary>
    /// Walks every row from GetContracts. When both SC_AUDIT_STATUS and AU_STAT_CD are non-empty
    /// and SC_AUDIT_STATUS parses to 2, AU_STAT_CD is written back as an int through
    /// SetContractAuditStatus. SC_AUDIT_STATUS must be numeric for Convert.ToInt32.
    /// </summary>
    private void UpdateContractStatus()
    {
        ContractBL bll = new ContractBL();
        DataTable dt = bll.GetContracts();

        if (dt != null && dt.Rows.Count > 0)
        {
            AuditBLL audit = new AuditBLL();
            foreach (DataRow dr in dt.Rows)
            {
                string contractNo = dr["SC_NO"].ToString();
                string auditStatus = dr["SC_AUDIT_STATUS"].ToString();
                string SR_STAT_CD = dr["AU_STAT_CD"].ToString();//审批状态
                if (!string.IsNullOrEmpty(auditStatus) && !string.IsNullOrEmpty(SR_STAT_CD))
                {
                    int status = Convert.ToInt32(auditStatus);
                    if (status == 2)
                    {
                        audit.SetContractAuditStatus(contractNo,Method.FixToInt(SR_STAT_CD));
                    }
                }
            }
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {

        // Setting hfLoad to "1" drops the own-contracts restriction in conditionstr once a search
        // is made.
        hfLoad.Value = "1";
        ViewState.Remove("strWhere");
        ResetSort();
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        this.initGrid(1);
        // When exactly one contract matches, btnNew is rewired to open that contract in view mode,
        // using the key text shown in its link.
        if (gvContractList.Rows.Count == 1)
        {
            LinkButton linkBtn = (LinkButton)gvContractList.Rows[0].FindControl("Contract_KEYLink");
            ShowModalDialog(btnNew, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=view&&key=" + linkBtn.Text.Trim(), 750, 770);
        }
    }
    protected void gvContractList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton linkBtn = (LinkButton)e.Row.FindControl("Contract_KEYLink");
            ImageButton ib = (ImageButton)e.Row.FindControl("ibtnEdit");
            CheckBox chk = (CheckBox)e.Row.FindControl("chkSelect");
            Label lblStatus = (Label)e.Row.FindControl("Contact_STATUS");
            Label chancestatus = (Label)e.Row.FindControl("chanceStatus");
            Label Contract_AuditStatus = (Label)e.Row.FindControl("Contract_AuditStatus");

            // These flags come from ViewState set in Page_Load or initGrid; binding without them
            // would fail on ToString.
            bool updateauth = ViewState["UpdateAuth"].ToString() == "1";
            bool deleteauth = ViewState["DelAuth"].ToString() == "1";
            // Editing is disabled for contracts in status 终止, 完成签约 or 生效, for users without update
            // rights, and when chanceStatus is "2".
            if (lblStatus.Text.Trim() == ((int)ConstantEnum.ContractStatus.终止).ToString() || lblStatus.Text.Trim() == ((int)ConstantEnum.ContractStatus.完成签约).ToString() || lblStatus.Text.Trim() == ((int)ConstantEnum.ContractStatus.生效).ToString() || !updateauth || chancestatus.Text.Trim() == "2")
            {

                ib.Enabled = false;
                ib.ImageUrl = "../images/disedit.png";
            }
            else
            {
                // Editable rows are still locked when the audit status is PASS or BACK; otherwise
                // the edit icon opens the contract in edit mode.
                if (Contract_AuditStatus.Text == ((int)ConstantEnum.SRF_AUDIT_STATUS.PASS).ToString() || Contract_AuditStatus.Text == ((int)ConstantEnum.SRF_AUDIT_STATUS.BACK).ToString())
                {
                    ib.Enabled = false;
                    ib.ImageUrl = "../images/disedit.png";
                }
                else
                    ShowModalDialog2(ib, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=edit&&key=" + linkBtn.Text.Trim(), 750, 770);
            }
            // Selection for delete is blocked for 完成签约 and 生效 contracts, for users without delete
            // rights, and when the audit status is PASS. A 终止 contract therefore stays selectable.
            if (lblStatus.Text.Trim() == ((int)ConstantEnum.ContractStatus.完成签约).ToString() || lblStatus.Text.Trim() == ((int)ConstantEnum.ContractStatus.生效).ToString() || !deleteauth)
            {
                chk.Enabled = false;
            }
            else if (Contract_AuditStatus.Text == ((int)ConstantEnum.SRF_AUDIT_STATUS.PASS).ToString()) //审批通过
            {
                chk.Enabled = false;
            }

            ShowModalDialog2(linkBtn, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractInfo.aspx?op=view&&key=" + linkBtn.Text.Trim(), 750, 770);
        }
    }
    /// <summary>
    /// Builds the WHERE fragment that is appended to GetList's query. The leading " and 1=1 " lets
    /// every later clause start with " and ". The aliases a, c and d refer to tables in that query.
    /// </summary>
    private string conditionstr()
    {
        StringBuilder sqlwhere = new StringBuilder();
        sqlwhere.Append(" and 1=1 ");
        if (ViewState["qryFilter"] != null)
        {
            sqlwhere.Append(ViewState["qryFilter"].ToString());
        }
        if (txtContractNO.Text.Trim() != "")
        {
            sqlwhere.Append(" and a.SC_NO like N'%" + Method.FilterSql(txtContractNO.Text.Trim()) + "%'");
        }
        // Index 0 is treated as the "no status" choice and adds no condition.
        if (ddlContractStatus.SelectedIndex != 0)
        {
            sqlwhere.Append(" and SC_STATUS=" + Method.FixToInt(ddlContractStatus.SelectedValue));
        }

        if (txtContactSignor.Text != "")
        {
            sqlwhere.Append(" and c.EMP_NAME like N'%" + Method.FilterSql(txtContactSignor.Text.Trim()) + "%'");
        }
        // Both bounds are inclusive days. A start day D gives >= D, and the matching end clause
        // below uses AddDays(1) with <, so an end day D gives < D+1 and covers all of day D.
        if (txtExpiryStart.Text.Trim() != "")
        {
            sqlwhere.Append(" and SC_EFFE_DT>='" + Method.FixToDateTime(txtExpiryStart.Text.Trim()).ToShortDateString() + "'");
        }
        if (txtExpiryEnd.Text.Trim() != "")
        {
            sqlwhere.Append(" and SC_EFFE_DT<'" + Method.FixToDateTime(txtExpiryEnd.Text.Trim()).AddDays(1).ToString(DateTimeEx.DATETIME_SHORT_FORMART) + "'");
        }
        if (MinefectDate.Text.Trim() != "")
        {
            sqlwhere.Append(" and SC_SIGNED_DT>='" + Method.FixToDateTime(MinefectDate.Text.Trim()).ToShortDateString() + "'");
        }
        if (MaxefectDate.Text.Trim() != "")
        {
            sqlwhere.Append(" and SC_SIGNED_DT<'" + Method.FixToDateTime(MaxefectDate.Text.Trim()).AddDays(1).ToString(DateTimeEx.DATETIME_SHORT_FORMART) + "'");
        }
        // hfLoad stays "0" only until a search is run or a query string is present; until then the
        // list shows just the current user's contracts.
        if (hfLoad.Value == "0")
        {
            sqlwhere.Append(" and d.SRF_EMP_NO=N'" + UserInfo.EMP_EMP_NO + "'");
        }

        // Users without the view-all right see only rows for which GetSRFEmpRel reports a relation
        // to them.
        bool showAll = ViewState["ShowAll"].ToString() == "1";
        if (!showAll)
        {

            sqlwhere.AppendFormat(" and dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0  ", UserInfo.EMP_EMP_NO);
        }

        return sqlwhere.ToString();
    }
    /// <summary>
    /// 点击修改   GRID行重新初始化
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // The sort is reset because a returning edit dialog reloads page 1 in default order.
        ResetSort();
        this.initGrid(1);
    }
    protected void pageItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The cached filter and sort are reused, so only the page changes.
        pageItem.CurrentPageIndex = e.NewPageIndex;
        initGrid(e.NewPageIndex);
    }
    /// <summary>
    /// Each checked row is deleted in grid order. The first checked contract in SUCCEED status
    /// shows a warning and stops the loop, so rows before it stay deleted and rows after it are
    /// left untouched.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        for (int i = 0; i < gvContractList.Rows.Count; i++)
        {
            GridViewRow dgItem = gvContractList.Rows[i];

            LinkButton delLinkBtn = (LinkButton)dgItem.FindControl("Contract_KEYLink");
            CheckBox chk = (CheckBox)dgItem.FindControl("chkSelect");

            ContractBL bll = new ContractBL();

            if (chk != null && chk.Checked)
            {

                Lorrolio.CRMS.Entities.SalesBehavior.Contract ct = bll.GetModel(delLinkBtn.Text.Trim());
                if (ct != null)
                {
                    if (ct.SC_STATUS == (int)ConstantEnum.ContractStatus.SUCCEED)
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                        break;
                    }
                    // The contract, its audit record and the log entry are removed only when
                    // attachment file deletion reports success.
                    if (DeleteContractAttachmentFile(delLinkBtn.Text.Trim()))
                    {
                        bll.Del(delLinkBtn.Text.Trim());

                        AuditFlowBLL audit = new AuditFlowBLL();
                        audit.DeleteAudit(delLinkBtn.Text.Trim(),(int)ConstantEnum.AuditType.SalesBehavior_Contact);

                        WriteBusinessLog(ConstantEnum.LogClass.SalesBehavior_Contact, delLinkBtn.Text.Trim(), ConstantEnum.LogEditType.Delete);
                    }
                }
            }
        }
        this.initGrid(1);
    }

    /// <summary>
    /// Deletes the physical files listed for the contract under UploadMapPath and skips paths that
    /// no longer exist. Any exception returns false, so the caller keeps the contract, although
    /// files removed before the exception stay removed.
    /// </summary>
    private bool DeleteContractAttachmentFile(string ContractNo)
    {
        try
        {
            AttachmentBl bll = new AttachmentBl();
            DataTable dt = bll.GetItems(ContractNo, (int)ConstantEnum.ATTACH_SELFTYPE.SalesBehaviorContact);
            string filePath = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                filePath = UploadMapPath + @"/" + dt.Rows[i]["AT_FILE_URL"].ToString();
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        initGrid(1);
    }
    protected void Contract_KEYLink_Click(object sender, EventArgs e)
    {
        initGrid(1);
    }

    /// <summary>
    /// Sort expressions not found on any column are ignored. Clicking the same field toggles
    /// hfSortDirection between "0" and "1", and a new field starts at "0". For example, clicking a
    /// column with expression SC_NO twice yields "SC_NO DESC ".
    /// </summary>
    protected void gvContractList_Sorting(object sender, GridViewSortEventArgs e)
    {
        bool knownField = false;
        foreach (DataControlField dc in gvContractList.Columns)
        {
            if (!string.IsNullOrEmpty(dc.SortExpression) && dc.SortExpression == e.SortExpression)
            {
                knownField = true;
                break;
            }
        }
        if (!knownField)
        {
            return;
        }
        foreach (DataControlField dc in gvContractList.Columns)
        {
            // The previously sorted header is un-bolded before the new one is bolded, so only one
            // header is bold at a time.
            if (dc.SortExpression == hfSortField.Value)
            {
                dc.HeaderStyle.Font.Bold = false;
            }
            if (dc.SortExpression == e.SortExpression)
            {
                dc.HeaderStyle.Font.Bold = true;
            }
        }
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string sortDirection = "";
        if (hfSortDirection.Value == "1")
        {
            sortDirection = " DESC ";
        }
        string sortstr = hfSortField.Value + sortDirection;
        // The sort string is cached for paging, and the list returns to page 1 because the order
        // changed.
        ViewState["sortStr"] = sortstr;
        initGrid(1);

    }
    /// <summary>
    /// Un-bolds the current sort header and clears the sort state; an empty sortStr makes initGrid
    /// pass an empty sort string to GetList.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField dc in gvContractList.Columns)
        {
            if (dc.SortExpression == hfSortField.Value)
            {
                dc.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
    }
}
