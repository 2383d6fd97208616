/*
 * Shows one sales goal read-only, chosen by the id in the query string. On the first request it
 * checks the view right, loads the goal through the business layer and writes formatted values
 * into table cells. The type and period codes are turned into names, and EditInfo1 shows the
 * creation and maintenance details for the same key.
 */
using System;
using Lorrolio.CRMS.Common;
using Common = Lorrolio.CRMS.Common;
using BLL = Lorrolio.CRMS.BLL;
using Entities = Lorrolio.CRMS.Entities;

public class SalesBehavior_SalesGoal_ShowSalesGoal : PageBase, System.Web.SessionState.IRequiresSessionState
{
    #region Controls Declaration
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdTaskMan;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdsalesType;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdCount;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdEffDay;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdPeriod;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdTotalMoney;
    
    protected global::Usercontrols_EditInfo EditInfo1;
    
    /// <summary>
    ///btnCancel 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button btnCancel;
    
    /// <summary>
    ///lblMsg 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lblMsg;
    
    /// <summary>
    ///form1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    #endregion    
    /// <summary>
    /// 主窗口
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, postbacks included, so the browser does not reuse a cached copy.
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            AuthJug();


            //显示销售目标内容
            if (Request.QueryString["id"] != null)
            {
                // Without an id the cells stay empty. An id that is not a whole number makes
                // int.Parse throw.
                GetInforBySalesGoalKey(int.Parse(Request.QueryString["id"].Trim()));
                ShowEditInfo();
            }
        }
    }

    #region 功能方法
    /// <summary>
    /// Same EditInfo1 settings as the add page, with a narrower label width.
    /// </summary>
    private void ShowEditInfo()
    {
        EditInfo1.CreateBy = "SGO_CREATE_BY";
        EditInfo1.CreateDate = "SGO_CTREATE_DT";
        EditInfo1.EditBy = "SGO_LST_MAINT_BY";
        EditInfo1.EditDate = "SGO_LST_MAINT_DT";
        EditInfo1.TableName = "SALES_GOALS";
        EditInfo1.NoField = "SGO_KEY";
        EditInfo1.RowType = RowType.Edit;
        EditInfo1.LabelStyle = "width:80px;text-align: right;";
        EditInfo1.NoFieldValue = Request.QueryString["id"];
    }

    /// <summary>
    /// Checks the view right here, where the add page checks the insert right.
    /// </summary>
    private void AuthJug()
    {
        AuthorizationReview(Function.SystemSetting_SalesGoalSetting);
        //查看
        if (!Authorization.Validate(User_ID, Function.SystemSetting_SalesGoalSetting, Operate.View))
        {
            DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
        }
    }

    #endregion
    #region 根据销售目标主键获取数据
    /// <summary>
    /// 根据销售目标主键获取数据
    /// </summary>
    /// <param name="key"></param>
    private void GetInforBySalesGoalKey(int key)
    {
        if (!string.IsNullOrEmpty(key.ToString()))
        {
            BLL.SalesBehavior.SalesGoal bll = new BLL.SalesBehavior.SalesGoal();
            Entities.SalesBehavior.SalesGoalData sdata = bll.GetInforBySalesGoalKey(key);

            if (sdata != null)
            {                     
                //周期
                tdPeriod.InnerHtml = GetDictionaryNameByNo(sdata.SgoPeriod.ToString(),"period");
                //根据任务人EmpID得到实际的名称   
                tdTaskMan.InnerHtml = bll.GetEmpNameByEmpNo(sdata.SgoEmpId.Trim());
                tdCount.InnerHtml = sdata.SgoCallCnt.ToString();
                // The amount uses a thousands separator and two decimals, so 12345.5 prints as
                // 12,345.50.
                tdTotalMoney.InnerHtml = sdata.SgoTranAmt.ToString("#,##0.00");
                tdEffDay.InnerHtml = sdata.SgoStartDt.ToString("yyyy-MM-dd");
                tdsalesType.InnerHtml = bll.GetDictionaryNameByNo(sdata.SgoGoalTypCd.ToString(),"type");

            }
        }
    }

    /// <summary>
    /// 根据字段名获取字段中文
    /// </summary>
    /// <param name="dictionaryNo"></param>
    /// <param name="dicScript">type为类型中名字，period最为周期单位名字</param>
    /// <returns></returns>
    public string GetDictionaryNameByNo(string dictionaryNo,string dicScript)
    {
        BLL.SalesBehavior.SalesGoal bll = new BLL.SalesBehavior.SalesGoal();
        return bll.GetDictionaryNameByNo(dictionaryNo, dicScript);

    }
    #endregion    
}
