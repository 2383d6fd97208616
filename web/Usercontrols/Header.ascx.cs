/*
 * Builds the header's navigation as raw HTML strings written into server containers, filtering
 * every menu row through CheckProductVerMenu. OnInit runs on every request and renders the
 * top-level buttons into mastmenuContainer; Page_Load, on the first request only, renders the
 * grouped second-level items into submenuContainer. Both read MenuNav rows for UserInfo.USER_ID
 * and pass MENU_TEXT through the multi-language helper. Each button's id mainMenu{id} pairs with
 * the group div subMenu{id}, and client functions DisplaySubMenu, loadMainPage and onMouseOn_Out
 * drive them. The exit button ends the session and sends the top window to the login page.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Text;
using System.Threading;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Web.Profile;
using Lorrolio.CRMS.Entities;

public partial class Usercontrols_Header : UserControlBase
{
    protected HtmlGenericControl mastmenuContainer;
    protected HtmlAnchor smsSend;
    protected HtmlAnchor emailSend;
    protected HtmlGenericControl divDashBoard;
    protected ImageButton imgBtnExit;
    protected HtmlGenericControl submenuContainer;

    /// <summary>
    /// Captured once per control instance from the request thread's culture; the menu builders use
    /// it to choose between the "midst"/"offupmidst" CSS classes and their "_en" variants.
    /// </summary>
    int currLanID = Thread.CurrentThread.CurrentCulture.LCID;

    /// <summary>
    /// Read when the control is constructed, so a missing ReportPath appSetting throws a
    /// NullReferenceException before any event runs.
    /// </summary>
    string reportPath = ConfigurationManager.AppSettings["ReportPath"].ToString();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DataTable tb = null;
            tb = MenuNav.GetSubMenu(UserInfo.USER_ID);
            MutiLanguageHelper.GetMutillanguageDataTable(tb, new string[] { "MENU_TEXT" });
            // Empty select codes are passed; CreateSubMenu fetches the top menu itself to group
            // these rows.
            this.CreateSubMenu(tb, string.Empty, string.Empty);
            this.imgBtnExit.AlternateText = this.GetMutillanguage("COMMON_Logout");
            this.imgBtnExit.ToolTip = this.GetMutillanguage("COMMON_Logout");
            ShowOrHiddenSomeFunction();
        }
    }

    private void ShowOrHiddenSomeFunction()
    {
        // Each link is shown only when the product version includes the function and the user also
        // has Browse rights on it.
        smsSend.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.SMSSEND)
            && Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SMSSEND, ConstantEnum.Operate.Browse)
            ;

        emailSend.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.EMAILSEND)
            && Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EMAILSEND, ConstantEnum.Operate.Browse)
            ;
        
        if (!RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.ECHAET)) //仪表盘
        {
            // The dashboard stays in the markup but is hidden through CSS rather than Visible,
            // which would drop it from the output.
            divDashBoard.Style.Add("display", "none");
        }
    }

    private void InitMutiLang()
    {
   
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        DataTable tb = null;
        {
            tb = MenuNav.GetTopMenu(UserInfo.USER_ID);
            MutiLanguageHelper.GetMutillanguageDataTable(tb, new string[] { "MENU_TEXT" });
            // Running here rather than in Page_Load means the top menu is rebuilt on postbacks as
            // well as the first request.
            this.CreateMastMenu(tb, true);
            InitMutiLang();
        }
    }

    private void CreateMastMenu(DataTable tb, bool firstSelect)
    {
        StringBuilder mastMenu = new StringBuilder();
        bool addFlag = true;
        string menuListID;

        foreach (DataRow dr in tb.Rows)
        {
            menuListID = dr["MENU_ID"].ToString();
            if (RegisterClientBll.CheckProductVerMenu(menuListID))
            {
                // Only the first licensed row gets the focused styling and isCurrentFocus="true";
                // every later one uses the "_none" classes, so rows skipped by the license check
                // never take focus.
                if (addFlag)
                {
                    mastMenu.Append("<span>\n")
                            .Append("   <div class=\"button_left\">&nbsp;</div>\n")
                            .Append("   <div isCurrentFocus=\"true\" class=\"button_midst\" id=\"mainMenu" + dr["MENU_ID"].ToString() + "\" onMouseOut=\"onMouseOn_Out(this,'_none')\" onMouseOver=\"onMouseOn_Out(this,'')\" onclick=\"" + string.Format("DisplaySubMenu(this,'subMenu{0}')", dr["MENU_ID"].ToString()) + "\">\n");
                    // The two listed LCIDs get the "midst" class and any other culture gets
                    // "midst_en".
                    mastMenu.Append((this.currLanID == 1028 || this.currLanID == 2052 ? "       <div class=\"midst\" nowrap=\"nowrap\" >" : "       <div class=\"midst_en\" nowrap=\"nowrap\" >") + dr["MENU_TEXT"].ToString() + "</div>\n")
                            .Append("   </div>\n")
                            .Append("   <div class=\"button_right\">&nbsp;</div>\n")
                            .Append("</span>\n");
                    addFlag = false;
                }
                else
                {
                    mastMenu.Append("<span>\n")
                            .Append("   <div class=\"button_left_none\">&nbsp;</div>\n")
                            .Append("   <div isCurrentFocus=\"false\" class=\"button_midst_none\" id=\"mainMenu" + dr["MENU_ID"].ToString() + "\" onMouseOut=\"onMouseOn_Out(this,'_none')\" onMouseOver=\"onMouseOn_Out(this,'')\" onclick=\"" + string.Format("DisplaySubMenu(this,'subMenu{0}')", dr["MENU_ID"].ToString()) + "\">\n");
                    mastMenu.Append((this.currLanID == 1028 || this.currLanID == 2052 ? "       <div class=\"midst\" nowrap=\"nowrap\" >" : "       <div class=\"midst_en\" nowrap=\"nowrap\" >") + dr["MENU_TEXT"].ToString() + "</div>\n")
                            .Append("   </div>\n")
                            .Append("   <div class=\"button_right_none\">&nbsp;</div>\n")
                            .Append("</span>\n");

                }
            }
        }

        this.mastmenuContainer.InnerHtml = mastMenu.ToString();
    }

    private void CreateSubMenu(DataTable tb, string selectMenuCode, string ptCode)
    {
        StringBuilder subMenu = new StringBuilder();
        // The parent list is queried again so each submenu group follows the top-menu order and
        // gets its subMenu{id} id.
        DataTable topMenu = MenuNav.GetTopMenu(UserInfo.USER_ID);
        DataRow[] subDr;
        string href = string.Empty, strMenuText = string.Empty;
        bool showFlag = true;
        int t = 0;
        foreach (DataRow dr in topMenu.Rows)
        {
            if (RegisterClientBll.CheckProductVerMenu(dr["MENU_ID"].ToString()))
            {
                // DataTable.Select with a "MENU_PARENT_ID = id" filter; a top item with no
                // children emits no div at all.
                subDr = tb.Select("MENU_PARENT_ID = " + dr["MENU_ID"].ToString());
                if (subDr.Length != 0)
                {
                    // The first emitted group is visible ("show"), the rest start hidden
                    // ("show_none"), so DisplaySubMenu can swap them.
                    if (showFlag)
                    {
                        subMenu.Append("<div class=\"show\" id=\"subMenu" + dr["MENU_ID"].ToString() + "\">\n");
                        showFlag = false;
                    }
                    else
                    {
                        subMenu.Append("<div class=\"show_none\" id=\"subMenu" + dr["MENU_ID"].ToString() + "\">\n");
                    }
                    foreach (DataRow item in subDr)
                    {
                        if (dr["MENU_ID"].ToString() == "8")
                        {
                            // Children of top menu 8 get reportPath prefixed; this writes into the
                            // caller's DataTable row and happens before the license check.
                            item["MENU_URL"] = this.reportPath + "/" + item["MENU_URL"].ToString();
                        }
                        if (PageBase.KeyEnable == "0")
                        {
                            strMenuText = item["MENU_TEXT"].ToString();
                            // The skip compares the row's text with a localized resource string,
                            // so the row text must already be in the current language.
                            if (strMenuText == GetMutillanguage("SMENUFUNC_MENUTEXT_10009_19"))
                            {
                                continue;
                            }
                        }
                        href = "loadMainPage('{0}',this)";
                        // For example MENU_URL "a.aspx" yields onclick
                        // "loadMainPage('a.aspx',this)".
                        href = string.Format(href, item["MENU_URL"].ToString());

                        if(RegisterClientBll.CheckProductVerMenu(item["MENU_ID"].ToString()))
                        {
                            subMenu.Append("    <span>\n")
                                .Append("       <div class=\"offup_left_none\">&nbsp;</div>\n")
                                .Append("       <div id=\"subMenuItme" + t.ToString() + "\" class=\"offup_none\" isCurrentFocus=\"false\"  onMouseOut=\"onMouseOn_Out(this,'_none')\" onMouseOver=\"onMouseOn_Out(this,'')\" onclick=\"" + href + "\">\n");
                            subMenu.Append((this.currLanID == 1028 || this.currLanID == 2052 ? "           <div class=\"offupmidst\" nowrap=\"nowrap\" >" : "           <div class=\"offupmidst_en\" nowrap=\"nowrap\" >") + item["MENU_TEXT"].ToString() + "</div>\n")
                                .Append("       </div>\n")
                                .Append("       <div class=\"offup_right_none\">&nbsp;</div>\n")
                                .Append("   </span>\n");

                            // t counts only appended items across all groups, so subMenuItme ids
                            // stay unique in the page, e.g. 0–2 for group one and 3 onward for the
                            // next.
                            t++;
                        }
                    }

                    subMenu.Append("</div>\n");
                }
            }
        }
        this.submenuContainer.InnerHtml = subMenu.ToString();
    }

    protected void ibtnExit_Click(object sender, EventArgs e)
    {
       
    }

    protected void imgBtnExit_Click(object sender, ImageClickEventArgs e)
    {
        // The log and online-user updates run only for a known user; sign-out and redirect happen
        // regardless.
        if (UserInfo != null)
        {
            if (Session["LogID"] != null)
            {
                // LogID from the session identifies the login record, which is stamped with the
                // current time.
                LogHelper.WriteSystemLog(Method.FixToInt(Session["LogID"]), DateTime.Now);
            }
            UserOnlineBL objUser = new UserOnlineBL();
            objUser.ForceExitLoginedUser(UserInfo.USER_ID);
        }
 
        FormsAuthentication.SignOut();
        HttpContext.Current.Response.Cookies.Remove("CRM62");
        StringBuilder logOutFunctionScript = new StringBuilder();
        string loginUrl = System.Web.Security.FormsAuthentication.LoginUrl;
        // window.top is used so the redirect replaces the whole frameset instead of only the frame
        // holding this header.
        logOutFunctionScript.AppendFormat("<script>window.top.location.href='{0}';</script>", loginUrl);
        // Registered as a startup script, so it runs after the postback response loads.
        Page.ClientScript.RegisterStartupScript(typeof(string), "QuitKey", logOutFunctionScript.ToString());
    }


}
