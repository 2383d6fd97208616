/*
 * Dialog form to create, edit or view one target/plan record, chosen by the op query value and the
 * record key. On first load it applies rights to the Save button, fills the goal-type dropdown,
 * loads the record for edit or view and locks the form in view mode. Save builds a fresh
 * TargetAndPlanData from the form and calls Add or Update on TargetAndPlanBL, then logs the
 * action. The amount row is shown only for goal type "3".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;

public partial class SalesBehavior_Target_PlanInfo : PageBase
{
    /// <summary>
    /// Model is replaced on both load and save, so nothing is carried over between postbacks.
    /// </summary>
    private TargetAndPlanData Model = new TargetAndPlanData();
    private TargetAndPlanBL TargetBL = new TargetAndPlanBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            AuthorizationReview(ConstantEnum.UserControl.TargetAndPlanInfo);
            // Save is shown only with the Add or Modify right; view mode hides it further down.
            if (Request["op"] == "new")
                btnSave.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TargetAndPlanInfo, ConstantEnum.Operate.Add);
            if (Request["op"] == "edit")
                btnSave.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TargetAndPlanInfo, ConstantEnum.Operate.Modify);
           

            UIHelper.BindCodesToDdl(drpTaskType, "SGO_GOAL_TYP_CD", false);

            AutoCompleteAsyn.SetAttribute(txtemployee, EmpNo.ID.ToString(), reqemp.ClientID, "none", "GetEmpName", "CheckEmpData", "'txtemployee','EmpNo'");
            // op must be present, since calling Trim on a missing value throws.
            if (Request.QueryString["op"].Trim().ToLower() == "new")
            {
                txtstarttime.Text = System.DateTime.Now.ToShortDateString();
                
                CloseConfirm(btnClose, GetMutillanguage("COMMON_Cancel_Message"), GetMutillanguage("COMMON_Button_Cancel"));
            }
            else
            {
                Model = new TargetAndPlanData();
                // A null result means the record was deleted, so the dialog shows a message and
                // closes.
                Model = TargetBL.GetModel(Lorrolio.CRMS.Common.Method.FixToInt(Request.QueryString["key"].Trim()));
                if (Model != null)
                {
                    this.txtemployee.Text = Model.EMP_NAME;
                    this.EmpNo.Value = Model.SGO_EMP_NO;
                    this.drpTaskType.SelectedValue = Model.SGO_GOAL_TYP_CD.ToString().Trim();
                    this.txtstarttime.Text = Model.SGO_START_DT.ToShortDateString();
                    this.txtendtime.Text = Model.SGO_END_DT.ToShortDateString();
                    this.txttarget.Text = Model.SGO_CALL_CNT.ToString();
                    this.txttotal.Amount = Model.SGO_TRAN_AMT;
                    this.txtRemarks.Text = Model.SGO_DEFAULT;
                    
                    CloseConfirm(btnClose, GetMutillanguage("COMMON_Cancel_Message"), GetMutillanguage("COMMON_Button_Cancel"));
                    // View mode disables every control and then enables Close again so the dialog
                    // can still be left.
                    if (Request.QueryString["op"].Trim().ToLower() == "view")
                    {
                        CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                        UIHelper.ChangeControlsEnable(this, false);
                        searchbtn.Enabled = false;
                        btnClose.Enabled = true;
                        btnSave.Visible = false;
                        txtendtime.Enabled = false;
                        txtstarttime.Enabled = false;
                    }
                }
                else
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    ExecuteClientFunction("CloseWindow()");
                    return;

                }
            }
            // Goal type "3" is the only type with an amount, so its cell is shown and the
            // neighbouring cell shrinks to 27px.
            if (drpTaskType.SelectedValue == "3")
            {
                TDtotal.Style["display"] = "block";
                TD1.Style["height"] = (27).ToString() + "px";
            }
            // The employee picker writes its choice back into EmpNo and txtemployee.
            ShowModalDialogClientReturn(searchbtn, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "EmpNo|txtemployee", "reqemp");
        }
    }

   


    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            string actioncommand = Request.QueryString["op"].Trim();

            int ReturnKey;

            Model = new TargetAndPlanData();
            Model.SGO_EMP_NO = EmpNo.Value.Trim();
            Model.SGO_GOAL_TYP_CD = Lorrolio.CRMS.Common.Method.FixToInt(drpTaskType.SelectedValue.ToString().Trim());
            // SGO_PERIOD is always saved as 0.
            Model.SGO_PERIOD = 0;
            Model.SGO_CALL_CNT = Lorrolio.CRMS.Common.Method.FixToInt(txttarget.Text.Trim());
            // The amount is kept only for type "3", and a blank box saves as 0.
            if (drpTaskType.SelectedValue.Trim() == "3")
                Model.SGO_TRAN_AMT = (txttotal.Text.Trim() == "" ? 0 : Lorrolio.CRMS.Common.Method.FixToDec(txttotal.Text.Trim()));
            else
                Model.SGO_TRAN_AMT = 0;

            Model.SGO_START_DT = Lorrolio.CRMS.Common.Method.FixToDateTime(txtstarttime.Text.Trim());
            Model.SGO_CREATE_BY = UserInfo.EMP_EMP_NO;
            Model.SGO_CTREATE_DT = System.DateTime.Now;
            Model.SGO_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            Model.SGO_LST_MAINT_DT = System.DateTime.Now;
            Model.SGO_DEFAULT = "";
            Model.SGO_END_DT = Lorrolio.CRMS.Common.Method.FixToDateTime(txtendtime.Text.Trim());
            Model.SGO_DEFAULT = this.txtRemarks.Text.Trim();
            // For new records, the key returned by Add is used as the log reference before the
            // window closes.
            if (actioncommand.ToLower() == "new")
            {

                ReturnKey = TargetBL.Add(Model);
                WriteBusinessLog(ConstantEnum.LogClass.Target, ReturnKey.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);

                ExecuteClientFunction("CloseWindow()");

            }
            else if (actioncommand.ToLower() == "edit" && Request.QueryString["key"] != null)
            {
                // Edit checks again that the record still exists, because it may have been deleted
                // after the form opened.
                this.Model.SGO_KEY = Lorrolio.CRMS.Common.Method.FixToInt(Request.QueryString["key"].ToString().Trim());
                if (TargetBL.GetModel(Model.SGO_KEY) == null)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    ExecuteClientFunction("CloseWindow()");
                    return;

                }
                TargetBL.Update(Model);
                WriteBusinessLog(ConstantEnum.LogClass.Target, Model.SGO_KEY.ToString().Trim(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                Errmsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                btnSave.Enabled = false;
                searchbtn.Enabled = false;
                txtstarttime.Enabled = false;
                txtendtime.Enabled = false;
                btnClose.Attributes.Remove("onclick");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // After a successful update, the form is locked and returnValue is set to true for
                // the window that opened it.
                ExecuteClientFunction("window.returnValue=true");

            }

        }
        catch (Exception Exp)
        {
            // Exceptions are only logged, and the user sees no message.
            WriteExceptionLog(Exp);
        }
    }
    protected void drpTaskType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // This uses the same show/hide rule as first load; other types hide the amount and restore
        // a height of 50px.
        if (drpTaskType.SelectedValue == "3")
        {
            TDtotal.Style["display"] = "block";
            TD1.Style["height"] = (27).ToString() + "px";
        }
        else
        {
            TDtotal.Style["display"] = "none";
            TD1.Style["height"] = (50).ToString() + "px";
        }
    }
}
