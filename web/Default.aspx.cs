/*
 * Frame page that sends users without a session to the login page and builds the window title from
 * the registration state. It also chooses which start page the markup reads through StartHomePage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;


public partial class _Default :  PageBase
{
	protected void Page_Load(object sender, EventArgs e)
	{
		if (Session["UserInfo"] == null)
		{
			HttpContext.Current.Response.Cookies.Remove("CRM62");
			string url = "LoginPage.aspx";
			// Response.Redirect ends the request here, so the title logic below runs only for a
			// logged-in user.
			Response.Redirect(url);
		}
		
		Title = "CFS-CRM";
		if (!RegisterClientBll.ConfigInfo.IsRegister)
		{
			Title += string.Format("({0})", GetMutillanguage("Header_Label_UnRegister"));
		}
		else 
		{
			string companyName = new RegisterClientBll().GetCompanyInfoModel().CP_NAME;
			Title += string.Format("({0})", companyName);
		}

        // Homepage style 2 switches to SalesGoalErrand.aspx only if the product also enables the
        // sales-goal control; otherwise the default below stays.
        if (UserInfo.EMP_HOMEPAGE_STYLE_CD == 2
            && RegisterClientBll.CheckProductVerFunction(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.UC_SalesGoalErrand))
        {
            _start_homepage = "SalesGoalErrand.aspx";
        }
	}

    /// <summary>
    /// TodayErrand.aspx is the default start page.
    /// </summary>
    private string _start_homepage = "TodayErrand.aspx";
    public string StartHomePage
    {
        get { return _start_homepage; }
    }
}
