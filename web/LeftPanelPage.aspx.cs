/*
 * Builds the left panel's HTML for the signed-in user: a shortcut menu table filtered by the
 * registered product version and a reminder table with counts, each written into a literal.
 * Nothing is built when no user is in session or the user is EMP000000. Which of the two sections
 * is shown depends on whether there are reminders, and LinkButton1_Click rebuilds both the same
 * way Page_Load does. GetRemindFg exposes one flag from the global settings to the markup.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Controls;

public partial class LeftPanelPage : PageBase
{
    /// <summary>
    /// Prefix for menu rows under parent 8; the ReportPath setting must exist or page creation
    /// throws.
    /// </summary>
    private String reportPath = System.Configuration.ConfigurationManager.AppSettings["ReportPath"].ToString();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserInfo"] != null)
        {
            if (UserInfo.EMP_EMP_NO == "EMP000000")
            {
                return;
            }
            //初始化快捷菜单
            initcontrols();

        }
    }
    private void initcontrols()
    {
        ShortCutMenuBL bllShortCut = new ShortCutMenuBL();
        DataTable dt = bllShortCut.GetUserShortCutMenu(UserInfo.USER_ID);//当前登录用户ID
        // Shared by both tables so row ids stay unique across them: with three shortcuts they are
        // td_0 to td_2 and the first reminder row is td_3.
        int i = 0;
        if (dt != null)
        {
            GetMutillanguageDataTable(dt, "MENU_TEXT");
            int ii = dt.Rows.Count;
            //根据注册版本限制，不允许访问的菜单
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                if (!RegisterClientBll.CheckProductVerMenu(dt.Rows[j]["MENU_ID"].ToString()))
                {
                    dt.Rows.RemoveAt(j);
                    j--;
                    ii--;
                }
            }
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.AppendLine("<table border=\"0\" width=\"100%\" cellpadding=\"0\" cellspacing=\"0\">");
            foreach (DataRow dr in dt.Rows)
            {
                string id = "td_" + i;
                // Rewrites MENU_URL in the DataTable itself, so the prefixed URL is what reaches
                // the onclick handler.
                if (dr["MENU_PARENT_ID"].ToString() == "8") dr["MENU_URL"] = reportPath + "/" + dr["MENU_URL"].ToString();
                // The URL is handed to the client FocusLeftMenu function when the row is clicked;
                // the anchor itself carries no href.
                str.AppendFormat(" <tr onclick =\"FocusLeftMenu(1,this,'{1}')\" id =\"{0}\" ><td class=\"dot_1\" style=\"width: 23px; text-align: center;cursor: pointer;\">", id, dr["MENU_URL"]);
                str.AppendLine("    <img src=\"images/LeftMenu/dot.gif\" id=\"IMG1\"></td>");
                str.AppendLine("<td style=\"height: 20px\"  nowrap=\"nowrap\"  >");
                str.AppendFormat("<a class=\"hyper\" style =\"cursor: pointer;\" target=\"main\">{0}</a>", dr["MENU_TEXT"]);
                str.AppendLine("</td></tr>");
                i++;

            }

            str.AppendLine("</table>");
            literShortCut.Text = str.ToString();
        }

        ///初始化提醒
        DataTable reminders = new DataTable();
        AwokeBL bllAwoke = new AwokeBL();
        reminders = bllAwoke.GetListForAwake(UserInfo.EMP_EMP_NO);

        if (reminders != null)
        {
            GetMutillanguageDataTable(reminders, "RMD_TYPE_DESCR");
            System.Text.StringBuilder reminderHtml = new System.Text.StringBuilder();
            reminderHtml.AppendLine("<table border=\"0\"  width=\"100%\" cellpadding=\"0\" cellspacing=\"0\">");
            foreach (DataRow reminder in reminders.Rows)
            {
                string id = "td_" + i;
                // The reminder type is appended to the stored link as an extra rmdType parameter.
                string url = reminder["RMD_LINK"] + "&rmdType=" + reminder["RMD_TYPE"];
                // The label is the localized type text followed by the count in brackets, so a
                // count of 5 gives text(5).
                string mess = string.Format(reminder["RMD_TYPE_DESCR"] + "({0})", reminder["NUMBERS"]);
                reminderHtml.AppendFormat(" <tr onclick =\"FocusLeftMenu(1,this,'{1}')\" id =\"{0}\" ><td class=\"dot_1\" style=\"width: 23px; text-align: center\">", id, url);
                reminderHtml.AppendLine("    <img src=\"images/LeftMenu/dot.gif\" id=\"IMG1\"></td>");
                reminderHtml.AppendLine("<td style=\"height: 20px\" nowrap=\"nowrap\">");
                reminderHtml.AppendFormat("<a class=\"hyper\" style =\"cursor: pointer;\"   target=\"main\">{0}</a>", mess);
                reminderHtml.AppendLine("</td></tr>");
                i++;
            }
            reminderHtml.AppendLine("</table>");
            literReminder.Text = reminderHtml.ToString();
            // Reminders win: any reminder row shows that section and hides shortcuts; with no
            // reminders, shortcuts are shown only if some remain, otherwise the styles from the
            // markup stay.
            if (reminders.Rows.Count != 0)
            {
                divReminder.Style["display"] = "block";
                lblReminder.Style["display"] = "block";
                divShortCut.Style["display"] = "none";
                lblShortCut.Style["display"] = "none";
            }
            else
            {
                if (dt != null && dt.Rows.Count != 0)
                {
                    lblReminder.Style["display"] = "none";
                    divReminder.Style["display"] = "none";
                    divShortCut.Style["display"] = "block";
                    lblShortCut.Style["display"] = "block";
                }
            }
        }
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        if (Session["UserInfo"] != null)
        {
            if (UserInfo.EMP_EMP_NO == "EMP000000")
            {
                return;
            }
            //初始化快捷菜单
            initcontrols();
        }
    }

    public bool GetRemindFg()
    {
        // Loads all settings on every call just to read one flag.
        Lorrolio.CRMS.Entities.SystemSetting.CRMSettings settings = new Lorrolio.CRMS.BLL.CRMSetting.CRMSettingsManager().GetAllSettings();
        return settings.UsePromptRightCornerFg;
    }
}
