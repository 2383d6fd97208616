/*
 * Lists track-and-contact records in a paged, sortable grid with search filters, row dialogs and
 * bulk delete. It has two entry modes. With a query string, as on a customer detail page, a
 * custkey filter is pinned and every record is shown. Without one, the first query defaults to
 * this month and to the logged-in salesman. InitGrid is the single binding path, and it caches the
 * WHERE clause, sort string and permission flags in ViewState. Search clears the cached clause and
 * flags so that InitGrid rebuilds them. Sorting keeps its state in the hidden fields hfSortField
 * and hfSortDirection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;

public partial class SalesBehavior_TrackAndContactList_sub : PageBase
{
    TrackContact trackBLL = new TrackContact();
    TrackContactData Model = new TrackContactData();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // "1" marks a plain entry, where InitGrid adds the own-salesman default to the first
            // query; the query-string mode and btSearch_Click set it to "0".
            this.ViewState["IsPostBacktrack"] = "1";
            AuthorizationReview(ConstantEnum.UserControl.TRACK_AND_CONTACT); //權限檢查
                                                                             //多語言 
            InitMutilLanguage();
            btnNew.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_AND_CONTACT, ConstantEnum.Operate.Add);
            btnDelete.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_AND_CONTACT, ConstantEnum.Operate.Delete);
            btnDelete.Attributes["onclick"] = string.Format("return ShowConfirm('{0}','{1}','{2}')",
                        "gvTrackAndContactList",
                        GetMutillanguageForScript("COMMON_Message_Delete_Confirm"),
                        GetMutillanguageForScript("COMMON_Message_Delete_Warn"));
            // Any query string switches modes, even one without custkey; then qryFilter and
            // ShowAll stay unset and the date boxes stay empty.
            if (Request.QueryString.Count > 0)//客户详细信息页面适用
            {
                this.ViewState["IsPostBacktrack"] = "0";
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"].ToString();
                    //新建
                    ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_4", "SalesBehavior/Track_ContactInfo.aspx?op=new&custkey=" + custkey, 650, 410, true);
                    //Where條件
                    string qryFilter = string.Format(" AND b.CUST_KEY = N'{0}' ", custkey.Replace("'", "''"));
                    // ConditionStr adds this filter to every WHERE clause; single quotes in
                    // custkey are doubled before it is embedded.
                    this.ViewState["qryFilter"] = qryFilter;
                    //是否只有自己数据
                    this.ViewState["ShowAll"] = "1";
                    //是否可修改
                    this.ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_AND_CONTACT, ConstantEnum.Operate.Update) ? "1" : "0";
                    //是否可删除
                    this.ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_AND_CONTACT, ConstantEnum.Operate.Delete) ? "1" : "0";
                }
            }
            else
            {
                // The default range runs from the first of the current month to today;
                // ConditionStr moves the end bound a day later, so today's records are included.
                txtContactDate.Text = DateTimeEx.GetFirstofMonthDate(DateTime.Now).ToShortDateString();
                contactendtime.Text = DateTime.Now.ToShortDateString();
            }
            InitGrid(1);

        }
    }

    #region 多语言翻译
    /// <summary>
    /// 多语言初始化
    /// </summary>
    private void InitMutilLanguage()
    {
        // Headers are set by fixed column position, 3 to 9; reordering the grid's columns means
        // updating these indexes.
        gvTrackAndContactList.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_VisitSubject");
        gvTrackAndContactList.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_lblVisitor");
        gvTrackAndContactList.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_lblVisitDate");
        gvTrackAndContactList.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_Visittype");
        gvTrackAndContactList.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_lblNextAction");
        gvTrackAndContactList.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_lblActionDate");
        gvTrackAndContactList.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_lblSalesman");
    }
    #endregion

    /// <summary>
    /// 绑定表格数据。
    /// </summary>
    private void InitGrid(int currentindex)
    {
        DataTable dtResult = new DataTable();
        // The flags are worked out only when ShowAll is missing, that is on a plain first load or
        // after btSearch_Click removes them; the query-string mode sets them in Page_Load instead.
        if (this.ViewState["ShowAll"] == null)
        {
            this.ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_AND_CONTACT, ConstantEnum.Operate.Update) ? "1" : "0";
            this.ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TRACK_AND_CONTACT, ConstantEnum.Operate.Delete) ? "1" : "0";
            // ShowAll comes from the Search right on USERINFODEFINE, not from the
            // track-and-contact control.
            this.ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.USERINFODEFINE, ConstantEnum.Operate.Search) ? "1" : "0";
        }
        int totalnum;
        string sortStr = "";
        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }
        string strwhere = "";
        //第一次进入该页面，默认查询
        if (this.ViewState["strWhere"] != null)
        {
            // The cached clause is reused for paging, sorting, deleting and refreshing, so filter
            // boxes changed without pressing Search take no effect.
            strwhere = this.ViewState["strWhere"].ToString();
        }
        else
        {
            // ConditionStr reads ViewState["ShowAll"], so the flag block above has to run first.
            strwhere = ConditionStr();
            //拜访记录默认登录人
            if (this.ViewState["IsPostBacktrack"].ToString() == "1")
            {
                //默认选择自己的客户数据
                //哪个人的数据
                txtSalesman.Text = UserInfo.EMP_NAME;
                // This applies only on a plain first entry; the salesman box also gets the user's
                // name, so a later Search still filters by that name until it is cleared.
                strwhere += " and d.SRF_EMP_NO=N'" + UserInfo.EMP_EMP_NO + "'";
            }
            //默认查询数据
            this.ViewState["strWhere"] = strwhere;
        }
        // Returns only the rows of page currentindex, with the total row count in totalnum for the
        // pager.
        dtResult = trackBLL.InitGridList(strwhere, sortStr, currentindex, out totalnum, UserInfo.EMP_EMP_NO);
        //多语言
        GetMutillanguageDataTable(dtResult, "SL_LEAD_TYPE_CDText", "SL_NEXT_ACT_TYPText");
        gvTrackAndContactList.DataSource = dtResult;
        gvTrackAndContactList.DataBind();

        pageUser.CurrentPageIndex = currentindex;
        pageUser.PageSize = DefaultPageSize;
        pageUser.RecordCount = totalnum;
        // Fills the localized paging text with the record count and the page count the pager
        // derives from RecordCount and PageSize.
        pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
        // Delete enablement is worked out again after every bind from the ckbSelect boxes of the
        // new rows.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvTrackAndContactList, "ckbSelect");
    }

    protected void gvTrackAndContactList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped; only data rows get dialogs and permission
        // rules.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label labelkey = (Label)e.Row.FindControl("key");
            LinkButton linkSubject = (LinkButton)e.Row.FindControl("TitleSubject");
            KYImageButton editbtn = (KYImageButton)e.Row.FindControl("Editbtn");
            System.Web.UI.WebControls.CheckBox ckbSelect = (System.Web.UI.WebControls.CheckBox)e.Row.FindControl("ckbSelect");
            Label enLabel = (Label)e.Row.FindControl("Enablelabel");
            //是否可修改
            bool UpdateAuth = this.ViewState["UpdateAuth"].ToString() == "1";
            //是否可删除
            bool DelAuth = this.ViewState["DelAuth"].ToString() == "1";
            ShowModalDialog2(linkSubject, "SMENUFUNC_MENUTEXT_10003_4", "SalesBehavior/Track_ContactInfo.aspx?op=view&&key=" + labelkey.Text.Trim(), 650, 410, true);
            // Edit is turned off when the user lacks the update right or the row's Enablelabel
            // text is anything but "0"; the disabled button gets the grey image and no dialog.
            if (UpdateAuth == false||enLabel.Text!="0")
            {
                ((KYImageButton)editbtn).Enabled = false;
                ((Image)editbtn).ImageUrl = "../images/disedit.png";
            }
            else
            {
                ShowModalDialog2(editbtn, "SMENUFUNC_MENUTEXT_10003_4", "SalesBehavior/Track_ContactInfo.aspx?op=edit&&key=" + labelkey.Text.Trim(), 650, 410, true);
            }
            // Rows the user may not delete have their checkbox disabled, so btnDelete_Click never
            // finds them checked.
            if (DelAuth == false)
            {
                ckbSelect.Enabled = false;
            }
        }
    }

    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager counts from 1 and the GridView from 0, so page 3 becomes PageIndex 2.
        gvTrackAndContactList.PageIndex = e.NewPageIndex - 1;
        InitGrid(e.NewPageIndex);
        pageUser.CurrentPageIndex = e.NewPageIndex;
    }

    protected void btSearch_Click(object sender, EventArgs e)
    {
        //首次访问检索
        this.ViewState["IsPostBacktrack"] = "0";
        ResetSort();
        this.ViewState.Remove("UpdateAuth");
        this.ViewState.Remove("DelAuth");
        this.ViewState.Remove("ShowAll");
        this.ViewState.Remove("strWhere");
        InitGrid(1);
        //如果查出结果只有1条自动跳出
        if (gvTrackAndContactList.Rows.Count == 1)
        {
            Label labelkey = (Label)gvTrackAndContactList.Rows[0].Cells[2].FindControl("key");
            ShowModalDialog(btSearch, "SMENUFUNC_MENUTEXT_10003_4", "SalesBehavior/Track_ContactInfo.aspx?op=view&&key=" + labelkey.Text.Trim(), 650, 410, false);
        }
    }
    private string ConditionStr()
    {
        // "1=1" lets every condition below start with " and ", whichever ones apply.
        string strWhere = " where 1=1 ";
        //条件权限过滤
        if (this.ViewState["qryFilter"] != null)
        {
            strWhere += this.ViewState["qryFilter"].ToString();
        }
        if (txtVisitor.Text != "")
        {
            strWhere += " and a.SL_VISIT_PERSON like N'%" + Method.FilterSql(txtVisitor.Text.Trim()) + "%'";
        }
        if (txtContactDate.Text.Trim() != "")
        {
            strWhere += " and SL_LEAD_DT>='" + Method.FixToDateTime(txtContactDate.Text).ToString(DateTimeEx.DATETIME_SHORT_FORMART) + "'";
        }
        if (contactendtime.Text.Trim() != "")
        {
            // The end bound is the next day and exclusive: an end date of the 10th gives "< the
            // 11th", which keeps all of the 10th.
            strWhere += " and SL_LEAD_DT<'" + Method.FixToDateTime(contactendtime.Text).AddDays(1).ToString(DateTimeEx.DATETIME_SHORT_FORMART) + "'";
        }
        if (txtOpportunities.Text.Trim() != "")
        {
            strWhere += " and a.SL_LEAD_TITLE like N'%" + Method.FilterSql(txtOpportunities.Text.Trim()) + "%'";
        }
        if (txtSalesman.Text.Trim() != "")
        {
            strWhere += " and EMP.EMP_NAME like N'%" + Method.FilterSql(txtSalesman.Text.Trim()) + "%'";
        }
        // ViewState["ShowAll"] has to be set before this call; InitGrid and Page_Load make sure of
        // that.
        bool ShowAll = this.ViewState["ShowAll"].ToString() == "1";
        if (!ShowAll)
        {
            //限定只能看到自己的数据
            strWhere += string.Format(" and (dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0 ) ", UserInfo.EMP_EMP_NO);
        }
        return strWhere;

    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // A single entity is reused for every checked row; only SL_KEY and SL_LEAD_TITLE are
        // overwritten each time.
        Model = new TrackContactData();

        try
        {
            for (int i = 0; i < gvTrackAndContactList.Rows.Count; i++)
            {
                GridViewRow row = gvTrackAndContactList.Rows[i];
                if (row.RowType == DataControlRowType.DataRow)
                {
                    System.Web.UI.WebControls.CheckBox child = (System.Web.UI.WebControls.CheckBox)row.FindControl("ckbSelect");
                    if (child != null && child.Checked == true)
                    {
                        LinkButton TitleSubject = (LinkButton)row.FindControl("TitleSubject");
                        Label keyLabel = (Label)row.FindControl("key");
                        Model.SL_KEY = keyLabel.Text.Trim();


                        // Keys that no longer exist are skipped without a delete or a log entry.
                        if (trackBLL.Exists(Model.SL_KEY))
                        {
                            //执行删除操作
                            Model.SL_LEAD_TITLE = TitleSubject.Text.ToString().Trim();
                            trackBLL.Delete(Model);
                            WriteBusinessLog(ConstantEnum.LogClass.TRACK_AND_CONTACT_NEW, Model.SL_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                        }
                    }
                }
            }

            // After the deletes the grid goes back to page 1. An exception is written to the log
            // and skips this rebind, which leaves the grid as it was before the postback.
            InitGrid(1);
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }
    }
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Clears the sort and reloads from page 1 with the cached filter.
        ResetSort();
        InitGrid(1);
    }

    protected void Editbtn_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        // Same refresh as btnNew_Click, but the grid stays on the pager's current page.
        InitGrid(pageUser.CurrentPageIndex);
    }

    protected void gvTrackAndContactList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Empty sort expressions, or ones no column declares, are ignored so they never reach the
        // query.
        if (!IsColumnSortExpression(e.SortExpression))
        {
            return;
        }
        foreach (DataControlField field in gvTrackAndContactList.Columns)
        {
            if (field.SortExpression == hfSortField.Value)//判断是否排序字段列       
            {
                field.HeaderStyle.Font.Bold = false;//去掉加粗。       
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;//当前点击的列加粗显示       
            }
        }
        // Clicking the same column again flips "0" (ascending) and "1" (descending); a new column
        // starts ascending. Two clicks on one column therefore sort ascending and then DESC.
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = (hfSortDirection.Value == "0") ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string strSortDirection = string.Empty;

        if (hfSortDirection.Value == "1")
            strSortDirection = " DESC ";
        // This produces "FIELD" or "FIELD DESC", which InitGrid passes to the query, and the grid
        // goes back to page 1.
        string strSortExpression = hfSortField.Value + strSortDirection;
        this.ViewState["sortStr"] = strSortExpression;
        InitGrid(1);
    }

    /// <summary>
    /// 判断排序表达式是否为表格列定义的排序字段
    /// </summary>
    private bool IsColumnSortExpression(string sortExpression)
    {
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        foreach (DataControlField field in gvTrackAndContactList.Columns)
        {
            if (field.SortExpression == sortExpression)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 重置gridview的排序方式
    /// </summary>
    private void ResetSort()
    {
        // Only the previously sorted header is un-bolded; the empty values below mean that
        // InitGrid sorts by nothing.
        foreach (DataControlField field in gvTrackAndContactList.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }
    protected void TitleSubject_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 with the cached filter and sort.
        InitGrid(1);
    }


}
