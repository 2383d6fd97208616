/*
 * Shows customer requirement records in a paged, sortable grid, filtered by a saved custom query,
 * a customer key from the query string, or a reminder mode. Page_Load rebuilds the saved-query
 * controls on every request, and on first load it sets permissions and dialog scripts and does the
 * first bind. Each event handler ends in Initgrid, which builds a SQL condition, caches it in
 * ViewState "strWhere", fetches one page through the business object and binds gvrequ and the
 * pager. ViewState holds the permission flags, filter and sort strings, while hidden fields carry
 * load, search and sort state through the browser. gvrequ_RowDataBound reads those flags for each
 * row, so they must be set before any bind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using bll = Lorrolio.CRMS.BLL;
using Entities = Lorrolio.CRMS.Entities;

public partial class SalesBehavior_CustomerRequirementList : PageBase
{
    /// <summary>
    /// Business object used to build the search condition, fetch list pages, load a single record
    /// and delete records.
    /// </summary>
    private bll.SalesBehavior.SalesCustQuestionBL bll = new bll.SalesBehavior.SalesCustQuestionBL();
    public int ModuleID = (int)ConstantEnum.UserControl.CUST_QUEST;
    /// <summary>
    /// Reminder-mode flag kept in ViewState, false until set. While true, Initgrid queries even
    /// when no saved-query details exist.
    /// </summary>
    protected bool fromFg
    {
        get
        {
            if (this.ViewState["FromFg"] == null)
            {
                return false;
            }
            else
                return Convert.ToBoolean(this.ViewState["FromFg"]);
        }
        set { this.ViewState["FromFg"] = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

        // This runs on postbacks too, so the generated search controls exist again before the
        // event handlers read their values.
        InitializePageRelatedCustomSearch(ModuleID, this.drpAllSearch);
        BindSearchControl();

        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();

            if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }

            // Cleared here so that advanced search later starts with no remembered saved-query
            // selection.
            SearchSelectedValue = null;
            this.AuthorizationReview(ConstantEnum.UserControl.CUST_QUEST);
            Reset1.Attributes.Add("onclick", "Clear()");
            InitMutilLanguage();
            PageBase.ShowModalDialog2(btnNew, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=new&scqKey=", 720, 660, true);
            PageBase.ShowModalDialog2(btnNewUp, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=new&scqKey=", 720, 660, true);
            // The onclick returns the result of ShowConfirm, given the grid's client id and two
            // localized messages, so a false result cancels the delete postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('" + gvrequ.ClientID + "','"
                + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','"
                + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('" + gvrequ.ClientID + "','"
                + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','"
                + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            // The top and bottom copies of each button share one permission check.
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_QUEST, ConstantEnum.Operate.New);
            btnNewUp.Visible = btnNew.Visible;
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_QUEST, ConstantEnum.Operate.Delete);
            btnDeleteUp.Visible = btnDelete.Visible;
            hfLoad.Value = "1";
            // Any query-string parameter sets hfLoad, but only custkey adds a filter.
            if (Request.QueryString.Count > 0)
            {
                hfLoad.Value = "1";
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"];
                    // Single quotes are doubled inside the N'...' literal, so custkey A'B becomes
                    // SCQ_CUST_KEY = N'A''B'.
                    string qryFilter = string.Format(" AND SCQ_CUST_KEY = N'{0}' ", custkey.Replace("'", "''"));
                    this.ViewState["qryFilter"] = qryFilter;
                    // ShowAll is set from the user's rights here, so the customer view keeps the
                    // GetSRFEmpRel restriction in BrindWhere for users without the show-all right.
                    this.ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CRM_STAFF_AFFAIR, ConstantEnum.Operate.Show) ? "1" : "0";
                    // The edit and delete flags are set with ShowAll, so Initgrid's null check on
                    // ShowAll skips recomputing them.
                    this.ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_QUEST, ConstantEnum.Operate.Edit) ? "1" : "0";
                    this.ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_QUEST, ConstantEnum.Operate.Delete) ? "1" : "0";
                }
            }
            else
            {
                DateTime firstDate = DateTimeEx.GetFirstofMonthDate(DateTime.Now);
            }


            Initgrid(1);
        }
        // Handlers added in code are not kept between requests, so they are attached on every load
        // for postback events to fire.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        this.btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.ADVANCE_QUERY);
    }
    /// <summary>
    /// 界面初始化国际化
    /// </summary>
    private void InitMutilLanguage()
    {
        // Headers are set by column position, so reordering the grid columns in markup would put
        // these labels on the wrong columns.
        this.gvrequ.Columns[3].HeaderText = base.GetMutillanguage("SalesBehavior_lblSubject");
        this.gvrequ.Columns[4].HeaderText = base.GetMutillanguage("SalesBehavior_lblCustName");
        this.gvrequ.Columns[5].HeaderText = base.GetMutillanguage("SalesBehavior_UrgencyLevel");
        this.gvrequ.Columns[6].HeaderText = base.GetMutillanguage("SalesBehavior_FinalSolutionTime");
        this.gvrequ.Columns[7].HeaderText = base.GetMutillanguage("SalesBehavior_lblrecorder");
        this.gvrequ.Columns[8].HeaderText = base.GetMutillanguage("SalesBehavior_Status");
    }

    #region 高级查询
    /// <summary>
    /// Rebinds the saved-query list, restores the remembered selection and regenerates its
    /// controls. It then searches, and because the sender is btnAdvancedSearch, btSearch_Click
    /// keeps Session "ListResult".
    /// </summary>
    void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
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
        btSearch_Click(sender, e);

        // With no saved query selected, the generated search controls are removed after the
        // search.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }

    }

    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btSearch_Click(sender, e);
    }
    private void BindSearchControl()
    {
        // A value that FixToInt turns into 0 means no saved query, so no controls are generated.
        int UQId = Method.FixToInt(drpAllSearch.SelectedValue);
        if (UQId.Equals(0)) return;
        Entities.UserQuery uq = new bll.CustomSearch.UserQueryBL().GetUserQuery(UQId, ModuleID, false);
        if (uq != null)
        {
            uq.EMP_NO = UserInfo.EMP_EMP_NO;
            this.GeneralSearchControl1.GenerateTable(uq);
        }
    }

    /// <summary>
    /// Joins the condition pieces in a fixed order: the customer filter, the own-records filter
    /// when hfLoad is "0", the relationship check when the user lacks show-all, then the saved
    /// query's where string. Each piece starts with AND, so the result is appended to a base
    /// condition. Example: custkey C1 without show-all gives " AND SCQ_CUST_KEY = N'C1'  and
    /// (dbo.GetSRFEmpRel(SR.SRF_KEY,N'&lt;emp&gt;')&gt;0 ) ".
    /// </summary>
    private string BrindWhere(Entities.UserQuery uq)
    {
        StringBuilder sb = new StringBuilder();
        if (this.ViewState["qryFilter"] != null)
        {
            sb.Append(this.ViewState["qryFilter"].ToString());
        }
        if (hfLoad.Value == "0")
        {
            sb.AppendFormat(" and SR.SRF_EMP_NO=N'" + UserInfo.EMP_EMP_NO + "'");
        }

        // ViewState "ShowAll" must already be set. Initgrid sets it before it calls this method.
        bool isShowAll = this.ViewState["ShowAll"].ToString() == "1";
        if (!isShowAll)
        {
            sb.AppendFormat(" and (dbo.GetSRFEmpRel(SR.SRF_KEY,N'{0}')>0 ) ", UserInfo.EMP_EMP_NO);
        }
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            sb.Append(uq.UQ_WhereString);
        }

        return sb.ToString();
    }

    #endregion


    #region 页面方法

    void Initgrid(int pageIndex)
    {
        int recordCount = 0;
        int searchid = Method.FixToInt(drpAllSearch.SelectedValue);
        Entities.UserQuery uq = new Entities.UserQuery();
        // Details left in Session by an earlier search take precedence over what the generated
        // controls currently hold.
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<Entities.UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }
        // uq goes through GetCondition before BrindWhere reads its UQ_WhereString.
        bll.GetCondition(uq, ModuleID);

        string sortStr = "";
        // Permissions are computed here only when no earlier step (custkey load or btSearch_Click)
        // stored them.
        if (this.ViewState["ShowAll"] == null)
        {
            this.ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_QUEST, ConstantEnum.Operate.Edit) ? "1" : "0";
            this.ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_QUEST, ConstantEnum.Operate.Delete) ? "1" : "0";
            this.ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CRM_STAFF_AFFAIR, ConstantEnum.Operate.Show) ? "1" : "0";
        }
        if (this.ViewState["sortStr"] != null)
            sortStr = this.ViewState["sortStr"].ToString();

        string strWhere = "";
        // A cached condition is reused for paging, sorting, deleting and row links. btSearch_Click
        // removes it to force a rebuild.
        if (this.ViewState["strWhere"] != null)
        {
            strWhere = this.ViewState["strWhere"].ToString();
        }
        else
        {
            // Reminder mode applies only on first load with rmdType present. It selects status-0
            // questions that have a last deal date and an enabled SETREMID row with SR_ID 5 whose
            // date window has opened. It also requires the current employee's SR row to have
            // status 0 and the question to have no result date. Example: SR_BEF_DAY 3 and a last
            // deal date three days ahead give today, which is before tomorrow, so the row matches.
            if (Request["rmdType"] != null && !IsPostBack)
            {
                strWhere += " and SCQ_QUEST_STATUS_CD=0 and  SCQ_LAST_DEAL_DT is not null and SCQ_LAST_DEAL_DT<>''  ";
                strWhere += " and  exists(select 1 from SETREMID where SR_ID=5 and  SR_FG=1 and dateadd(day,-SETREMID.SR_BEF_DAY,q.SCQ_LAST_DEAL_DT) <'" + DateTime.Now.AddDays(1).ToString(DateTimeEx.DATETIME_SHORT_FORMART) + "')";
                strWhere += " and  SR.SRF_EMP_NO='" + UserInfo.EMP_EMP_NO + "' and SR.SRF_STATUS =0 and isnull(SCQ_RESULT_DT,'')=''";
                // Kept in ViewState so later paging and sorting still query in reminder mode
                // without search details.
                fromFg = true;
            }
            else
            {
                strWhere = BrindWhere(uq);
            }
            this.ViewState["strWhere"] = strWhere;
        }
        DataTable resultTb = new DataTable();
        bool isSearched = false;
        // A search counts only when query details exist. Otherwise the generated controls are
        // cleared.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            isSearched = true;
        }
        else
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
        // Without reminder mode or search details, an empty table with recordCount 0 is bound, so
        // a plain first load shows an empty grid.
        if (fromFg || isSearched)
        {
            // If the condition fails the length check, the method returns before binding and the
            // grid keeps its previous rows.
            if (!base.ConditionLengthIsValid(strWhere))
            {
                return;
            }
            resultTb = bll.GetList(pageIndex, strWhere, sortStr, out recordCount, UserInfo.EMP_EMP_NO);
        }
        
        gvrequ.PageSize = UIHelper.DefaultPageSize;
        gvrequ.DataSource = resultTb;
        // Stored before DataBind because gvrequ_RowDataBound reads it to detect a single search
        // result.
        this.ViewState["recordCount"] = recordCount;
        gvrequ.DataBind();
        // The delete buttons are enabled only when the grid check passes and the user holds the
        // delete right.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvrequ, "chbSelect") && Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_QUEST, ConstantEnum.Operate.Delete);
        btnDeleteUp.Enabled = btnDelete.Enabled;
        pagerQuestion.CurrentPageIndex = pageIndex;
        pagerQuestion.PageSize = UIHelper.DefaultPageSize;
        pagerQuestion.RecordCount = recordCount;
        // The paging text is formatted with the record count and the page count.
        pagerQuestion.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pagerQuestion.RecordCount, pagerQuestion.PageCount);
    }

    #endregion

    #region 事件方法

    protected void gvrequ_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            KYImageButton editbt = (KYImageButton)e.Row.FindControl("editbt");
            CheckBox chbSelect = e.Row.FindControl("chbSelect") as CheckBox;
            Label lblKey = e.Row.FindControl("lblKey") as Label;
            Label lblStatus = e.Row.FindControl("lblStatus") as Label;
            Label lblSRStatus = e.Row.FindControl("lblSRStatus") as Label;
            Label lblRel = e.Row.FindControl("lblRel") as Label;
            // These three flags are set by Initgrid or btSearch_Click before any bind.
            bool isUpdate = this.ViewState["UpdateAuth"].ToString() == "1";
            bool isDel = this.ViewState["DelAuth"].ToString() == "1";
            bool isShowAll = this.ViewState["ShowAll"].ToString() == "1";
            if (editbt != null)
            {
                // Editing opens the dialog only with the edit right, a question status of 0 and an
                // SR status of "0". Otherwise the button is greyed out and disabled.
                if (isUpdate && Method.FixToInt(lblStatus.Text) == 0 && lblSRStatus.Text == "0")
                {
                    PageBase.ShowModalDialog2(editbt, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=edit&scqKey=" + lblKey.Text, 720, 660, true);
                }
                else
                {
                    editbt.ImageUrl = "~/images/disedit.png";
                    editbt.Enabled = false;
                }
                // Rows with status 1 cannot be selected. btnDelete_Click also stops when it meets
                // a status-1 record.
                if (!isDel || Method.FixToInt(lblStatus.Text) == 1)
                {
                    chbSelect.Enabled = false;
                }
            }

            LinkButton lbtn = (LinkButton)e.Row.FindControl("lbnTitle");

            if (lbtn != null)
            {
                // Right after a search that returned exactly one record, the title also gets
                // ShowModalDialog. IsSearch is removed here, so only that row gets it.
                if (this.ViewState["IsSearch"] != null && this.ViewState["IsSearch"].ToString() == "1" && this.ViewState["recordCount"] != null && Method.FixToInt(this.ViewState["recordCount"]) == 1)
                {
                    PageBase.ShowModalDialog(lbtn, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=view&scqKey=" + lblKey.Text, 720, 660, false);
                    this.ViewState.Remove("IsSearch");
                }
                PageBase.ShowModalDialog2(lbtn, "SalesBehavior_CustReqireManage", "SalesBehavior/RequirementInfo.aspx?op=view&scqKey=" + lblKey.Text, 720, 660, true);
                
            }

            LinkButton lbtnCustName = e.Row.FindControl("lbnCustName") as LinkButton;
            Label custKeyLabel = e.Row.FindControl("lblCustKey") as Label;
            // Without show-all and with relation "0", the customer name is shown as plain,
            // disabled text instead of a link to the customer dialog.
            if (!isShowAll && lblRel.Text.Trim() == "0")
            {
                lbtnCustName.Enabled = false;
                lbtnCustName.Text = HtmlEcodeToText(lbtnCustName.Text);
            }
            else
            {
                PageBase.ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + custKeyLabel.Text, 928, 712, true);
            }
        }
    }
    /// <summary>
    /// 分页
    /// </summary>
    protected void pagerQuestion_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // If no search button was used, the saved-query controls are regenerated so their details
        // feed Initgrid.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        pagerQuestion.CurrentPageIndex = e.NewPageIndex;
        Initgrid(pagerQuestion.CurrentPageIndex);
    }

    /// <summary>
    /// 新增
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        // Sorting is cleared and the grid returns to page 1, reusing the cached condition.
        ResetSort();
        Initgrid(1);
    }

    /// <summary>
    /// 修改
    /// </summary>
    protected void editbt_Click(object sender, ImageClickEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        Initgrid(1);
    }


   

    #region "查询条件切换使查询条件取不到值的问题，使用Hidden来记录是否是显示隐藏的查询条件"
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // Keeps "0" and turns any other value, including empty, into "1".
        if (hiddisplay.Value == "0")
            hiddisplay.Value = "0";
        else
            hiddisplay.Value = "1";
        bool searchNew = true;
        // Only btnAdvancedSearch keeps Session "ListResult". Every other sender starts a new
        // search and drops it.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null
                && btn.ID == "btnAdvancedSearch")
            {
                searchNew = false;
            }
        }
        if (searchNew)
        {
            Session.Remove("ListResult");
        }
        // With no saved query selected, reminder mode ends.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            fromFg = false;
        }
        hfLoad.Value = "1";
        this.ViewState["IsSearch"] = "1";
        // These keys are removed so Initgrid rebuilds the condition and the flags are recomputed
        // with current rights.
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("UpdateAuth");
        this.ViewState.Remove("DelAuth");
        this.ViewState.Remove("ShowAll");
        ResetSort();
        this.ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_QUEST, ConstantEnum.Operate.Edit) ? "1" : "0";
        this.ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_QUEST, ConstantEnum.Operate.Delete) ? "1" : "0";
        this.ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CRM_STAFF_AFFAIR, ConstantEnum.Operate.Show) ? "1" : "0";
        // Marks that a search button was used, which ValidateIsSearch reports to the other
        // handlers.
        hfIsSearch.Value = "1";
        Initgrid(1);
        // Removed after the bind, so only this bind sees IsSearch.
        this.ViewState.Remove("IsSearch");
    }
    #endregion
    /// <summary>
    /// 删除
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        DataTable attachmentDT;
        bll.SystemSetting.AttachmentBl attachMentBll = new bll.SystemSetting.AttachmentBl();
        // Checked rows are deleted one by one. The loop stops at the first status-1 record, failed
        // delete or file error, and records deleted before that stay deleted.
        foreach (GridViewRow dr in gvrequ.Rows)
        {
            CheckBox cb = (CheckBox)dr.FindControl("chbSelect");
            if (cb != null)
            {
                if (cb.Checked)
                {
                    string custKey = ((Label)dr.FindControl("lblKey")).Text;
                    var model = bll.GetModel(custKey);
                    if (model != null)
                    {
                        if (model.SCQ_QUEST_STATUS_CD == 1)
                        {
                            DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                            break;
                        }

                        // Attachment rows are read before the record is deleted, and their files
                        // are removed only when Delete returns true.
                        attachmentDT = attachMentBll.GetItems(custKey, 1);

                        if (bll.Delete(custKey))
                        {
                            WriteBusinessLog(ConstantEnum.LogClass.SalesCustQuestion,
                                             custKey, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);

                            try
                            {
                                foreach (DataRow item in attachmentDT.Rows)
                                {
                                    // Each file path is UploadMapPath, a slash and AT_FILE_URL.
                                    // Files that do not exist are skipped.
                                    if (File.Exists(UploadMapPath + "/" + item["AT_FILE_URL"].ToString()))
                                    {
                                        File.Delete(UploadMapPath + "/" + item["AT_FILE_URL"].ToString());
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                LogHelper.WriteExceptionLog(ex);
                                // After logging, the remaining checked rows are not processed.
                                break;
                            }
                        }
                        else
                        {
                            DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                            break;
                        }
                    }
                }
            }
        }
        // This runs after the row loop, so the grid is rebound once.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        Initgrid(pagerQuestion.CurrentPageIndex);
    }

    protected void btnrecorder_Click(object sender, ImageClickEventArgs e)
    {
        // Removes the employee left in Session "SearchEmp".
        if (Session["SearchEmp"] != null)
        {
            Entities.SystemSetting.EMPLOYEE emp = (Entities.SystemSetting.EMPLOYEE)Session["SearchEmp"];
            Session.Remove("SearchEmp");
        }
    }

    /// <summary>
    /// 排序
    /// </summary>
    protected void gvrequ_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Only expressions that match a grid column reach sortStr. Anything else is ignored.
        if (!IsGridSortExpression(e.SortExpression))
        {
            return;
        }
        foreach (DataControlField item in gvrequ.Columns)
        {
            if (item.SortExpression == this.hfSortField.Value)
            {
                item.HeaderStyle.Font.Bold = false;
            }
            if (item.SortExpression == e.SortExpression)
            {
                item.HeaderStyle.Font.Bold = true;
            }

        }
        // Clicking the same field toggles the direction, and a new field starts ascending ("0").
        // Example: clicking Status twice gives "Status DESC".
        if (this.hfSortField.Value == e.SortExpression)
        {
            this.hfSortDirection.Value = (this.hfSortDirection.Value == "0" ? "1" : "0");
        }
        else
        {
            this.hfSortField.Value = e.SortExpression;
            this.hfSortDirection.Value = "0";
        }
        {
            string desc = "";
            if (this.hfSortDirection.Value == "1")
                desc = " DESC ";
            string sortStr = this.hfSortField.Value + desc;
            this.ViewState["sortStr"] = sortStr;
            if (!ValidateIsSearch())
            {
                BindSearchControl();
            }
            // A new sort returns to page 1 and reuses the cached condition.
            Initgrid(1);
        }
    }

    private bool IsGridSortExpression(string sortExpression)
    {
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        foreach (DataControlField item in gvrequ.Columns)
        {
            if (item.SortExpression == sortExpression)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unbolds the current sort column, then clears the field, the direction and ViewState
    /// "sortStr".
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField item in gvrequ.Columns)
        {
            if (item.SortExpression == this.hfSortField.Value)
            {
                item.HeaderStyle.Font.Bold = false;
                break;
            }

        }
        this.hfSortField.Value = "";
        this.hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }

    protected void SearchBtn_Click(object sender, EventArgs e)
    {
        // Removes the customer left in Session "SearchCust".
        if (Session["SearchCust"] != null)   //客户
        {
            Entities.CustomerResource.Cust cust = (Entities.CustomerResource.Cust)Session["SearchCust"];
            Session.Remove("SearchCust");
        }
    }
    protected void lbnTitle_Click(object sender, EventArgs e)
    {
        // Same rebuild as the other handlers: regenerate controls when no search button was used,
        // then bind page 1.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        Initgrid(1);
    }
    protected void lbnCustName_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        Initgrid(1);
    }

    #endregion
    /// <summary>
    /// 判断是否是查询按钮进行查询
    /// </summary>
    /// <returns></returns>
    private bool ValidateIsSearch()
    {
        // Only btSearch_Click sets hfIsSearch to "1" in this class.
        if (hfIsSearch.Value=="1")
        {
            return true;
        }
        return false;
    }
}
