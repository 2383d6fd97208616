/*
 * Creates a new sales goal or edits an existing one, depending on whether the query string carries
 * an id. On the first request Page_Load checks permissions and fills the two drop-downs. In edit
 * mode it also loads the stored goal into the controls and its key into lblMsg, and view state
 * carries those values to later postbacks. btnSave_Click validates the inputs, builds one
 * SALES_GOALS row from them and passes it to the business layer's Update or Add, then reports the
 * outcome through window.returnValue. The amount row is shown for only one sales type, and its
 * visibility decides whether the count or the amount is required.
 */
using System;
using System.Data;
using System.Web.UI;
using Lorrolio.CRMS.Common;
using Common = Lorrolio.CRMS.Common;
using BLL = Lorrolio.CRMS.BLL;
using Entities = Lorrolio.CRMS.Entities;

public class SalesBehavior_SalesGoal_AddSalesGoal : PageBase, System.Web.SessionState.IRequiresSessionState {

    #region Controls Declaration
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtTaskMan;    
    protected global::System.Web.UI.WebControls.ImageButton ibtnTaskManSel;
    
    /// <summary>hidEmployeeID 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidEmployeeID;
    
    /// <summary>ddlSalesType 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlSalesType;
    
    /// <summary>txtTotalCount 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.TextBox txtTotalCount;
    
    /// <summary>big 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl big;    
    
    /// <summary>ValidaCustom 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.CustomValidator ValidaCustom;
    
    /// <summary>iptEffDay 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputText iptEffDay;
    
    /// <summary>ddlPeriodUnit 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlPeriodUnit;
    
    /// <summary>txtTotalMoney 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.TextBox txtTotalMoney;
    
    /// <summary>RegMoneyNULL 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RegMoneyNULL;
    
    /// <summary>RegularExpressionValidator1 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
    
    /// <summary>divTotalMoney 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableRow divTotalMoney;
    
    /// <summary>EditInfo1 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::Usercontrols_EditInfo EditInfo1;
    
    /// <summary>btnSave 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.Button btnSave;
    
    /// <summary>btnCancel 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.Button btnCancel;
    
    /// <summary>lblMsg 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.WebControls.Label lblMsg;
    
    /// <summary>form1 控件。</summary>
    /// <remarks>自动生成。</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    /// <remarks>
    ///自动生成。
    ///</remarks>
    protected new global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance 属性。
    ///</summary>
    /// <remarks>
    ///自动生成。
    ///</remarks>
    protected new global::ASP.Global ApplicationInstance {
        get {
            return ((global::ASP.Global)(this.Context.ApplicationInstance));
        }
    }
    #endregion
    
    /// <summary>
    /// Everything here runs only on the first request. Postbacks keep control values through view
    /// state, so reloading here would overwrite what the user typed.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            AuthJug();
            // An Expires of -1 marks the response as already expired, so the browser fetches the
            // page again instead of showing a cached copy.
            Response.Expires = -1;

            InitPage();            

