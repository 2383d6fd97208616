/*
 * Shows a questionnaire for review in the client's frames. With status "off" it shows the
 * ReviewHead frame and navigates to a file named after invNo. Otherwise it loads the full
 * questionnaire, has CreateHtml write it out and navigates to the returned file name. This runs on
 * every request, not only the first.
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

public partial class CustomerServiceCenter_Questionnaire_Review : PageBase
{
    QuestionnaireLogic logic = new QuestionnaireLogic();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["invNo"] != null)
        {
            if (Request.QueryString["status"] == "off")
            {
                ExecuteClientFunction("ShowReviewHead('ReviewHead.aspx');Navigation('../Files/" + EncodeJsString(Request.QueryString["invNo"]) + ".html')");
            }
            else
            {
                Questionnaire quest = logic.GetAllInfoOfInvByInvNo(Request.QueryString["invNo"]);
                CreateHtml createHtml = new CreateHtml();
                string filename = createHtml.PopulateHtml(quest);
                ExecuteClientFunction("Navigation('../Files/" + filename + "')");
            }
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
