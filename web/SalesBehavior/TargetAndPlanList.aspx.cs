/*
 * Lists sales targets and plans in a paged, sortable grid and opens the create, edit and view
 * dialogs for them. The filter is built once into ViewState "strWhere" and reused for paging and
 * sorting until a search clears it, while the sort string sits in ViewState "sortStr", driven by
 * the hfSortField and hfSortDirection hidden fields. InitGrid is the single reload path: it reads
 * both cached strings, refreshes the department-level permission flags, asks TargetAndPlanBL for
 * one page and binds it. Row binding then combines global edit and remove rights with those
 * department flags to lock rows owned by other employees.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.Sql;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.BLL.SalesBehavior;

public partial class SalesBehavior_TargetAndPlanList : PageBase
{
    /// <summary>
    /// Replaced at the start of InitGrid and btnDelete_Click; GetList fills RecordCount and
    /// PageIndex on it by reference, which the pager and btSearch_Click read after the call.
    /// </summary>
    private TargetAndPlanData Model = new TargetAndPlanData();
    private TargetAndPlanBL TargetBL = new TargetAndPlanBL();
 
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request; postbacks rely on the ViewState keys and hidden fields
        // set here and in InitGrid.
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.Sales_TargetPlanList);
            InitMutilLanguage();
            UIHelper.BindCodesToDdl(this.drpTaskType, "SGO_GOAL_TYP_CD", true);
            InitGrid(1);
            // The top and bottom create buttons open the same dialog in "new" mode with an empty
            // key.
            ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/Target_PlanInfo.aspx?op=new&&key=", 350, 332, true);
            ShowModalDialog2(btnNewUp, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/Target_PlanInfo.aspx?op=new&&key=", 350, 332, true);
            // Opens a single-employee picker whose returned value is mapped back into txtemployee.
            ShowModalDialogClientReturn(SearchBtn, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "txtemployee|txtemployee");
            //权限
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Sales_TargetPlanList, ConstantEnum.Operate.Add);
            btnNewUp.Visible = btnNew.Visible;
            btnDelete.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.Sales_TargetPlanList, ConstantEnum.Operate.Remove);
            btnDeleteUp.Visible = btnDelete.Visible;

            // ShowConfirm gets the grid id and two localized messages; when the client call
            // returns false, the delete postback does not happen.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvTargetAndPlan','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','"
                                  + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvTargetAndPlan','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','"
                                  + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
   
        }
    }
    
    

    private void InitMutilLanguage()
    {
        // Column positions 3 to 9 are fixed here and in gvTargetAndPlan_RowDataBound, which edits
        // cells 7 to 9, so reordering the markup columns breaks both.
        gvTargetAndPlan.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_lblemployee");
        gvTargetAndPlan.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_TaskType");
        gvTargetAndPlan.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_START_DATE");
        gvTargetAndPlan.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_END_DATE");
        gvTargetAndPlan.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_target");
        gvTargetAndPlan.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_Completed");
        gvTargetAndPlan.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_UnCompleted");
    }

    #region 初始化列表

    /// <summary>
    /// currentIndex is a 1-based page number, the same numbering the pager uses.
    /// </summary>
    private void InitGrid(int currentIndex)
    {
        Model = new TargetAndPlanData();
        string strSortExpression = "";
        if (ViewState["sortStr"] != null)
        {
            strSortExpression = ViewState["sortStr"].ToString();
        }
        string strWhere = "";
        // A cached filter is reused as is, so paging and sorting keep the conditions of the last
        // search even if the inputs have changed since.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            strWhere = conditionstr();
            // hfLoad stays "0" until a search sets it to "1"; until then the list is limited to
            // the signed-in user's own employee number, and the name box is filled to show it.
            if (hfLoad.Value == "0")//表示第一次加载，查询自己
            {
                txtemployee.Text = UserInfo.EMP_NAME;
                strWhere += " and SGO_EMP_NO=N'" + UserInfo.EMP_EMP_NO  + "'";
            }
            ViewState.Add("strWhere", strWhere);
        }
        // Must run before DataBind, because gvTargetAndPlan_RowDataBound reads DeleteAuthInDept
        // and UpdateAuthInDept for each row.
        CheckAuthInDept();
        Model.SGO_EMP_NO = UserInfo.EMP_EMP_NO;    //记录创建者
        Model.CondStr = strWhere;
        Model.PageIndex = currentIndex;
        // After this call Model carries the total RecordCount and the PageIndex actually used,
        // which may differ from currentIndex.
        DataTable dt = TargetBL.GetList(ref Model, strSortExpression);
        GetMutillanguageDataTable(dt, new string[] { "cde_code_descr" });
        gvTargetAndPlan.DataSource = dt;
        gvTargetAndPlan.DataBind();
        pageUser.CurrentPageIndex = currentIndex;
        pageUser.RecordCount = Model.RecordCount;
        pageUser.PageSize = PageBase.DefaultPageSize;
        // Overrides the value set above with the page index returned by GetList.
        pageUser.CurrentPageIndex = Model.PageIndex;
        // The localized text receives the record count and the page count; for example, 45 records
        // at a page size of 20 give 3 pages.
        pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
        // The delete buttons are enabled or disabled from UIHelper.CtrlDeleteBtnEnable over the
        // rows' SelCheck boxes.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvTargetAndPlan, "SelCheck");
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }    

    #endregion
    #region 绑定控制控件
    protected void gvTargetAndPlan_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The keylable text is the record key placed in the edit and view dialog URLs.
            string strIndex = ((Label)e.Row.FindControl("keylable")).Text.ToString().Trim();
            string targetTotal = ((Label)e.Row.FindControl("TargetTotal")).Text.ToString().Trim();
            string completeAmt = ((Label)e.Row.FindControl("SGO_TRAN_AMT")).Text.ToString().Trim();
            string SGO_GOAL_TYP_CD = ((Label)e.Row.FindControl("SGO_GOAL_TYP_CD")).Text.ToString().Trim();
            HiddenField hfSGO_EMP_NO = (HiddenField)e.Row.FindControl("hfEmpNo");
            ImageButton imgEdit = e.Row.FindControl("KYImageButton1") as ImageButton;
            CheckBox checkbox = (CheckBox)e.Row.FindControl("SelCheck");
            // Global rights are checked again for every row, then narrowed below for rows that
            // belong to other employees.
            bool bEdit = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Sales_TargetPlanList, ConstantEnum.Operate.Edit);
            bool bDelete = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Sales_TargetPlanList, ConstantEnum.Operate.Remove);
            // A row created by another employee can be deleted only with the department-level
            // right; the user's own rows keep their global rights.
            if (!DeleteAuthInDept && hfSGO_EMP_NO.Value != base.UserInfo.EMP_EMP_NO)
            {
                bDelete = false;
            }
            if (!UpdateAuthInDept && hfSGO_EMP_NO.Value != base.UserInfo.EMP_EMP_NO)
            {
                bEdit = false;
            }
            if (!bEdit)
            {
                imgEdit.Enabled = false;
                imgEdit.ImageUrl = "~/images/disedit.png";
            }
            if (!bDelete)
            {
                // A disabled checkbox cannot be ticked, so that row is left out of
                // btnDelete_Click, which acts only on checked boxes.
                checkbox.Enabled = false;
            }
            if (imgEdit != null)
            {
                ShowModalDialog2(imgEdit, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/Target_PlanInfo.aspx?op=edit&&key=" + strIndex, 350, 332, true);
            }
            LinkButton lk =(LinkButton) e.Row.FindControl("lk");
            if(lk !=null)
            {
                // The row link opens the same dialog in read-only "view" mode.
                ShowModalDialog2(lk, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/Target_PlanInfo.aspx?op=view&&key=" + strIndex, 350, 332, true);
            } 
            decimal uncomplete=0;           
            // Only goal type code "3" gets amount suffixes appended to cells 7 to 9; rows of other
            // types show the bound text unchanged.
            if(SGO_GOAL_TYP_CD=="3")
            {
                e.Row.Cells[7].Text = e.Row.Cells[7].Text + " / " + FormatManager.FormatCurrency(Method.FixToDec(completeAmt)); //目标金额
                                
           
                uncomplete = Method.FixToDec(targetTotal.ToString().Trim()) - Method.FixToDec(completeAmt.ToString().Trim()); //未完成 

                if (uncomplete > 0)
                {
                    e.Row.Cells[8].Text = e.Row.Cells[8].Text + " / " + FormatManager.FormatCurrency(Method.FixToDec(targetTotal)); //完成金额
                    e.Row.Cells[9].Text = e.Row.Cells[9].Text + " / 0.00"; //未完成
                }
                else
                {
                    e.Row.Cells[8].Text = e.Row.Cells[8].Text + " / " + FormatManager.FormatCurrency(Method.FixToDec(targetTotal)); //完成金额
                    e.Row.Cells[9].Text = e.Row.Cells[9].Text + " / " + FormatManager.FormatCurrency(uncomplete * -1); //未完成
                }
            }
        }
    }

    /// <summary>
    /// NewPageIndex is 1-based, so the grid's 0-based PageIndex is one less; for example, page 2
    /// sets PageIndex 1 and loads page 2.
    /// </summary>
    protected void pageUser_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
    {
        gvTargetAndPlan.PageIndex = (e.NewPageIndex) - 1;
        InitGrid(e.NewPageIndex);
        pageUser.CurrentPageIndex = e.NewPageIndex;
    }
    #endregion
    #region 查询SQL
    /// <summary>
    /// 查询字符串
    /// </summary>
    /// <returns></returns>
    private string conditionstr()
    {
        // "where 1=1" lets every later condition start with " and ", whichever inputs are filled.
        string strCond = " where 1=1 ";
        if (!string.IsNullOrEmpty(txtemployee.Text.Trim()))
        {
            // The free-text values pass through Method.FilterSql and are matched with LIKE on both
            // sides, so "Li" matches any name containing it.
            strCond += " and b.EMP_NAME like N'%" + Method.FilterSql(txtemployee.Text.Trim()) + "%' ";
        }
        // Index 0 applies no type filter; otherwise the value goes through Method.FixToInt and is
        // added without quotes.
        if (drpTaskType.SelectedIndex != 0)
        {
            strCond += " and a.SGO_GOAL_TYP_CD=" + Method.FixToInt(drpTaskType.SelectedValue.ToString().Trim()) + "";
        }

        if (!string.IsNullOrEmpty(txtRemarks.Text.Trim()))
        {
            strCond += " and a.SGO_DEFAULT like N'%" + Method.FilterSql(txtRemarks.Text.Trim()) + "%' ";
        }
        return strCond;
    }
    #endregion  
    #region 查找
    /// <summary>
    /// Marks that a search has run, so the own-employee default is dropped, resets the sort and
    /// removes the cached filter so InitGrid rebuilds it from the current inputs.
    /// </summary>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        hfLoad.Value = "1";
        ResetSort();
        ViewState.Remove("strWhere");
        InitGrid(1);
        // When exactly one record matches, its view dialog opens at once, using the key in the
        // only grid row.
        if (Model.RecordCount == 1)
        {
            Label lblKey = (Label)gvTargetAndPlan.Rows[0].FindControl("keylable");
            ShowModalDialog(lblKey, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/Target_PlanInfo.aspx?op=view&&key=" + lblKey.Text.Trim(), 350, 332, false);
        }
    }
    /// <summary>
    /// Reloads the current page with the sort cleared, keeping the cached filter.
    /// </summary>
    protected void KYImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        InitGrid(pageUser.CurrentPageIndex);
    }
    #endregion
    #region 删除
    /// <summary>
    /// Acts only on the checked rows of the current page; each key is fetched again and deleted and
    /// logged only if the record still exists.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        Model = new TargetAndPlanData();
        try
        {
            CheckBox checkbox = new CheckBox();
            KYGridView gvUser = gvTargetAndPlan;
            for (int i = 0; i < gvUser.Rows.Count; i++)
            {
                checkbox = (CheckBox)gvUser.Rows[i].Cells[0].FindControl("SelCheck");
                if (checkbox != null && checkbox.Checked)
                {
                    Model.SGO_KEY = Method.FixToInt(((Label)gvUser.Rows[i].Cells[2].FindControl("keylable")).Text.Trim());
                    if (TargetBL.GetModel(Model.SGO_KEY) != null)
                    {
                        TargetBL.Delete(Model);
                        WriteBusinessLog(ConstantEnum.LogClass.Sales_Target_Ue, Model.SGO_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                    }
                }
            }
            // Inside the try block, so if any delete throws, the remaining rows are skipped, the
            // grid is not reloaded and the exception is only logged.
            InitGrid(1);
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex); 
        }
        
    }
    #endregion
    #region 新增
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        InitGrid(1);
    }
    #endregion
    #region 排序

    /// <summary>
    /// Clicking the current sort field again toggles its direction; a new field starts ascending.
    /// For example, two clicks on one field give "F" and then "F DESC".
    /// </summary>
    protected void gvTargetAndPlan_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sort expressions that no grid column defines are ignored, so only column-defined
        // expressions reach the sort string.
        if (!IsGridSortExpression(e.SortExpression))
        {
            return;
        }
        foreach (DataControlField col in gvTargetAndPlan.Columns)
        {
            if (col.SortExpression == hfSortField.Value)
            {
                col.HeaderStyle.Font.Bold = false;
            }

            if (col.SortExpression == e.SortExpression)
            {
                col.HeaderStyle.Font.Bold = true;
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
        string sortDir = "";
        if (hfSortDirection.Value == "1")//降序
        {
            sortDir = " DESC ";
        }
        string sortString = e.SortExpression + sortDir;
        ViewState.Add("sortStr", sortString);
        InitGrid(1);
    }
    /// <summary>
    /// 判断排序字段是否为列表列定义的排序字段
    /// </summary>
    private bool IsGridSortExpression(string sortExpression)
    {
        // An empty expression never counts as a column sort.
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        foreach (DataControlField col in gvTargetAndPlan.Columns)
        {
            if (col.SortExpression == sortExpression)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 重置排序相关
    /// </summary>
    private void ResetSort()
    {
        // Unbolds the header of the previous sort field before the field is cleared.
        foreach (DataControlField col in gvTargetAndPlan.Columns)
        {
            if (col.SortExpression == hfSortField.Value)
            {
                col.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        // An empty "sortStr" makes InitGrid pass "" to GetList.
        ViewState.Add("sortStr", "");
    }
    #endregion
    /// <summary>
    /// Reloads page 1 with the cached filter and sort.
    /// </summary>
    protected void lk_Click(object sender, EventArgs e)
    {
        InitGrid(1);
    }
    /// <summary>
    /// 是否能编辑部门下其他人创建的计划
    /// </summary>
    protected bool UpdateAuthInDept
    {
        get
        {
            // A missing value counts as true; the code shown only ever sets this flag to false, so
            // once denied it stays false for the rest of the page's view state.
            return ViewState["UpdateAuthInDept"] == null ? true : (bool)ViewState["UpdateAuthInDept"];
        }
        set
        {
            ViewState["UpdateAuthInDept"] = value;
        }
    }
    /// <summary>
    /// 是否能删除部门下其他人创建的计划
    /// </summary>
    protected bool DeleteAuthInDept
    {
        get
        {
            return ViewState["DeleteAuthInDept"] == null ? true : (bool)ViewState["DeleteAuthInDept"];
        }
        set
        {
            ViewState["DeleteAuthInDept"] = value;
        }
    }
    /// <summary>
    /// 校验部门下其他人创建的计划的编辑和删除权限
    /// </summary>
    private void CheckAuthInDept()
    {
        // Department-level rights are checked under the separate Sales_TargetPlanInDept control,
        // not the list's own control.
        if (!Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.Sales_TargetPlanInDept, ConstantEnum.Operate.Remove))
        {
            DeleteAuthInDept = false;
        }
        if (!Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.Sales_TargetPlanInDept, ConstantEnum.Operate.Edit))
        {
            UpdateAuthInDept = false;
        }

    }
}
