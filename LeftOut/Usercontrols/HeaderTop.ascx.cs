/*
 * Shows the signed-in user's name and group and lets the user switch the interface language. On
 * the first request the drop-down is filled with the valid languages and preselected to the
 * current culture. Submitting stores the chosen language ID in PageBase, in a one-year cookie and
 * in the session, then reloads the top window at the default page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Threading;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;


using Lorrolio.CRMS.BLL;
using System.Text;

public class Usercontrols_HeaderTop : UserControlBase
{
    protected KYlabel KYlabel1;
    protected Label lblUser;
    protected DropDownList ddlLanguage;
    protected System.Web.UI.HtmlControls.HtmlInputSubmit btnSubmit;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindLanguage();
            
            lblUser.Text = UserInfo.EMP_NAME + " " + UserInfo.USER_GRP_NAME;
            
        }
    }

    private void BindLanguage()
    {
        string filterstring = "";
        LanguageSetBA langba = new LanguageSetBA();
        System.Data.DataSet ds = langba.GetAllValidLanguage(ref filterstring);
        ddlLanguage.DataTextField = "Lan_Name_Key";
        ddlLanguage.DataValueField = "Lan_ID";
        ddlLanguage.DataSource = ds;
        ddlLanguage.DataBind();
        // Matches on the LCID as a string. When the current culture is not in the list, the
        // default selection is kept.
        ListItem currentItem = ddlLanguage.Items.FindByValue(System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString());
        if (currentItem != null)
            ddlLanguage.SelectedValue = currentItem.Value;
    }

    protected void btnSubmit_ServerClick(object sender, EventArgs e)
    {
        if (ddlLanguage.SelectedValue != "")
        {
            PageBase.CurrenLanguageID = int.Parse(ddlLanguage.SelectedValue);
            HttpCookie cookie = new HttpCookie("MyCultureInfo", ddlLanguage.SelectedValue);
            cookie.Expires = DateTime.Now.AddYears(1);
            HttpContext.Current.Response.Cookies.Add(cookie);

            // Throws when the selected ID is not a culture ID that the runtime knows.
            CultureInfo myCI = new CultureInfo(PageBase.CurrenLanguageID);
            Session["MySessiionCultureInfo"] = myCI;

            System.Text.StringBuilder jsblock = new System.Text.StringBuilder();
            // Reloading from window.top lets the whole page render again under the new culture.
            jsblock.AppendFormat("<script>window.top.location.href='{0}';</script>", Page.ResolveUrl("~/default.aspx"));
            Page.ClientScript.RegisterStartupScript(typeof(string), "LanKey", jsblock.ToString());
        }
    }
}
