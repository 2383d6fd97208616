/*
 * Renders the header's menu HTML and handles logout. OnInit runs on every request: it fetches the
 * top menu, translates MENU_TEXT and writes one main menu button, built from the first row, into
 * mastmenuContainer. Page_Load runs only on the first request: it loads the current user's submenu
 * rows, translates them and writes the children of that same first top menu into submenuContainer,
 * then sets the localized logout text. Clicking the exit image ends the user's online record,
 * signs out of forms authentication and sends the top window to the login page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Text;
using System.Web.Security;


using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;

public class Usercontrols_Header : UserControlBase
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl mastmenuContainer;
    protected System.Web.UI.WebControls.ImageButton imgBtnExit;
    protected System.Web.UI.HtmlControls.HtmlGenericControl submenuContainer;

    /// <summary>
    /// LCID of the request thread's culture, read when the control is constructed. A value of 1028
    /// or 2052 selects the midst and offupmidst classes, and any other value selects the _en
    /// variants.
    /// </summary>
    int currLanID = System.Threading.Thread.CurrentThread.CurrentCulture.LCID;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DataTable dt = new DataTable();
            dt = MenuNav.GetSubMenu(UserInfo.USER_ID);
            // Rewrites the MENU_TEXT column into the current language before it is copied into the
            // HTML.
            MutiLanguageHelper.GetMutillanguageDataTable(dt, "MENU_TEXT");
            CreateSubMenu(dt, string.Empty, string.Empty);

            imgBtnExit.AlternateText = GetMutillanguage("COMMON_Logout");
        }
    }

    private void InitMutiLang()
    {
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        DataTable dt = MenuNav.GetTopMenu();
        if (dt != null && dt.Rows.Count > 0)
        {
            MutiLanguageHelper.GetMutillanguageDataTable(dt, "MENU_TEXT");
            CreateMastMenu(dt);
            InitMutiLang();
        }
    }
    /// <summary>
    /// 创建主菜单。
    /// </summary>
    /// <param name="tb">顶级菜单数据集</param>
    private void CreateMastMenu(DataTable tb)
    {
        StringBuilder sb = new StringBuilder();
        // Only the first top-menu row is rendered. It is marked isCurrentFocus=true and gets the
        // id mainMenu plus its MENU_ID. Its mouse handlers call onMouseOn_Out with '_none' on
        // mouse out and an empty suffix on mouse over.
        DataRow dr = tb.Rows[0];
        sb.Append("<div>\n")
        .Append("   <div class=\"button_left\">&nbsp;</div>\n")
        .Append("   <div isCurrentFocus=\"true\" class=\"button_midst1\" id=\"mainMenu" + dr["MENU_ID"].ToString() + "\" onMouseOut=\"onMouseOn_Out(this,'_none')\" onMouseOver=\"onMouseOn_Out(this,'')\" >\n")
        .Append((currLanID == 1028 || currLanID == 2052) ? "       <div class=\"midst\" nowrap=\"nowrap\" >" : "<div class=\"midst_en\" nowrap=\"nowrap\" >")
        .Append(dr["MENU_TEXT"].ToString() + "</div>\n")
        .Append("   </div>\n")
        .Append("   <div class=\"button_right\">&nbsp;</div>\n")
        .Append("</div>\n");
        mastmenuContainer.InnerHtml = sb.ToString();
    }

    /// <summary>
    /// 创建子菜单
    /// </summary>
    /// <param name="tb">整个菜单数据集</param>
    /// <param name="selectMenuCode">选择菜单代码</param>
    private void CreateSubMenu(DataTable tb, string selectMenuCode, string ptCode)
    {
        StringBuilder sb = new StringBuilder();
        // The top menu is fetched again here; when it has no rows no submenu is built.
        DataTable dtTopMenu = MenuNav.GetTopMenu();
        if (dtTopMenu == null || dtTopMenu.Rows.Count == 0)
        {
            return;
        }
        DataRow[] drs;
        string onClickJs = string.Empty;
        bool isFirst = true;
        int i = 0;
        DataRow dr = dtTopMenu.Rows[0];
        // Picks the rows of tb whose parent is the first top menu. For example, MENU_ID 5 gives
        // the filter MENU_PARENT_ID = 5. When no row matches, the container is set to an empty
        // string.
        drs = tb.Select("MENU_PARENT_ID = " + dr["MENU_ID"].ToString());
        // 如果没有子菜单，不需要增加
        if (drs.Length != 0)
        {
            if (isFirst)
            {
                sb.Append("<div class=\"show\" id=\"subMenu" + dr["MENU_ID"].ToString() + "\">\n");
                isFirst = false;
            }
            else
            {
                sb.Append("<div class=\"show_none\" id=\"subMenu" + dr["MENU_ID"].ToString() + "\">\n");
            }

            foreach (DataRow drChild in drs)
            {
                // Each child opens its MENU_URL through the client function loadMainPage and gets
                // the id subMenuItme0, subMenuItme1 and so on, taken from the counter i.
                onClickJs = "loadMainPage('{0}',this)";
                onClickJs = string.Format(onClickJs, drChild["MENU_URL"].ToString());

                sb.Append("    <div>\n")
                .Append("       <div class=\"offup_left_none\">&nbsp;</div>\n")
                .Append("       <div id=\"subMenuItme" + i.ToString() + "\" class=\"offup_none\" isCurrentFocus=\"false\"  onMouseOut=\"onMouseOn_Out(this,'_none')\" onMouseOver=\"onMouseOn_Out(this,'')\" onclick=\"" + onClickJs + "\">\n")
                .Append((currLanID == 1028 || currLanID == 2052) ? "           <div class=\"offupmidst\" nowrap=\"nowrap\" >" : "           <div class=\"offupmidst_en\" nowrap=\"nowrap\" >")
                .Append(drChild["MENU_TEXT"].ToString() + "</div>\n")
                .Append("       </div>\n")
                .Append("       <div class=\"offup_right_none\">&nbsp;</div>\n")
                .Append("   </div>\n");
                i++;
            }

            sb.Append("</div>\n");
        }
        submenuContainer.InnerHtml = sb.ToString();
    }

    protected void ibtnExit_Click(object sender, EventArgs e)
    {

    }

    protected void imgBtnExit_Click(object sender, ImageClickEventArgs e)
    {
        if (UserInfo != null)
        {
            // The online record is cleared only when user information is present, and before the
            // authentication ticket is dropped.
            UserOnlineBL userOnlineMgr = new UserOnlineBL();
            userOnlineMgr.ForceExitLoginedUser(UserInfo.USER_ID);
        }

        FormsAuthentication.SignOut();
        HttpContext.Current.Response.Cookies.Remove("CRM62");

        System.Text.StringBuilder jsblock = new System.Text.StringBuilder();
        // Setting window.top makes the outermost window navigate to the configured forms login
        // URL, even when the header sits inside a frame.
        jsblock.AppendFormat("<script>window.top.location.href='{0}';</script>", FormsAuthentication.LoginUrl);
        Page.ClientScript.RegisterStartupScript(typeof(string), "QuitKey", jsblock.ToString());
    }
}
