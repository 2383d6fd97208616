/*
 * Shows the activities linked to one customer, named by the custkey query value, along with the
 * buttons around them. On first load it sets localized headers and shows btnNew only to users
 * allowed to add 行动计划 items. It saves the key in view state and binds the grid. It also wires
 * dialogs for a new activity, the full related list and, when cross-sell data exists,
 * PromotionXsell.aspx. Session["__XsellCustKey"] holds the last customer whose cross-sell dialog
 * was wired, so IsShowXsell wires that dialog once per customer per session. Postback handlers
 * rebind the grid, and some also set returnValue on the parent window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using System.Data;


using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.MarketAnalysis;

public partial class CustomerResource_RelateActivity : PageBase
{
  
    #region 属性
    /// <summary>
    /// 原始数据
    /// </summary>
    private string CustKey
    {
        // Gives back the key saved on first load, or an empty string when view state holds none.
        get
        {
            if (this.ViewState["CustKey"] != null)
                return this.ViewState["CustKey"].ToString();
            else
                return string.Empty;
        }
        set
        {
            this.ViewState["CustKey"] = value;
        }
    }
    #endregion
    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack )
        {
            if (Request["custkey"] != null)
            {
                InitMutilLanguage();
                btnNew.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.行动计划, Operate.新增);
                CustKey = Method.QueryString("custkey");
                BindGrid();
                if (IsShowXsell())
                {
                    // Storing the key here makes IsShowXsell return false for this customer on
                    // later loads in the same session.
                    var custKey = Request["custkey"].ToString();
                    Session["__XsellCustKey"] = custKey;
                    ShowModalDialog3(btnXsel, "MarketAnalysis_Cross_Sell",
                    "MarketAnalysis/PromotionXsell.aspx?CustKey="+ EncodeQueryValue(custKey), 700, 670, false);
                }
                // New-activity dialog: op 1 and RelateModuleID 1 are passed, with the encoded key
                // as RelateKey.
                ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_10", "SalesBehavior/ActivityInfo.aspx?op=" + 1 + "&RelateModuleID=" + 1 + "&RelateKey=" + EncodeQueryValue(CustKey), 750, 715, true);
                ShowModalDialog2(btnMoreRevalant, "SalesBehavior_RelateActivity", "SalesBehavior/RelateActivityList.aspx?RelateModuleID=" + 1 + "&RelateKey=" + EncodeQueryValue(CustKey), 870, 620, true);
            }
        }
    }

    private static string EncodeQueryValue(string value)
    {
        // Any apostrophe left after UrlEncode becomes %27, so the URL text carries none.
        return HttpUtility.UrlEncode(value).Replace("'", "%27");
    }
    #endregion

    #region 初始化多国语言
    /// <summary>
    /// 初始化多国语言
    /// </summary>
    private void InitMutilLanguage()
    {
        gvActivity.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_ActKey");
        gvActivity.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_ActSubject");
        gvActivity.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_ActPlanStartDt");
        gvActivity.Columns[5].HeaderText = GetMutillanguage("COMMON_EditInfo_CreateDT");
    }
    #endregion
    #region BindGrid（显示）
    /// <summary>
    /// 显示
    /// </summary>
    /// <returns></returns>
    private void BindGrid()
    {
            // Doubles single quotes so the key stays inside the N'...' literal, e.g. O'Neil gives
            // " and ACT_CUS_KEY=N'O''Neil' "; an empty key gives N''.
            string addWhere = string.Format(" and ACT_CUS_KEY=N'{0}' ", CustKey.Replace("'", "''"));
            ActivityBL bll = new ActivityBL();
            DataTable dt = bll.GetTopList(addWhere);
            gvActivity.DataSource = dt;
            gvActivity.DataBind();
    }
    #endregion
    #region lbtnCustName_Click（编辑）
    /// <summary>
    /// （编辑）客户名称
    /// </summary>
    protected void lbtnCustName_Click(object sender, EventArgs e)
    {
        BindGrid();
        // btnMoreRevalant becomes visible only when the rebound grid has no rows; it is not hidden
        // here.
        if (this.gvActivity.Rows.Count == 0)
        {
            this.btnMoreRevalant.Visible = true;
        }
    }

    #endregion
    #region btnMoreRevalant_Click（获取返回值）
    /// <summary>
    /// 获取返回值
    /// </summary>
    protected void btnMoreRevalant_Click(object sender, EventArgs e)
    {
        BindGrid();
        ExecuteClientFunction("window.parent.returnValue = true;");
    }
    #endregion
    #region btnNew_Click（返回刷新）
    /// <summary>
    /// 返回刷新
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindGrid();
        // After the rebind, browser script sets the parent window's returnValue to true.
        ExecuteClientFunction("window.parent.returnValue = true;");
    }
    #endregion
    #region gvActivity_RowDataBound（绑定）
    /// <summary>
    /// 绑定
    /// </summary>
    protected void gvActivity_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton lbtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            HiddenField hfActCusKey = e.Row.FindControl("hfActCusKey") as HiddenField;
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            LinkButton lbtnActKey = e.Row.FindControl("lnkActKey") as LinkButton;
            LinkButton lbtnCustName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            HiddenField hfCustRel = e.Row.FindControl("hfCustRel") as HiddenField;
            // The activity key for the dialog is the link's own text, passed with op 0.
            ShowModalDialog2(lbtnActKey, "SMENUFUNC_MENUTEXT_10003_10", "SalesBehavior/ActivityInfo.aspx?op=" + 0 + "&ACT_KEY=" + lbtnActKey.Text, 750, 715, true);
           
        }
    }
    #endregion
    #region lnkActKey_Click（跳转）
    /// <summary>
    /// 跳转
    /// </summary>
    protected void lnkActKey_Click(object sender, EventArgs e)
    {
        BindGrid();
    }
    #endregion

    private bool IsShowXsell()
    {
        // Request["custkey"] is read directly; Page_Load only calls this after checking that the
        // value is present.
        string custKey = Request["custkey"].ToString();
        // Queries cross-sell data only when the session holds no key or a different one. For
        // example, a first visit to C1 with rows returns true, and Page_Load then stores C1.
        // Reloading C1 then returns false until another customer replaces it. When there are no
        // rows the session is left as it is, so the query runs again on the next load.
        if (Session["__XsellCustKey"] == null || Session["__XsellCustKey"].ToString() != custKey)
        {
            PromotionBL bll = new PromotionBL();
            DataTable dt = bll.GetXsellByCustKey(custKey);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
        }
        return false;
    }


    protected void btnXsel_Click(object sender, EventArgs e)
    {
        BindGrid();
    }
}
