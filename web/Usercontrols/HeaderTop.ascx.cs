/*
 * Renders the page header. On first load it fills the language list, shows the signed-in user's
 * name and group, hides the advert and shows either the registered company name or a localised
 * unregistered label. Submitting a language stores the choice in a static on PageBase, a year-long
 * cookie and the session, then sends the top window to default.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class Usercontrols_HeaderTop : UserControlBase
{
    RegisterClientBll bl = new RegisterClientBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Skipped on postback; the controls keep their values through view state.
        if (!IsPostBack)
        {
            //多语言
            BindLanguage();

            //显示当前用户所在的用户组
            lblUser.Text = UserInfo.EMP_NAME + " " + UserInfo.USER_GRP_NAME;

            //砍广告
            myAdv.Visible = false;

            if (RegisterClientBll.ConfigInfo.IsRegister)
            {
                RegisterClientBll bll = new Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll();
                lblRegisterInfo.Text = bll.GetCompanyInfoModel().CP_NAME;
            }
            else
            {
                lblRegisterInfo.Text = GetMutillanguage("Header_Label_UnRegister");
            }

        }
    }
    /// <summary>
    /// 绑定多语言
    /// </summary>
    private void BindLanguage()
    {
        string strErr = "";
        Lorrolio.CRMS.BLL.LanguageSetBA languagebll = new Lorrolio.CRMS.BLL.LanguageSetBA();
        DataSet ds = languagebll.GetAllValidLanguage(ref strErr);
        ddlLanguage.DataTextField = "Lan_Name_Key";
        ddlLanguage.DataValueField = "Lan_ID";
        ddlLanguage.DataSource = ds;
        ddlLanguage.DataBind();
        // Language IDs are compared with the current culture's LCID. For example, an item with
        // value "2052" is preselected when the thread culture's LCID is 2052; otherwise the first
        // bound item stays selected.
        string currentLcid = System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString();
        if (ddlLanguage.Items.FindByValue(currentLcid) != null)
            ddlLanguage.SelectedValue = currentLcid;
    }
    protected void btnSubmit_ServerClick(object sender, EventArgs e)
    {
        if (ddlLanguage.SelectedValue != "")
        {
            //修改Cokie
            PageBase.CurrenLanguageID = int.Parse(ddlLanguage.SelectedValue);
            HttpCookie cookies = new HttpCookie("MyCultureInfo", ddlLanguage.SelectedValue);
            cookies.Expires = System.DateTime.Now.AddYears(1);
            HttpContext.Current.Response.Cookies.Add(cookies);
            //修改Session
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(PageBase.CurrenLanguageID);
            Session["MySessiionCultureInfo"] = cultureInfo;
            //注册脚本
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Changing window.top rather than this frame reloads the whole page layout under the
            // new culture.
            sb.AppendFormat("<script>window.top.location.href='{0}';</script>", Page.ResolveUrl("~/default.aspx"));
            Page.ClientScript.RegisterStartupScript(typeof(string), "LanKey", sb.ToString());
        }
    }
}
