/*
 * Lists sales appointments in a paged, sortable grid with search filters, per-row view and edit
 * dialogs, and bulk delete. On the first request, Page_Load chooses how rows are filtered: a
 * custkey query value gives a fixed customer filter with preset rights, a type value gives the
 * current user's open appointments from today on, and no parameters fills default dates for the
 * current month. BindGridView builds a WHERE string or reuses the one cached in
 * ViewState["strWhere"]. It passes that string and ViewState["sortStr"] to AppointmentBL.GetList
 * and copies the paging figures into pageItem. Search, sort and delete change or remove these
 * ViewState entries before rebinding, so the cache must be removed for new filter text to apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using ValraLix;

public partial class SalesBehavior_AppointmentList_sub : PageBase
{
    /// <summary>
    /// Carries PageIndex, PageSize and the WHERE string into ABL.GetList and brings RecordCount
    /// back; btnDelete_Click replaces it with a fresh instance.
    /// </summary>
    private AppointmentData Model = new AppointmentData();
    private AppointmentBL ABL = new AppointmentBL();

    /// <summary>
    /// Page Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The access check runs only on the first request; postbacks rely on it having passed
            // then.
            AuthorizationReview(ConstantEnum.UserControl.AppointmentList);

            #region
            InitMuti();
            // The delete postback goes ahead only if the client-side ShowConfirm returns true; it
            // receives the grid id and the two localized messages.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvAppointMentList'"
                                                  + ",'" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm")
                                                  + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            
            // Condition skips the type filter when SelectedIndex is 0, so the first entry of this
            // list acts as "no filter".
            UIHelper.BindCodesToDdl(Contacttype, "SL_LEAD_TYPE_CD", true);

            //control Authority
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AppointmentList, ConstantEnum.Operate.Visual);
            // Button visibility is set once on first load and then kept by the page state on
            // postbacks.
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AppointmentList, ConstantEnum.Operate.Delete);
            #endregion

            // Any query string sets hfLoad to "1", which stops BindGridView from forcing the sales
            // filter onto the current user.
            if (Request.QueryString.Count > 0)//有参数
            {
                hfLoad.Value = "1";
                #region
                // * 参数：custkey 
                // * 客户详细信息，带custkey参数，新增弹出编辑窗口
                #region
                if (Request.QueryString["custkey"] != null)
                {
                    string custkey = Request.QueryString["custkey"];
                    // Points the New button at the info dialog preset to this customer.
                    ShowModalDialog2(btnNew, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=new&custkey=" + custkey, 600, 400, true);

                    // Kept in ViewState so that Condition appends this customer filter on every
                    // later bind, including after Search.
                    string qry = string.Format(" AND b.CUST_KEY = N'{0}' ", Method.FilterSql(custkey));
                    ViewState["qryFilter"] = qry;
                    // Presetting the rights and ShowAll = "1" makes BindGridView skip its own
                    // check, so every employee's appointments for this customer are shown; Search
                    // removes these keys, and the normal check then applies.
                    ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AppointmentList, ConstantEnum.Operate.Edit) ? "1" : "0";
                    ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AppointmentList, ConstantEnum.Operate.Delete) ? "1" : "0";
                    ViewState["ShowAll"] = "1";
                }
                #endregion

                // * 参数：type 
                // * 约会提醒，带type参数，
                // * 只显示当前用户今天及以后的约会，且为未完成
                #region
                if (Request["type"] != null)//不等于空表示从home页传值
                {
                    // Caches a complete WHERE clause sorted by contact date, so BindGridView uses
                    // it instead of Condition: only the current user's appointments with status 0
                    // dated today or later.
                    ViewState["sortStr"] = " SA_CONTACT_DT ";
                    string strWhere = " where d.SRF_EMP_NO=N'" + UserInfo.EMP_EMP_NO + "' and SA_CONTACT_DT>=N'" + System.DateTime.Now.ToShortDateString() + "'  and SA_STATUS=0 and d.SRF_STATUS =0 ";
                    ViewState["strWhere"] = strWhere;
                }
                #endregion


                #endregion                
            }
            else//没有参数，正常查询
            {
                // Defaults the range to today through month end, e.g. on the 10th of a 30-day
                // month the range is the 10th to the 30th.
                txtTimeEnd.Text = DateTimeEx.GetEndofMonthDate(DateTime.Now).ToShortDateString(); 
                txtTimeStart.Text = System.DateTime.Now.ToShortDateString();
            }
            BindGridView(1);
        }
    }
    private void InitMuti()
    {
        #region
        // Headers are localized by column position, so reordering the grid columns in the markup
        // means changing these indexes.
        gvAppointMentList.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_Subject");
        gvAppointMentList.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_lblContact");
        gvAppointMentList.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_Tel");
        gvAppointMentList.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_PlannedTime");
        gvAppointMentList.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_Visittype");
        #endregion
    }

    /// <summary>
    /// Bind GridView
    /// </summary>
    /// <param name="currentIndex"></param>
    private void BindGridView(int currentIndex)
    {
        DataTable dt = new DataTable();
        Model.PageIndex = currentIndex;
        Model.PageSize= DefaultPageSize;
        // Rights are cached in ViewState; a null ShowAll means they were never set or Search
        // removed them. ShowAll comes from the Visit right on the Opp control.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AppointmentList, ConstantEnum.Operate.Edit) ? "1" : "0";
            ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AppointmentList, ConstantEnum.Operate.Delete) ? "1" : "0";
            ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Opp, ConstantEnum.Operate.Visit) ? "1" : "0"; ;//显示全部
        }
        string sortStr = "";
        // A missing or empty sortStr (ResetSort sets "") leaves the row order to GetList.
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }
        string strWhere = "";
        // A cached WHERE is reused unchanged, so paging, sorting and rebinds after an edit keep
        // the last search's filter even when the text boxes have been changed since.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            // Used only on the first request; it selects the current user's open appointments
            // flagged for reminder. It uses the SETREMID setting with SR_ID 4: for a contact date
            // on the 15th and SR_BEF_DAY 3, a row appears once today is the 12th or later.
            if (Request.QueryString["rmdType"] != null && !IsPostBack)//办公室查询提醒框
            {
                strWhere = " where 1=1 and SA_CONTACT_DT is not null and SA_CONTACT_DT<>''and  sa_status=0 and d.SRF_STATUS = 0 and d.SRF_EMP_NO = N'" + UserInfo.EMP_EMP_NO + "' and SA_REMIND_FG=1 ";
                strWhere += " and  exists(select 1 from SETREMID where SR_ID=4 and  SR_FG=1 and dateadd(day,-SETREMID.SR_BEF_DAY,a.SA_CONTACT_DT) <'" + Method.FixToDateTime(DateTime.Now.AddDays(1)).ToShortDateString() + "') ";
            }
            else//正常查询
            {
                strWhere = Condition();
                #region
                // While hfLoad is still "0" (no query string and no Search yet), the Sales box
                // shows the current user and rows are limited to that user's employee number;
                // after Search, the typed name filters instead.
                if (hfLoad.Value == "0")
                {
                    txtSales.Text = UserInfo.EMP_NAME;//当前登录人员
                    strWhere += " and d.SRF_EMP_NO=N'" + UserInfo.EMP_EMP_NO + "'";
                }
                #endregion
            }
            // Cached so paging and sorting reuse this filter without calling Condition again.
            ViewState["strWhere"] = strWhere;
        }

        Model.where = strWhere;
        // Model is passed by ref; the pager below reads RecordCount, PageSize and PageIndex back
        // from it after the call.
        dt = ABL.GetList(ref Model, sortStr, UserInfo.EMP_EMP_NO);        
        // Localizes the CDE_CODE_DESCR values in the result table before binding.
        GetMutillanguageDataTable(dt, new string[] { "CDE_CODE_DESCR" });
        gvAppointMentList.DataSource = dt;
        pageItem.CurrentPageIndex = currentIndex;
        gvAppointMentList.DataBind();
        pageItem.RecordCount = Model.RecordCount;
        pageItem.PageSize = Model.PageSize;
        // CurrentPageIndex is set again from Model after the bind, so the pager follows the page
        // index held in Model.
        pageItem.CurrentPageIndex = Model.PageIndex;
        pageItem.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"),
                                    pageItem.RecordCount, pageItem.PageCount);
        // The delete button's enabled state follows the chkSelect boxes of the rows just bound.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvAppointMentList, "chkSelect");
    }

    /// <summary>
    /// SQL
    /// </summary>
    /// <returns></returns>
    private string Condition()
    {
        // Each non-empty search box adds one AND term to the leading "where 1=1". Text values pass
        // through Method.FilterSql and are wrapped in N'%...%' for partial matching.
        string strWhere = "";
        
        strWhere += " where 1=1 ";

        if (ViewState["qryFilter"] != null)
        {
            strWhere += ViewState["qryFilter"].ToString();
        }
        if (txtContacts.Text.Trim() != "")
        {
            strWhere += " and c.CCM_NAME like N'%" + Method.FilterSql(txtContacts.Text.Trim()) + "%'";
        }
        if (txtContactTel.Text.Trim() != "")
        {
            strWhere += " and c.CCM_TEL like N'%" + Method.FilterSql(txtContactTel.Text.Trim()) + "%'";
        }
        if (Contacttype.SelectedIndex != 0)
        {
            strWhere += " and e.CDE_CODE = N'" + Method.FilterSql(Contacttype.SelectedValue.Trim()) + "'";
        }
        if (txtTimeStart.Text.Trim() != "")
        {
            strWhere += " and a.SA_CONTACT_DT>='" + Method.FixToDateTime(txtTimeStart.Text).ToString(DateTimeEx.DATETIME_TimeStar) + "'";
        }
        if (txtTimeEnd.Text.Trim() != "")
        {
            // The end date is made exclusive by moving it one day forward, e.g. an end of the 31st
            // becomes "< the 1st" of next month, so anything on the 31st is included.
            strWhere += " and a.SA_CONTACT_DT<'" + Method.FixToDateTime(txtTimeEnd.Text).AddDays(1.0).ToString(DateTimeEx.DATETIME_TimeStar) + "'";
        }
        if (!string.IsNullOrEmpty(txtSales.Text.Trim()))
        {
            strWhere += " and EMP.EMP_NAME like N'%" + Method.FilterSql(txtSales.Text.Trim()) + "%' ";
        }
        
        //判断是否能查看全部
        bool ShowAll = ViewState["ShowAll"].ToString() == "1";
        // ViewState["ShowAll"] must already be set, which BindGridView does before calling
        // Condition. When it is "0", only rows where dbo.GetSRFEmpRel returns a value above 0 for
        // the current employee are kept.
        if (!ShowAll)
        {
            strWhere += string.Format(" and dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0  ", UserInfo.EMP_EMP_NO);
        }

        return strWhere;
    }

    protected void gvAppointMentList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows have none of these controls, so only data rows are
        // handled.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            LinkButton lbtnSubject = e.Row.FindControl("lbtnSubject") as LinkButton;
            Label Lkey = e.Row.FindControl("Lkey") as Label;
            Label Lblrel = e.Row.FindControl("lblRel") as Label;
            Label chancestatus = e.Row.FindControl("chancestatus") as Label;
            CheckBox cb = (CheckBox)e.Row.FindControl("chkSelect");
            // Reads the rights cached by BindGridView or the custkey branch; they must be in
            // ViewState before DataBind runs.
            bool bUp = ViewState["UpdateAuth"].ToString() == "1";
            bool bDel = ViewState["DelAuth"].ToString() == "1";
            //更新权限
            #region
            if (!bUp || chancestatus.Text != "0")
            {
                // Editing is blocked without the Edit right or when chancestatus is anything other
                // than "0", and the icon changes to the disabled image.
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "../images/disedit.png";
            }
            else
            {
                // Opens the edit dialog for this row's key from Lkey.
                ShowModalDialog2(ibtnEdit, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=edit&key=" + Lkey.Text.Trim(), 600, 400, true);
            }
            #endregion
            //删除权限
            #region
            if (!bDel)
            {
                // A disabled checkbox is not posted back, so btnDelete_Click never finds it
                // checked.
                cb.Enabled = false;
            }
            #endregion
            //明细权限
            #region
            ShowModalDialog2(lbtnSubject, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=view&key=" + Lkey.Text.Trim(), 600, 400, true);
            #endregion

        }
    }

    /// <summary>
    /// Search Button Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Marks the page as searched so the Sales box filters by name. It also drops the cached
        // WHERE and rights so they are rebuilt from the current inputs.
        hfLoad.Value = "1";
        ViewState.Remove("strWhere");

        ResetSort();

        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        BindGridView(1);
        // With exactly one match, that record is on page 1 as row 0, and the New button is
        // repointed to view it.
        if (pageItem.RecordCount == 1)
        {
            Label Lkey = gvAppointMentList.Rows[0].FindControl("Lkey") as Label;
            ShowModalDialog(btnNew, "SalesBehavior_Appointment", "SalesBehavior/AppointmentInfo.aspx?op=view&key=" + Lkey.Text.Trim(), 600, 400, false);
        }

    }

    /// <summary>
    /// Link Button 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        // After a dialog edit, the current page is rebound with the sort cleared.
        BindGridView(pageItem.CurrentPageIndex);
    }

    /// <summary>
    /// Delete Button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // A fresh model holds the key of each row being deleted.
        Model = new AppointmentData();

        try
        {
            CheckBox cb = new CheckBox();
            System.Web.UI.WebControls.LinkButton lbtnSubject = new LinkButton();
            // Only rows of the current grid page are examined.
            for (int i = 0; i < gvAppointMentList.Rows.Count; i++)
            {
                cb = (CheckBox)gvAppointMentList.Rows[i].Cells[0].FindControl("chkSelect");

                if (cb != null && cb.Checked == true)
                {
                    lbtnSubject = gvAppointMentList.Rows[i].FindControl("lbtnSubject") as LinkButton;
                    Model.SA_KEY = ((Label)(gvAppointMentList.Rows[i].FindControl("Lkey"))).Text.Trim();
                    // Keys that GetModel no longer finds are skipped; every actual delete is
                    // logged with the key and the current employee number.
                    if (ABL.GetModel(Model.SA_KEY) != null)
                    {
                        Model.SA_CONTACT_TITLE = lbtnSubject.Text.ToString();
                        ABL.Delete(Model.SA_KEY);
                        /// c.记录log
                        WriteBusinessLog(ConstantEnum.LogClass.Appointment, Model.SA_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                    }
                }
            }

            // Returns to page 1, because the deletes may have removed rows from the current page.
            BindGridView(1);
        }
        catch (Exception ex)
        {
            // An exception ends the loop; rows deleted before it stay deleted, and the grid is not
            // rebound.
            WriteExceptionLog(ex);
        }
    }

    /// <summary>
    /// New Button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        BindGridView(1);
    }

    /// <summary>
    /// <pager event>
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageItem_PageChanged(object src, PageChangedEventArgs e)
    {
        // Rebinds first and then sets the pager index to the requested page.
        BindGridView(e.NewPageIndex);
        pageItem.CurrentPageIndex = e.NewPageIndex;
    }
    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvAppointMentList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sort expressions that no column declares are ignored, so only column-defined names reach
        // sortStr.
        bool isColumnSortExpression = false;
        foreach (DataControlField dcf in gvAppointMentList.Columns)
        {
            if (!string.IsNullOrEmpty(dcf.SortExpression) && dcf.SortExpression == e.SortExpression)
            {
                isColumnSortExpression = true;
                break;
            }
        }
        if (!isColumnSortExpression)
        {
            return;
        }

        // Unbolds the previously sorted column's header and bolds the newly chosen one.
        foreach (DataControlField dcf in gvAppointMentList.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
            }

            if (dcf.SortExpression == e.SortExpression)
            {
                dcf.HeaderStyle.Font.Bold = true;
            }
        }

        // 上一次排序的栏位
        if (hfSortField.Value == e.SortExpression)
        {
            // Clicking the same column toggles direction; a new column starts ascending. E.g. two
            // clicks on SA_CONTACT_DT give "SA_CONTACT_DT DESC ".
            hfSortDirection.Value = (hfSortDirection.Value == "0") ? "1" : "0";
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
        string sortStr = hfSortField.Value + sortDirection;
        ViewState["sortStr"] = sortStr;

        // A new order always restarts at page 1.
        BindGridView(1);
    }


    /// <summary>
    /// 按条件查询时进行排序设置
    /// </summary>
    private void ResetSort()
    {
        // Clears the bold header and the sort state; the empty sortStr lets GetList use its
        // default order.
        foreach (DataControlField dcf in gvAppointMentList.Columns)
        {
            if (dcf.SortExpression == hfSortField.Value)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
    }

    /// <summary>
    /// Subject Button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnSubject_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 after the subject link's dialog.
        BindGridView(1);
    }

    /// <summary>
    /// Information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Custinfo_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 on this event as well.
        BindGridView(1);
    }

}
