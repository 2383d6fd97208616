/*
 * Lists sales goals in a paged, sortable grid and lets permitted users open, create, edit and
 * delete them through modal dialogs. Page_Load runs once, on the first request: it checks access,
 * localizes the grid headers, records the department-level rights in ViewState and loads page 1.
 * The filter string and the sort string are kept in ViewState. Every search, sort, page change and
 * delete then goes through InitGrid. The business object bll supplies the data, and RowDataBound
 * enables or disables each row's controls from the user's rights.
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

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.SalesBehavior;
using SalesGoal = Lorrolio.CRMS.Entities.SalesBehavior.SalesGoal;

public partial class SalesBehavior_SalesGoalList : PageBase
{
    SalesGoalBL bll = new SalesGoalBL();

    /// <summary>
    /// Defaults to true while nothing is stored. CheckAuthInDept can only turn it off, and the
    /// value survives postbacks through ViewState.
    /// </summary>
    protected bool UpdateAuthInDept
    {
        //读取授权表 设定当前页面是否授权
        get
        {
            return (this.ViewState["UpdateAuthInDept"] == null) ? true : (bool)this.ViewState["UpdateAuthInDept"];
        }
        set
        {
            this.ViewState["UpdateAuthInDept"] = value;
        }
    }
    protected bool DeleteAuthInDept
    {
        //读取授权表 设定当前页面是否授权
        get
        {
            return (this.ViewState["DeleteAuthInDept"] == null) ? true : (bool)this.ViewState["DeleteAuthInDept"];
        }
        set
        {
            this.ViewState["DeleteAuthInDept"] = value;
        }
    }
    /// <summary>
    /// The setup runs only on the first request; postbacks rely on ViewState and control state
    /// instead.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // 当前用户无当前菜单功能权限,则返回“无权限访问界面”
            AuthorizationReview(ConstantEnum.UserControl.SALESBEHAVIOR_SALESGOALAPP);

            // 根据当前用户语言设置值 修改grid head
            InitMutilLanguage();

            // This must run before InitGrid, because InitGrid binds rows and RowDataBound reads
            // these flags.
            CheckAuthInDept();


            // Fills the year example with the current year taken from the server clock.
            lblYearTips.Text = string.Format(GetMutillanguage("SalesBehavior_ExamplesYear"), DateTime.Now.Year.ToString());

            //查询Table
            InitGrid(1);
            //新建弹出页面
            PageBase.ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/SalesGoalInfo.aspx?op=new&&key=", 580, 550, true);
            // The top and bottom New buttons open the same dialog with an empty key, so the dialog
            // gets no record to load.
            PageBase.ShowModalDialog2(btnNewUp, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/SalesGoalInfo.aspx?op=new&&key=", 580, 550, true);

            //填充员工文本框的自动完成数据
            AutoCompleteAsyn.SetAttribute(txtemployee, "''", "''", "none", "GetEmpName", "", "");

            //弹出页面绑定员工信息
            PageBase.ShowModalDialogClientReturn(SearchBtn, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "txtemployee|txtemployee");

            // The New and Delete buttons appear only with the page-level NEW or DELETE right, and
            // each top button mirrors its bottom twin.
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_SALESGOALAPP, ConstantEnum.Operate.NEW);
            btnNewUp.Visible = btnNew.Visible;
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_SALESGOALAPP, ConstantEnum.Operate.DELETE);
            btnDeleteUp.Visible = btnDelete.Visible;
            //删除时弹出确认删除
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvSalesGoal','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvSalesGoal','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        }
    }

    /// <summary>
    /// 根据当前用户语言设置值 修改grid head
    /// </summary>
    private void InitMutilLanguage()
    {
        gvSalesGoal.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_lblemployee");
        gvSalesGoal.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_Year");
        gvSalesGoal.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_TargetAmount");
        gvSalesGoal.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_Completed");
        gvSalesGoal.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_UnCompleted");

        //数字类型格式化则显示金额格式：例如1,234,567.89
        FormatManager.SetBoundFieldDataFormatString_Currency(gvSalesGoal.Columns[5], gvSalesGoal.Columns[6]);
    }

    #region 查询数据列表

    /// <summary>
    /// 查询GridView
    /// </summary>
    /// <param name="currentIndex">第几页</param>
    private void InitGrid(int currentIndex)
    {
        // An empty sort string is passed to the data layer when no column header has been clicked,
        // or after ResetSort stores "".
        string strSort = "";
        // 受ViewState["sortStr"]值控制,仅点列标题对查询结果排序时才有排序值. 
        if (this.ViewState["sortStr"] != null)
        {
            strSort = this.ViewState["sortStr"].ToString();
        }
        string strWhere = "";
        // 受ViewState["strWhere"]值控制
        if (this.ViewState["strWhere"] != null)
        {
            // A stored filter is reused as is, so paging and sorting keep the last search even if
            // the text boxes were edited afterwards.
            strWhere = this.ViewState["strWhere"].ToString();
        }
        else
        {
            strWhere = conditionstr();
            //默认选择当前登录用户相关的信息
            if (hfLoad.Value == "0")
            {
                
                txtemployee.Text = UserInfo.EMP_NAME;
                strWhere = strWhere + " and SGO_EMP_NO=N'" + (UserInfo.EMP_EMP_NO ?? "").Replace("'", "''") + "'"; //获取当前查询条件
            }

            // The filter is built once and cached. btSearch_Click removes it so that the next call
            // rebuilds it from the inputs.
            this.ViewState["strWhere"] = strWhere; //把查询条件记录到ViewState中
        }

        //获取当前页需要显示的数据
        int recordcount;
        DataTable dt = bll.GetList(currentIndex, strWhere, strSort, out recordcount, UserInfo.EMP_EMP_NO);
        gvSalesGoal.DataSource = dt;
        gvSalesGoal.DataBind();

        pageUser.CurrentPageIndex = currentIndex;
        pageUser.RecordCount = recordcount;
        // The record count is stored for btSearch_Click, which checks for a single hit after
        // reloading.
        this.ViewState["RecordCount"] = recordcount;
        pageUser.PageSize = PageBase.DefaultPageSize;
        pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);

        //当前页是否有画面删除按钮的控制
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvSalesGoal, "SelCheck");
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }

    #endregion
    /// <summary>
    /// Only revokes rights. A user who holds the DELETEINDEPT rights keeps the default true, which
    /// lets them act on other employees' rows.
    /// </summary>
    private void CheckAuthInDept()
    {
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_SALESGOALDELETEINDEPT, ConstantEnum.Operate.DELETE))
        {
            DeleteAuthInDept = false;
        }

        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_SALESGOALDELETEINDEPT, ConstantEnum.Operate.UPDATE))
        {
            UpdateAuthInDept = false;
        }
    }

    #region 行绑定时续加默认事件

    /// <summary>
    /// 行绑定事件(导向详情页面)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSalesGoal_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped; only data rows get the per-row rules.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ib = e.Row.FindControl("KYImageButton1") as ImageButton;
            HiddenField hidingEmp = e.Row.FindControl("hdnEmp") as HiddenField;
            CheckBox SelCheck = e.Row.FindControl("SelCheck") as CheckBox;
            // Starts from the page-level rights. Without the department-level right, rows of
            // another employee lose them. Example: a user with UPDATE but no department UPDATE
            // sees hdnEmp "E2" ≠ own "E1", so the row's edit button is disabled and greyed.
            bool enabledEdit = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_SALESGOALAPP, ConstantEnum.Operate.UPDATE);
            bool enabledDel = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESBEHAVIOR_SALESGOALAPP, ConstantEnum.Operate.DELETE);
            if (!DeleteAuthInDept &&  hidingEmp.Value != UserInfo.EMP_EMP_NO)
            {
                enabledDel = false;
            }
            if (!UpdateAuthInDept && hidingEmp.Value != UserInfo.EMP_EMP_NO)
            {
                enabledEdit = false;
            }
            if (!enabledEdit)
            {
                ib.Enabled = false;
                ib.ImageUrl = "~/images/disedit.png";
            }
            // The primary key from the row's label goes into both the edit and the view dialog
            // URLs.
            string Key = ((Label)e.Row.FindControl("keylable")).Text.ToString().Trim();//获取主键值
            //主键作为参数、点击弹出详情
            if (ib != null)
            {
                PageBase.ShowModalDialog2(ib, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/SalesGoalInfo.aspx?op=edit&&key=" + Key, 580, 550, true);
            }
            LinkButton lb = (LinkButton)e.Row.FindControl("lk");
            if (lb != null)
            {
                PageBase.ShowModalDialog2(lb, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/SalesGoalInfo.aspx?op=view&&key=" + Key, 580, 550, true);
            }
            if (SelCheck != null)
            {
                if (!enabledDel)
                {
                    SelCheck.Enabled = false;
                }

            }

        }
    }

    #endregion

    #region 翻页控件事件

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The pager is 1-based while GridView.PageIndex is 0-based. Pager page 3 gives PageIndex 2
        // and loads data page 3.
        gvSalesGoal.PageIndex = e.NewPageIndex - 1;
        InitGrid(e.NewPageIndex);
        pageUser.CurrentPageIndex = e.NewPageIndex;
    }

    #endregion
    #region 查询条件字符串源

    /// <summary>
    /// Each fragment begins with " and " so fragments can be chained. With both boxes blank the
    /// result is "". The year is forced to an integer, and the name goes through FilterSql.
    /// </summary>
    private string conditionstr()
    {
        string strCondition = "";

        // 员工姓名
        if (txtemployee.Text.Trim() != "")
            strCondition += " and EMP_NAME like N'%" + Method.FilterSql(txtemployee.Text.Trim()) + "%' ";

        // 目标年份
        if (txtGoalYear.Text.Trim() != "")
            strCondition += " and SGO_GOAL_YEAR=" + Method.FixToInt(txtGoalYear.Text.Trim()) + " ";
        return strCondition;
    }

    #endregion
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // Marks that a search was made, so InitGrid stops adding the current-user filter.
        hfLoad.Value = "1";   //当查询时，将隐藏值赋值
        //只为此次查询时GridView按更新时间DESC的方式排序.更翻页无关
        ResetSort();
        //重新生成查询条件值,以便更翻页重用.
        this.ViewState.Remove("strWhere");
        //查询
        InitGrid(1);     //查询结果记录数为1时直接弹出该记录详细信息页面
        // When exactly one record matches, its view dialog opens straight away from the first
        // row's key label.
        if (Method.FixToInt(this.ViewState["RecordCount"].ToString()) == 1)
        {
            Label keylable = (Label)gvSalesGoal.Rows[0].FindControl("keylable");
            PageBase.ShowModalDialog(keylable, "SMENUFUNC_MENUTEXT_10003_1", "SalesBehavior/SalesGoalInfo.aspx?op=view&&key=" + keylable.Text.Trim(), 580, 550, false);
        }
    }
    protected void KYImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        //只为此次查询时GridView按更新时间DESC的方式排序.更翻页无关
        ResetSort();
        //查询
        InitGrid(1);
    }
    /// <summary>
    /// Only rows on the current page are examined. A key whose record GetModel no longer finds is
    /// skipped. A failed Delete stops the loop, so later checked rows are left untouched. Each
    /// successful delete is written to the business log.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        SalesGoal countryinfo = new SalesGoal();
        try
        {
            CheckBox SelCheck = new CheckBox();
            //取得Grid Key
            KYGridView theGrid = this.gvSalesGoal;
            //循环表格当前页上各行,找到各行check列中checkbox控件
            for (int i = 0; i < theGrid.Rows.Count; i++)
            {
                //取得单行checkbox控件
                SelCheck = (CheckBox)theGrid.Rows[i].Cells[0].FindControl("SelCheck");

                if (null != SelCheck && SelCheck.Checked)//如果此checkbox呗选中
                {
                    //取得单行checkbox对应主键值
                    countryinfo.SGO_KEY = Method.FixToInt(((Label)theGrid.Rows[i].Cells[2].FindControl("keylable")).Text.Trim());
                    if (bll.GetModel(countryinfo.SGO_KEY) != null)
                    {
                        if (bll.Delete(countryinfo.SGO_KEY))
                        {
                            this.WriteBusinessLog(ConstantEnum.LogClass.SalesGoalModify, countryinfo.SGO_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            // Reloads page 1 with the cached filter and sort. If an exception is raised, it is
            // only logged and the grid is not reloaded.
            InitGrid(1);

        }
        catch (Exception ex)
        {
            this.WriteExceptionLog(ex);
        }

    }

    /// <summary>
    /// 新建按键事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        //只为此次查询时GridView按更新时间DESC的方式排序.更翻页无关
        ResetSort();
        //查询
        InitGrid(1);
    }

    #region GridView 列排序
    protected void gvTargetAndPlan_Sorting(object sender, GridViewSortEventArgs e)
    {
        //取消列标题原样式
        foreach (DataControlField column in gvSalesGoal.Columns)
        {
            // Clears the bold style on the header of the previously sorted column and bolds the
            // header of the clicked column.
            if (column.SortExpression == hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
            }
            //着色当前点击列标题(须指定列标题style="background-color:#a0a0a0")
            if (column.SortExpression == e.SortExpression)
            {
                column.HeaderStyle.Font.Bold = true;
            }
        }

        //如果点击列标题与之前点击列标题始终一致,则其相反排序,否则默认为ASC排序
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = (hfSortDirection.Value == "0") ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        //整合sort字段串
        string sortdirection = "";
        if (hfSortDirection.Value == "1")
            sortdirection = " DESC ";
        string sortfield = hfSortField.Value + sortdirection;

        this.ViewState["sortStr"] = sortfield; //把sort字段串记录到ViewState中
        // Sorting always returns to page 1, using the cached filter.
        InitGrid(1);
    }

    /// <summary>
    /// 重置列标题样式及相关值.此方法须在所有此次查询接口调用前执行.
    /// </summary>
    private void ResetSort()
    {
        //取消列标题原样式
        foreach (DataControlField column in gvSalesGoal.Columns)
        {
            // Stops at the first match, since only one header can carry the bold style at a time.
            if (column.SortExpression == hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        // Stores "" rather than removing the key, so InitGrid reads an empty sort string.
        this.ViewState["sortStr"] = "";
    }
    #endregion

    protected void lk_Click(object sender, EventArgs e)
    {
        // Reloads page 1 with the cached filter and the current sort.
        InitGrid(1);
    }
}
