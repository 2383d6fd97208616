/*
 * Shows the result of a customer import by placing the success and failure counts from the request
 * into a localized template on first load. A nonzero failure count becomes a link to
 * ImportAttDown.aspx that downloads the import log for IMN_MAINID. The continue button returns to
 * the customer import configuration.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Entities.CustomerService;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.BLL;
public partial class ImportTip : PageBase
{
    #region Load
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            
            string logUrl = "";
            // Only the exact text "0" counts as no failures; any other value, even "00", produces
            // the link.
            if (Request["failCount"].ToString() != "0")
            {
                // The main id is URL-encoded and then HTML-encoded before it enters the href, and
                // the count is HTML-encoded for the link text.
                logUrl = "<a href="+"ImportAttDown.aspx?DownType=ImportLog&IMN_MAINID="+HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Request["IMN_MAINID"].ToString()))+ @"&orgiName=  style='color:blue; text-decoration:underline'>" + HttpUtility.HtmlEncode(Request["failCount"].ToString()) + " </a>";
            }
            else
            {
                 logUrl = HttpUtility.HtmlEncode(Request["failCount"].ToString());
            }
            // The template's first argument is the success count, and the second is the plain
            // failure count or the link.
            kyLblTip.Text = string.Format(tipTemplate, HttpUtility.HtmlEncode(Request["successCount"].ToString()), logUrl);
        }        
    }
    #endregion 
    private string tipTemplate
    {
        get
        {
            return GetMutillanguage("Cust_Import_CompleteTip");
        }
    }
    private string ContinueErrTipTemplate
    {
        get
        {
            return GetMutillanguage("Cust_Import_ContinueErr_Tip");
        }
    }
    #region 元素事件
    protected void KYBtnContinue_Click(object sender, EventArgs e)
    {
        //返回到配置页面
        Response.Redirect("ImportConfig.aspx?ModuleName=CUST");
    }
    #endregion
}
