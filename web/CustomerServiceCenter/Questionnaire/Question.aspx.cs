/*
 * Shows the header of the questionnaire named by invNo, stores it in session under "Questionnaire"
 * for AddQuestion to read, and asks the client to list its questions.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;

public partial class CustomerServiceCenter_Questionnaire_Question : PageBase
{
    QuestionnaireLogic logic = new QuestionnaireLogic();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            string invNo = Request.QueryString["invNo"];
            Questionnaire inv = logic.GetInvestigateByInvNo(invNo);
            lblNo.Text = inv.InvId;
            lblName.Text = HttpUtility.HtmlEncode(inv.InvName);
            lblState.Text = inv.InvStateDescr;
            lblType.Text = inv.InvTypeDescr;
            lblStartDate.Text = inv.IvnStartDt;
            lblEndDate.Text = inv.InvEndDt;
            ExecuteClientFunction("ShowQuestions('" + EncodeJsString(invNo) + "')");
            // Written on first load only; AddQuestion reads this entry, so this page must be
            // opened before it.
            SessionState["Questionnaire"] = inv;

        }
    }

    private static string EncodeJsString(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.')
            {
                sb.Append(c);
            }
            else
            {
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
        }
        return sb.ToString();
    }
}