            // Wires the picker button to open the employee selection page as an 800 by 600 modal
            // dialog. ibtnTaskManSel_Click later reads an employee from Session.
            PageBase.ShowModalDialog(ibtnTaskManSel, "Employee_SERCHE_CUST", "SystemSetting/EmployeeSelect.aspx?SearchType=search&Sales=true", 800, 600, true);
        }
    }

    #region 功能方法
    /// <summary>
    /// Points EditInfo1 at the SALES_GOALS table, names its key column and its create and
    /// last-maintenance columns, and passes the query-string id as the key value. It is called only
    /// in edit mode.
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
        EditInfo1.LabelStyle = "width:100px;text-align: right;";
        EditInfo1.NoFieldValue = Request.QueryString["id"];
    }

    /// <summary>
    /// Runs the page-level review for the sales goal function, then checks the current user's
    /// insert right and shows the no-permission message key when that right is missing.
    /// </summary>
    private void AuthJug()
    {
        AuthorizationReview(Function.SystemSetting_SalesGoalSetting);
        //新增
        if (!Authorization.Validate(User_ID, Function.SystemSetting_SalesGoalSetting, Operate.Insert))
        {
            DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
        }
    }
    #endregion

    #region 事件处理
    
    /// <summary>
    /// 保存销售目标
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Task person and start date are required in both modes. The alert is registered as a
        // startup script, so it runs when the returned page loads, and the method stops before
        // anything is built or saved.
        if (txtTaskMan.Value.Trim() == "" || iptEffDay.Value.Trim() == "")
        {
            ClientScript.RegisterStartupScript(typeof(string), "isEmpty", "<script language=javascript>alert('任务人或开始生效日期不能为空');</script>");
            return;
        }
        //金额
        if (divTotalMoney.Visible == true)
        {
            if (txtTotalMoney.Text.Trim() == "")
            {
                ClientScript.RegisterStartupScript(typeof(string), "isEmpty", "<script language=javascript>alert('金额不能为空');</script>");
                return;
            }
            if(txtTotalCount.Text.Trim()!="")
            {
                try
                {
                    // The parsed value is discarded; the call only tests that the text is a whole
                    // number.
                    int.Parse(txtTotalCount.Text.Trim());
                }
                catch
                {
                    ClientScript.RegisterStartupScript(typeof(string), "isEmptys", "<script language=javascript>alert('输入出错');</script>");
                    return;
                }
            }
        }
        else
        {
            if (txtTotalCount.Text.Trim() == "")
            {
                ClientScript.RegisterStartupScript(typeof(string), "isEmptys", "<script language=javascript>alert('总次数必须大于等于１');</script>");
                return;
            }
            try
            {
                int.Parse(txtTotalCount.Text.Trim());
            }
            catch
            {
                ClientScript.RegisterStartupScript(typeof(string), "isEmptys", "<script language=javascript>alert('总次数必须大于等于１');</script>");
                return;
            }
        }
        // A fresh typed dataset holds exactly one new row. The business layer receives the whole
        // dataset, and the same row shape serves both Add and Update.
        Entities.SalesBehavior.SalesGoalData dataSource = new Entities.SalesBehavior.SalesGoalData();
        DataRow dr = dataSource.Tables["SALES_GOALS"].NewRow();

        // An empty count is stored as 0. This can only happen on the amount path, because the
        // other path has already rejected an empty count.
        dr["SGO_CALL_CNT"] = int.Parse(UIHelper.CorrectText(txtTotalCount.Text.Trim().Length == 0 ? "0" : txtTotalCount.Text.Trim()));//销售次数
        dr["SGO_CREATE_BY"] = UserInfo.EmployeeID;
        dr["SGO_CTREATE_DT"] = DateTime.Now;
        dr["SGO_DEFAULT"] = "";//由于是can not be null 所以赋''
        dr["SGO_EMP_ID"] = hidEmployeeID.Value.Trim();
        // The selected value is parsed as a short; DdlBind fills the values from CDE_CODE.
        dr["SGO_GOAL_TYP_CD"] = short.Parse(ddlSalesType.SelectedValue.Trim());
        // In edit mode the key comes from lblMsg, which GetInforBySalesGoalKey filled on the first
        // request and view state carried to this postback. This is the only place the row gets a
        // key.
        if (Request.QueryString["id"] != null)
        {
            dr["SGO_KEY"] = lblMsg.Text.Trim();
        }
        dr["SGO_LST_MAINT_BY"] = UserInfo.EmployeeID;
        dr["SGO_LST_MAINT_DT"] = DateTime.Now;
        dr["SGO_PERIOD"] = short.Parse(UIHelper.CorrectText(ddlPeriodUnit.SelectedValue.Trim()));
        // The start date text is parsed with the server's culture. The page fills it as yyyy-MM-dd
        // in edit mode and through UIHelper.ConverDate for a new goal.
        dr["SGO_START_DT"] = DateTime.Parse(UIHelper.CorrectText(iptEffDay.Value.Trim()));
        // An empty amount is stored as the string 0, which the row converts to the column's type
        // on assignment. Hiding the amount row also blanks the text, so those goals get 0.
        dr["SGO_TRAN_AMT"] = UIHelper.CorrectText(txtTotalMoney.Text.Trim()) == "" ? "0" : UIHelper.CorrectText(txtTotalMoney.Text.Trim());//金额
        dataSource.Tables["SALES_GOALS"].Rows.Add(dr);

        try
        {
            BLL.SalesBehavior.SalesGoal bll = new BLL.SalesBehavior.SalesGoal();
            // The same id test as above chooses Update for an existing goal and Add for a new one.
            if (Request.QueryString["id"] != null)
            {
                bll.Update(dataSource);
                // Sets window.returnValue in the dialog so the page that opened it can tell the
                // save succeeded.
                Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
                //更新成功关闭编巷
                DisplayClientMessage(string.Format(Common.Resources.ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "销售目标"));
                // After an update the dialog closes itself. After an add it stays open, offers to
                // continue entering goals and clears the inputs.
                Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
            }
            else
            {
                bll.Add(dataSource);
                Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
                //打开新窗口显示继续录新数据
                ExecuteClientFunction("AddContinueConfirm('销售目标')");
                RestForm();
            }
        }
        catch (Exception ex)
        {
            // A failed save reports false through returnValue. The exception is rethrown only when
            // ExceptionManager.HandleException returns true; otherwise it ends here.
            Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = false;</script>");
            if (ExceptionManager.HandleException(ex, "CRMS"))
            {                
                throw;
            }
        }
    }
    #endregion

    /// <summary>
    /// If Session holds an EmployeeExtend under the key EmployeeExtend, its name goes into the
    /// visible box and its id into the hidden field that btnSave_Click stores as SGO_EMP_ID. The
    /// entry is then removed, so it is applied only once.
    /// </summary>
    protected void ibtnTaskManSel_Click(object sender, ImageClickEventArgs e)
    {
        if (this.Session["EmployeeExtend"] != null)
        {
            Common.EmployeeExtend emp = this.Session["EmployeeExtend"] as Common.EmployeeExtend;
            txtTaskMan.Value = emp.Name;
            hidEmployeeID.Value =  emp.EmployeeId;
            this.Session.Remove("EmployeeExtend");
        }
    }

    /// <summary>
    /// 下拉框类型
    /// </summary>
    private void DdlBind()
    { 
        // Sales types come from the code description table for type SCS_SALE_PLAN_CD. The list
        // shows CDE_CODE_DESCR and posts CDE_CODE, which btnSave_Click parses as a short.
        BLL.SystemSetting.CodeDescription cde = new BLL.SystemSetting.CodeDescription();
        ddlSalesType.DataSource = cde.GetCodeDescrByTypeID("SCS_SALE_PLAN_CD");//销售目标
        ddlSalesType.DataTextField = "CDE_CODE_DESCR";
        ddlSalesType.DataValueField = "CDE_CODE";
        ddlSalesType.DataBind();

        //绑定常用字典单位
        UIHelper.BindCodesToDdl(ddlPeriodUnit, "SGO_PERIOD", true);
    }

    #region 功能方法
    /// <summary>
    /// DdlBind must run first so the loaded goal can select its type and period items. int.Parse
    /// throws on an id that is not a whole number.
    /// </summary>
    private void InitPage()
    {
        DdlBind();
        //编辑销售目标
        if (Request.QueryString["id"] != null)
        {
            pageTitle = "修改销售目标";
            string key = Request.QueryString["id"].ToString();
            GetInforBySalesGoalKey(int.Parse(key));
            ShowEditInfo();
        }
        else
        { 
            //新建销售目标
            pageTitle = "新建销售目标";
            // A new goal starts dated today.
            iptEffDay.Value = UIHelper.ConverDate(DateTime.Now);
        }
    }

    /// <summary>
    /// A plain field, so it is empty again on every request. InitPage sets it on the first request,
    /// and ddlSalesType_SelectedIndexChanged sets it on that postback.
    /// </summary>
    protected string pageTitle = "";//页面title

    /// <summary>
    /// rest the form
    /// </summary>
    private void RestForm()
    {
        // Clears the text inputs and resets the period after a successful add, so the next goal
        // can be typed. The sales type selection is kept.
        txtTaskMan.Value = "";
        ddlPeriodUnit.SelectedIndex = 0;
        txtTotalCount.Text = "";
        txtTotalMoney.Text = "";
        iptEffDay.Value = "";
    }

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

            // A null result leaves every control as InitPage left it.
            if (sdata != null)
            {
                hidEmployeeID.Value = sdata.SgoEmpId.Trim();
                //根据任务人EmpID得到实际的名称
                txtTaskMan.Value = bll.GetEmpNameByEmpNo(sdata.SgoEmpId.Trim());
                txtTotalCount.Text = sdata.SgoCallCnt.ToString();
                txtTotalMoney.Text = sdata.SgoTranAmt.ToString();
                iptEffDay.Value = sdata.SgoStartDt.ToString("yyyy-MM-dd");
                // lblMsg holds the key for the save postback.
                lblMsg.Text = sdata.SgoKey.ToString();
                // Selects the item whose value equals the stored type code as text. If no item
                // matches, the list keeps its default selection.
                for (int i = 0; i < this.ddlSalesType.Items.Count; i++)
                {
                    if (ddlSalesType.Items[i].Value == sdata.SgoGoalTypCd.ToString())
                    {
                        this.ddlSalesType.Items[i].Selected = true;
                        break;
                    }
                }
                // The amount row depends on the selected item's display text being 销售成交. Any other
                // type hides the row and blanks the amount, so the amount is not saved.
                if (ddlSalesType.SelectedItem.Text == "销售成交")
                {
                    divTotalMoney.Visible = true;
                }
                else
                {
                    divTotalMoney.Visible = false;
                    txtTotalMoney.Text = "";
                }

                for (int i = 0; i < this.ddlPeriodUnit.Items.Count; i++) 
                {
                    if (ddlPeriodUnit.Items[i].Value == sdata.SgoPeriod.ToString())
                    { 
                        this.ddlPeriodUnit.Items[i].Selected = true;
                        break;
                    }
                }
                
            }
        }
    }

    #endregion

    /// <summary>
    /// 销售类型改变的情况
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlSalesType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Same rule as on load: the amount row shows only for 销售成交. The big marker is then blank
        // and shows * otherwise, matching btnSave_Click, which requires the count only when the
        // amount row is hidden.
        if (ddlSalesType.SelectedItem.Text == "销售成交")
        {
            divTotalMoney.Visible = true;
            big.InnerText = "";
        }
        else
        {
            divTotalMoney.Visible = false;
            txtTotalMoney.Text = "";
            big.InnerText = "*";
        }
        //编辑销售目标
        if (Request.QueryString["id"] != null)
        {
            pageTitle = "修改销售目标";
        }
        else
        {
            //新建销售目标
            pageTitle = "新建销售目标";
        }
    }
}
