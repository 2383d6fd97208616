/*
 * Shows one customer's answers to a questionnaire: it loads the answers for invNo and custKey and
 * the full questionnaire, has CreateHtml write them into a file together with the employee id, and
 * navigates the client to that file on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;

public partial class CustomerServiceCenter_Questionnaire_ViewCustAnswer : PageBase
{
    QuestionnaireLogic logic = new QuestionnaireLogic();

    protected void Page_Load(object sender, EventArgs e)
    {
        
            DataTable dtResult = logic.GetAnswerForInv(Request.QueryString["invNo"], Request.QueryString["custKey"]);
            Questionnaire quest = logic.GetAllInfoOfInvByInvNo(Request.QueryString["invNo"]);
            CreateHtml createHtml = new CreateHtml();
            string filename = createHtml.PopulateHemlWithAnswer(quest, dtResult, UserInfo.EmployeeID);
            ExecuteClientFunction("Navigation('../Files/" + filename + "')");
       
    }
}
