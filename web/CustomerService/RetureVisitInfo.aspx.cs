/*
 * Records one handling or follow-up entry for a consultation or complaint. On first load,
 * Page_Load localizes the labels and stamps the current time. It shows the satisfaction row only
 * for actionType 2 and prefills the pending employee from the record named by relationKey. The
 * employee picker dialog writes back into hdnWaitEmp and txtWaitEmp. btnSave_Click builds a
 * ReturnVisit from the query string and the form, adds it, and then disables Save, so one page
 * load writes at most one record.
 */
using System;
using System.Web;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Entities.CustomerService;

/// <summary>
/// 咨询 (revType=1)、投诉 (revType=2) 的处理 (actionType=1) 与回访 (actionType=2)：写一笔处理记录 (RETURN_VISIT)
/// </summary>
public partial class CustomerService_RetureVisitInfo : PageBase
{
    protected KYlabel lblDealDate;
    protected System.Web.UI.WebControls.TextBox txtDealDate;
    protected KYlabel lblResult;
    protected System.Web.UI.WebControls.TextBox txtResult;
    protected KYRequiredFieldValidator reqResult;
    protected System.Web.UI.HtmlControls.HtmlTableRow trSatis;
    protected KYlabel lblSatis;
    protected System.Web.UI.WebControls.DropDownList ddlSatis;
    protected KYlabel lblWaitEmp;
    protected System.Web.UI.WebControls.TextBox txtWaitEmp;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnWaitEmp;
    protected KYButton btnSearchEmp;
    protected KYlabel lblMsg;
    protected KYButton btnSave;
    protected KYButton btnClose;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the response expire at once, so the browser fetches the form again instead of
        // reusing a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            lblDealDate.Text = GetMutillanguage("CustomerService_ProcessDT");
            lblResult.Text = GetMutillanguage("SalesBehavior_Result");
            lblSatis.Text = GetMutillanguage("Report_Satisfaction");
            lblWaitEmp.Text = GetMutillanguage("CustomerService_WaitEmp");
            btnSave.Text = GetMutillanguage("COMMON_Button_Save");
            btnClose.Text = GetMutillanguage("COMMON_Button_Close");
            // Short date plus 24-hour time in the current culture. btnSave_Click parses this text
            // back with FixToDateTime, so a user edit must keep a parsable form.
            txtDealDate.Text = string.Format("{0:d} {0:HH:mm}", DateTime.Now);
            UIHelper.BindCodesToDdl(ddlSatis, "COMP_CUST_STATIS", false);
            // 满意度只在回访时填写
            trSatis.Visible = Request["actionType"] == "2";

            // 待处理人默认为咨询、投诉的建立人
            string relationKey = Method.FixToString(Request["relationKey"]);
            // Any revType other than "1", including a missing one, is looked up as a complaint.
            if (Request["revType"] == "1")
            {
                Advisories adv = new AdvisoriesBL().GetModel(relationKey);
                if (adv != null)
                {
                    hdnWaitEmp.Value = adv.ADV_CREATE_BY;
                }
            }
            else
            {
                Complaint comp = new ComplainBL().GetModel(relationKey);
                if (comp != null)
                {
                    hdnWaitEmp.Value = comp.CLP_EMP_NO;
                }
            }
            // The name shown comes from whichever employee number was set above. The text box
            // stays blank when no employee matches.
            EMPLOYEE emp = new EmployeeBL().GetModel(hdnWaitEmp.Value);
            if (emp != null)
            {
                txtWaitEmp.Text = emp.EMP_NAME;
            }
            // The picker gets a different program id per revType. The "hdnWaitEmp|txtWaitEmp" pair
            // names the two controls the dialog fills on return.
            int prog = Request["revType"] == "1" ? (int)ConstantEnum.UserControl.GridViewRequest_CustomerRequest : (int)ConstantEnum.UserControl.CustomerServiceComplaintList;
            ShowModalDialogClientReturn(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single&RetureVisit=" + prog, 863, 650, "hdnWaitEmp|txtWaitEmp");
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        // An empty result runs page validation so reqResult shows its message, and nothing is
        // saved.
        if (UIHelper.CheckIsNullOrEmpty(this.txtResult))
        {
            this.Page.Validate();
            return;
        }
        ReturnVisit model = new ReturnVisit();
        model.REV_ADV_CLP_KEY = Method.FixToString(Request["relationKey"]);
        model.REV_TYPE = Method.FixToInt(Request["revType"]);
        model.REV_RESULT_TYPE = Method.FixToInt(Request["actionType"]);
        model.REV_DEALWITH_DT = Method.FixToDateTime(txtDealDate.Text.Trim());
        model.REV_DEALWITH_BY = UserInfo.EMP_EMP_NO;
        model.REV_RESULT = txtResult.Text.Trim();
        // Satisfaction is stored only when the row is visible, which is set on first load for
        // actionType 2. Otherwise 0 is written.
        model.REV_CUST_SATIS = trSatis.Visible ? Method.FixToInt(ddlSatis.SelectedValue) : 0;
        model.REV_NEXT_ACTION = 0;
        model.REV_WAIT_EMP_NO = hdnWaitEmp.Value;
        // The entry is saved as already completed, with no next action.
        model.REV_COMPLETE_FG = true;
        model.REV_CREAT_DT = DateTime.Now;
        new ReturnVisitBL().Add(model);
        // Save is disabled after the add so a second click cannot write a duplicate entry. The
        // client function returnVal then receives 1.
        btnSave.Enabled = false;
        lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
        ExecuteClientFunction("returnVal(1)");
    }
}
