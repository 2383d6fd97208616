/*
 * Creates or edits a questionnaire header. On first load it binds the type codes and either fills
 * the form from the questionnaire named by invNo or shows a newly generated "H" id with the
 * description of state 0. btnSave_Click builds a Questionnaire from the form and creates or
 * updates it depending on whether invNo was given. A created questionnaire opens Question.aspx for
 * adding questions, while an update refreshes the parent page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class CustomerServiceCenter_Questionnaire_Investigate : PageBase
{
    QuestionnaireLogic logic = new QuestionnaireLogic();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            UIHelper.BindCodesToDdl(ddlType, "INV_TYPE_CD", false);
            if (Request.QueryString["invNo"] != null)
            {
                string invNo = Request.QueryString["invNo"];
                Questionnaire inv = logic.GetInvestigateByInvNo(invNo);
                lblNo.Text = inv.InvId;
                lblStatus.Text = inv.InvStateDescr;
                txtName.Text = inv.InvName;
                txtStartDate.Text = inv.IvnStartDt;
                txtEndDate.Text = inv.InvEndDt;
                ddlType.SelectedValue = inv.InvTypeCd.ToString();
            }
            else
            {
                // The id is kept in the label across postbacks, so Save stores the same id the
                // user saw.
                lblNo.Text = IDGenerator.GetID("H");
                lblStatus.Text = UIHelper.GetCodeDescrByID("INV_STATE_CD", "0");
            }
        }
    }
    /// <summary>
    /// 保存问卷主表信息
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        Questionnaire inv = new Questionnaire();
        inv.InvId = lblNo.Text;
        // The state is set to 0 on every save, updates included.
        inv.InvStateCd = 0;
        inv.InvName = txtName.Text;
        inv.InvTypeCd = Int16.Parse(ddlType.SelectedItem.Value);
        inv.IvnStartDt = txtStartDate.Text;
        inv.InvEndDt = txtEndDate.Text;
        if (Request.QueryString["invNo"] == null)
        {
            inv.InvCreateBy = UserInfo.EmployeeID;
            // Dates are stored as short date strings in the server's culture format.
            inv.InvCreateDt = DateTime.Today.ToShortDateString();
            if (logic.CreateQuestionnaire(inv))
            {
                string urlString = "Question.aspx?invNo=" + inv.InvId;
                ExecuteClientFunction("ShowOnGoing('" + urlString + "')");
                // A new id and a blank form are prepared so the next create does not reuse the id
                // just saved.
                lblNo.Text = IDGenerator.GetID("H");
                txtName.Text = "";
                txtStartDate.Text = "";
                txtEndDate.Text = "";
            }
            else
            {
                DisplayClientMessage("创建问卷失败!");
            }
        }
        else
        {
            inv.InvLstMaintBy = UserInfo.EmployeeID;
            inv.InvLstMaintDt = DateTime.Today.ToShortDateString();
            if (logic.UpdateQuestionnaire(inv))
            {
                DisplayClientMessage("更新问卷成功!");
                RefreshParentPage();
            }
            else
            {
                DisplayClientMessage("更新问卷失败!");
            }
        }
    }
}
