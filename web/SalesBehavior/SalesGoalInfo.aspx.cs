/*
 * Edits one sales goal: an employee, a year and twelve monthly target amounts. The query value
 * "op" picks the mode: "new" fills a year list and a blank month grid, while "edit" and "view"
 * load a saved goal by "key" through BindSalesGoalData, and "view" also disables the controls.
 * btnSave_Click builds a SalesGoal with one detail row per grid row, then adds it or, for edit,
 * rechecks that the goal exists and that the user may change it before updating. Whether the user
 * may change a goal depends on the update right plus either owning the goal or holding the second
 * update right, as IsEditEnable shows. model and bll are reused across these methods.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;

using System.Collections.Generic;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SalesBehavior;
using SalesGoal = Lorrolio.CRMS.Entities.SalesBehavior.SalesGoal;
using Lorrolio.CRMS.BLL.CRMSetting;
using SandTrap.WebControls;

public partial class SalesBehavior_SalesGoalInfo : PageBase
{
    /// <summary>
    /// Overwritten by BindSalesGoalData and btnSave_Click, so it holds only the goal of the current
    /// request.
    /// </summary>
    private SalesGoal model = new SalesGoal();
    private SalesGoalBL bll = new SalesGoalBL();
    
    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs before any other setup, so the list right is checked before the button rights
            // below.
            AuthorizationReview(ConstantEnum.UserControl.SALESGOAL_LIST);
            #region set Access
            //new
            if (Request["op"] == "new")
            {
                // Only "new" and "edit" set the save button here; in "view" it stays as declared
                // until BindSalesGoalData hides it.
                btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESGOAL_LIST, ConstantEnum.Operate.Operate_Insert);
            }
            //edit
            if (Request["op"] == "edit")
            {
                btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESGOAL_LIST, ConstantEnum.Operate.Operate_UPDATE);
            }
            #endregion
            #region set Multilingual
            Mullanguage();
            #endregion
            #region set AutoSearchEmp
            //KYTextBox textbox,string valueControl, string validator, string searchType, string process, string keyEvent, string extention
            AutoCompleteAsyn.SetAttribute(txtemployee, EmpNo.ID.ToString(), reqemp.ClientID, "none", "GetEmpName", "CheckEmpData", "'txtemployee','EmpNo'");
            #endregion
            //onclice of btnSave Set Clienit Validate
            btnSave.Attributes["onclick"] = "return CheckTarget();";
            // Only "new" fills the year list, so the edit path has to add the saved year to the
            // list by itself.
            if (Request.QueryString["op"].Trim().ToLower() == "new")  //add
            {
                // Passing last year and 10 gives ten years starting at last year, with the current
                // year selected.
                BindYear(DateTime.Now.Year - 1, 10);
                // The blank detail rows from InitSalesGoalDetail give the grid its month rows, and
                // their hfKey values are sent back as SGD_KEY on save.
                gvMonthList.DataSource = bll.InitSalesGoalDetail();
                gvMonthList.DataBind();
                txtemployee.Text = UserInfo.EMP_NAME;
                EmpNo.Value = UserInfo.EMP_EMP_NO;
                lblTotal.Text = FormatManager.FormatCurrency(0);
                CloseConfirm(btnClose, GetMutillanguage("COMMON_Cancel_Message"), GetMutillanguage("COMMON_Button_Cancel"));
            }
            else //edit
            {
                //绑定数据
                BindSalesGoalData(Method.FixToInt(Request.QueryString["key"].Trim()));
                // The edit link keeps the same key and only switches the mode to edit.
                btnEdit.NavigateUrl = "~/SalesBehavior/SalesGoalInfo.aspx?op=edit&key=" + Request["key"];

            }
            if (Request.QueryString["op"].Trim().ToLower() == "view")
            {
                // In view mode the edit area shows only if the user could change this goal, using
                // the key that BindSalesGoalData just stored in hdnKey.
                topEditDiv.Visible = IsEditEnable();
            }

            //Search Emp
            ShowModalDialogClientReturn(searchbtn, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "EmpNo|txtemployee", "reqemp");
            //Search End

            hfCurrencyPrecision.Value = FormatManager.GetSystemDigitNumForCurrency().ToString();
        }
    }
    #endregion
    #region 绑定销售目标;
    /// <summary>
    /// Loads a goal into the form, or shows the deleted message and closes the window when it is
    /// missing. btnSave_Click also calls it after an update to show the saved values again.
    /// </summary>
    private void BindSalesGoalData(int sgoKey)
    {
        model = new SalesGoal();
        model = bll.GetModel(sgoKey);
        if (model != null)
        {
            hdnKey.Value = model.SGO_KEY.ToString();
            EmpNo.Value = model.SGO_EMP_NO;
            txtemployee.Text = model.SGO_EMP_NAME;
            ListItem yearitem = ddlYear.Items.FindByValue(model.SGO_GOAL_YEAR.ToString());
            // A saved year can be outside the list, and setting SelectedValue on a DropDownList to
            // a value it does not contain throws, so the year is added first.
            if (yearitem == null)
            {
                ddlYear.Items.Add(new ListItem(model.SGO_GOAL_YEAR.ToString(), model.SGO_GOAL_YEAR.ToString()));
            }
            ddlYear.SelectedValue = model.SGO_GOAL_YEAR.ToString();
            // The year of a saved goal is locked, so an edit can change only the amounts and
            // remarks.
            ddlYear.Enabled = false;
            DataTable dt = bll.GetDetails(model.SGO_KEY);
            gvMonthList.DataSource = dt;
            gvMonthList.DataBind();

            decimal totalTarget = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // The total is the sum of all month amounts, so amounts of 100 and 250 give 350,
                // which is then formatted as currency.
                totalTarget = totalTarget + Method.FixToDec(dr["SGD_GOAL_AMT"].ToString());
            }
            lblTotal.Text = FormatManager.FormatCurrency(totalTarget);
            CloseConfirm(btnClose, GetMutillanguage("COMMON_Cancel_Message"), GetMutillanguage("COMMON_Button_Cancel"));
            // The view settings below override the cancel confirmation set just above with a plain
            // close.
            if (Request.QueryString["op"].Trim().ToLower() == "view")
            {
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // Every control is disabled first, then the close button is enabled again so the
                // user can still leave the page.
                UIHelper.ChangeControlsEnable(this, false);
                searchbtn.Enabled = false;
                btnClose.Enabled = true;
                btnSave.Visible = false;
                return;
            }
        }
        else
        {
            this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            this.ExecuteClientFunction("CloseWindow()");
        }
    }
    #endregion
    #region 多语言
    private void Mullanguage()
    {
        gvMonthList.Columns[0].HeaderText = GetMutillanguage("SalesBehavior_Month");
        gvMonthList.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_target");
        gvMonthList.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_Remark");
    }
    #endregion
    #region BindYear
    /// <summary>
    /// Adds upordownSep years from startYear onward, or only startYear + 1 when upordownSep is zero
    /// or less. Either way startYear + 1 is selected, so startYear Y with 10 gives Y to Y+9 with
    /// Y+1 selected.
    /// </summary>
    private void BindYear(int startYear, int upordownSep)
    {
        if (upordownSep > 0)
        {
            for (int i = 0; i < upordownSep; i++)
            {
                ddlYear.Items.Add(new ListItem((startYear + i).ToString(), (startYear + i).ToString()));
            }
        }
        else
        {
            ddlYear.Items.Add(new ListItem((startYear + 1).ToString(), (startYear + 1).ToString()));
        }
        ddlYear.SelectedValue = (startYear + 1).ToString();
    }
    #endregion
    #region OnClick(btnSave)
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            string op = Request.QueryString["op"].Trim();
            model = new SalesGoal();

            #region model_data;
            model.SGO_EMP_NO = EmpNo.Value.Trim();
            model.SGO_GOAL_YEAR = Method.FixToInt(ddlYear.SelectedValue);
            // The type code and the empty remark are fixed values, and the create and update
            // fields both get the current user and time.
            model.SGO_TYPE_CD = 1;
            model.SGO_CREATE_BY = UserInfo.EMP_EMP_NO;
            model.SGO_CREATE_DT = DateTime.Now;
            model.SGO_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            model.SGO_LST_MAINT_DT = DateTime.Now;
            model.SGO_REMARK = "";
            KYGridView gv = gvMonthList;
            model.DETAIL_LIST = new List<SalesGoalDetail>();
            for (int i = 0; i < gv.Rows.Count; i++)
            {
                NumberBox txtTarget = (NumberBox)gv.Rows[i].FindControl("txtGoalAmt");
                TextBox txtRemark = (TextBox)gv.Rows[i].FindControl("txtRemark");
                HiddenField hfKey = (HiddenField)gv.Rows[i].FindControl("hfKey");
                if (txtTarget != null && txtRemark != null && hfKey != null)
                {
                    SalesGoalDetail detail = new SalesGoalDetail();
                    detail.SGD_KEY = Method.FixToInt(hfKey.Value);
                    // The month comes from the row position, so row 0 is month 1 even when a row
                    // is skipped for a missing control.
                    detail.SGD_MONTH = i + 1;
                    detail.SGD_GOAL_AMT = txtTarget.Amount;
                    detail.SGD_REMARK = txtRemark.Text.Trim();
                    model.DETAIL_LIST.Add(detail);
                }
            }
            #endregion

            #region Add Or Edit
            if (op.ToLower() == "new")
            {
                int sost_key = bll.Add(model);
                // A key of 0 means the add failed, so nothing is logged and the window stays open.
                if (sost_key != 0)
                {
                    WriteBusinessLog(ConstantEnum.LogClass.RecordSales, sost_key.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Insert);
                    this.ExecuteClientFunction("CloseWindow()");
                }
            }
            else if (op.ToLower() == "edit" && Request.QueryString["key"] != null)
            {

                model.SGO_KEY = Method.FixToInt(Request.QueryString["key"].ToString().Trim());
                // Loading the goal again catches one deleted since the page opened, and gives the
                // owner for the rights check below.
                SalesGoal existing = bll.GetModel(model.SGO_KEY);
                if (existing == null)
                {
                    this.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    this.ExecuteClientFunction("CloseWindow()");
                    return;
                }
                // The user needs the update right on the list and must either own the goal or also
                // hold the update right on SALESGOALBrowse_Remark. Without both, the save returns
                // with no message.
                bool canUpdate = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESGOAL_LIST, ConstantEnum.Operate.Operate_UPDATE)
                    && (UserInfo.EMP_EMP_NO.Equals(existing.SGO_EMP_NO)
                        || Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESGOALBrowse_Remark, ConstantEnum.Operate.Operate_UPDATE));
                if (!canUpdate)
                {
                    return;
                }
                bll.Update(model);
                // Binding again shows the saved data and resets the close confirmation, which the
                // lines below replace with a plain close.
                BindSalesGoalData(model.SGO_KEY);
                WriteBusinessLog(ConstantEnum.LogClass.RecordSales, model.SGO_KEY.ToString().Trim(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                Errmsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                btnSave.Enabled = false;
                searchbtn.Enabled = false;
                ddlYear.Enabled = false;
                btnClose.Attributes.Remove("onclick");
                this.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // Setting returnValue to true tells the window that opened this dialog that a save
                // happened.
                this.ExecuteClientFunction("window.returnValue=true");
                topEditDiv.Visible = IsEditEnable();
            }
            #endregion
        }
        catch (Exception ex)
        {
            // Any failure during saving is only logged, and the user gets no message.
            this.WriteExceptionLog(ex);
        }
    }
    #endregion
    #region RowDataBound(gvMonthList)
    protected void gvMonthList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The row of the current month gets a frame. With the month at 3, row index 2 matches.
            if (e.Row.RowIndex + 1 == DateTime.Now.Month)
            {
                // Each cell drops its inner borders, so the three cells read as one framed row.
                e.Row.Cells[0].Style.Add("border", "2px solid #013d7e");
                e.Row.Cells[0].Style.Add("border-right", "0px");
                e.Row.Cells[1].Style.Add("border", "2px solid #013d7e");
                e.Row.Cells[1].Style.Add("border-left", "0px");
                e.Row.Cells[1].Style.Add("border-right", "0px");
                e.Row.Cells[2].Style.Add("border", "2px solid #013d7e");
                e.Row.Cells[2].Style.Add("border-left", "0px");
            }
        }
    }
    
    #endregion
    /// <summary>
    /// Returns true only with the update right, and only when the user also holds the
    /// SALESGOALBrowse_Remark update right or owns the loaded goal. With no key in hdnKey the owner
    /// stays empty, so that second update right alone decides.
    /// </summary>
    protected bool IsEditEnable()
    {
        bool Submit = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESGOAL_LIST, ConstantEnum.Operate.Operate_UPDATE);
        bool blnUpdateOther = true;
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SALESGOALBrowse_Remark, ConstantEnum.Operate.Operate_UPDATE))
        {
            blnUpdateOther = false;
        }
        string key = "";
        if (!string.Empty.Equals(hdnKey.Value))
        {
            key = new SalesGoalBL().GetModel(Method.FixToInt(hdnKey.Value)).SGO_EMP_NO;
        }
        if (!blnUpdateOther && !(key.Equals(UserInfo.EMP_EMP_NO)))
        {
            Submit = false;
        }
        if (Submit)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 获取币种精度
    /// </summary>
    /// <returns></returns>
    public int GetPrecision()
    {
        CRMSettingsManager sm = new CRMSettingsManager();
        Lorrolio.CRMS.Entities.SystemSetting.CRMSettings st = sm.GetAllSettings();
        // Reads the currency precision from the CRM settings and turns it into an int with
        // Method.FixToInt.
        return Method.FixToInt(st.DeicmalNumForCurrency);
    }


}
