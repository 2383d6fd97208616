/*
 * Static helpers for ASP.NET Web Forms pages. They fill drop-down and radio lists from
 * business-layer lookups, where code descriptions are fetched per language through
 * CodeDescription. They also switch whole control trees between editable and read-only looks, and
 * attach date-picker scripts driven by an XML file under App_Data. Other members stream a GridView
 * as an Excel download, validate text input, and spell money amounts in Chinese capital numerals.
 * The class has no fields, so calls share no state; each call creates the business objects it
 * needs. Order matters only within a page flow: a list must be bound before SetDropdowListValue
 * can select one of its items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;
using System.Drawing;
using System.Data.OleDb;

using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common.Controls.CustomSearch;
using Lorrolio.CRMS.Common;

/// <summary>
/// Chooses which regular expression CheckValidationExpression applies to a control's text.
/// </summary>
public enum ValidationExpressionType
{
    Email = 0,
    Figure = 1
}


public class UIHelper
{
    /// <summary>
    /// Every member is static, so an instance carries nothing and the helpers are called through
    /// the class name.
    /// </summary>
    public UIHelper()
    {
    }

    /// <summary>
    /// 收件人的类别 (EmailBLL 的接收人列表)：1 邮件
    /// </summary>
    public enum CustomerType
    {
        CustType = 1
    }

    /// <summary>
    /// 动态绑定代码定义于指定的DropDownList中（下拉框），首项为空选项
    /// </summary>
    public static void BindCodesToDdl(DropDownList ddlControl, string codeType)
    {
        // Passes true, so the bound list always starts with a blank item whose text and value are
        // both empty.
        BindCodesToDdl(ddlControl, codeType, true);
    }

    /// <summary>
    /// 动态绑定代码定义于指定的DropDownList中（下拉框）
    /// </summary>
    /// <param name="ddlControl">要绑定的控件</param>
    /// <param name="codeType">编码类型</param>
    /// <param name="insertEmpty">是否插入空选项</param>
    public static void BindCodesToDdl(DropDownList ddlControl,
        string codeType,
        bool insertEmpty)
    {
        // The two column names must match the columns of the data set returned below, or DataBind
        // fails to find them.
        CodeDescription codedesc = new CodeDescription();
        ddlControl.DataTextField = "CDE_CODE_DESCR";
        ddlControl.DataValueField = "CDE_CODE";
        // the descriptions are language keys: shown in the user's language
        ddlControl.DataSource = codedesc.GetCodeDescrByTypeID(codeType, MutiLanguageHelper.GetCurrentLangID());
        // Binding comes before the insert because DataBind replaces the item collection, which
        // would drop a blank item added earlier.
        ddlControl.DataBind();
        if (insertEmpty)
        {
            // A selected blank item has an empty SelectedValue, which CheckIsNullOrEmpty counts as
            // empty.
            ddlControl.Items.Insert(0, "");
        }
    }
    /// <summary>
    /// Selects the item whose value equals the given value exactly: the match is case-sensitive and
    /// nothing is trimmed. If no item matches, nothing is marked selected, so the list shows its
    /// first item. Values should be unique, because a DropDownList accepts only one selected item.
    /// </summary>
    public static void SetDropdowListValue(DropDownList ddlControl, string value)
    {
        // Clearing first drops any earlier selection, so only the matched item ends up selected.
        ddlControl.ClearSelection();
        foreach (ListItem item in ddlControl.Items)
        {
            if (item.Value == value)
            {
                item.Selected = true;
            }
        }
    }

    /// <summary>
    /// 动态绑定代码定义于指定的RadioButtonList中（单选）
    /// </summary>
    /// <param name="rblControl"></param>
    /// <param name="codeType"></param>
    public static void BindCodesToRbl(RadioButtonList rblControl,
        string codeType)
    {
        // Works like BindCodesToDdl but with no blank item, so a radio list always offers only
        // real codes.
        CodeDescription codedesc = new CodeDescription();
        rblControl.DataTextField = "CDE_CODE_DESCR";
        rblControl.DataValueField = "CDE_CODE";
        rblControl.DataSource = codedesc.GetCodeDescrByTypeID(codeType, MutiLanguageHelper.GetCurrentLangID());
        rblControl.DataBind();
    }
    /// <summary>
    /// 取得指定的代码的描述信息(当前语言)
    /// </summary>
    /// <param name="codeType">代码类型</param>
    /// <param name="codeID">代码值</param>
    /// <returns></returns>
    public static string GetCodeDescrByID(string codeType,
        string codeID)
    {
        // Loads the whole code list of the type in the current language and scans it row by row.
        // The first row whose trimmed code equals the trimmed codeID wins, so " 01 " finds the row
        // coded "01". If nothing matches, the result is an empty string.
        string result = string.Empty;

        CodeDescription codedesc = new CodeDescription();
        CodeDescrData codeData = codedesc.GetCodeDescrByTypeID(codeType, MutiLanguageHelper.GetCurrentLangID());

        // Only the first table of the returned data set is searched.
        foreach (DataRow dataRow in codeData.Tables[0].Rows)
        {
            if (dataRow["CDE_CODE"].ToString().Trim() == codeID.Trim())
            {
                result = dataRow["CDE_CODE_DESCR"].ToString();
                break;
            }
        }

        // An empty string here means either no matching code or a matching row with an empty
        // description.
        return result;
    }

    /// <summary>
    /// 取得指定的代码的描述信息(多语言)
    /// </summary>
    /// <param name="codeType">代码类型</param>
    /// <param name="codeID">代码值</param>
    /// <param name="lang">语言参数</param>
    /// <returns></returns>
    public static string GetCodeDescrByID(string codeType, string codeID, int lang)
    {
        // Same lookup as the overload above, but for an explicit language id instead of the
        // current one.
        string result = string.Empty;

        CodeDescription codedesc = new CodeDescription();
        CodeDescrData codeData = codedesc.GetCodeDescrByTypeID(codeType, lang);

        foreach (DataRow dataRow in codeData.Tables[0].Rows)
        {
            if (dataRow["CDE_CODE"].ToString().Trim() == codeID.Trim())
            {
                result = dataRow["CDE_CODE_DESCR"].ToString();
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 控制GridView中的删除功能Button的Enable属性
    /// </summary>
    /// <param name="gv">目标GridView实例</param>
    /// <param name="checkBoxID">CheckBoxID</param>
    /// <returns></returns>
    public static bool CtrlDeleteBtnEnable(GridView gv, string checkBoxID)
    {
        //gv为空或者参数为空，可删除
        if (gv == null || string.IsNullOrEmpty(checkBoxID))
        {
            return true;
        }

        // Returns true as soon as one row holds an enabled checkbox with that id. A grid with no
        // rows gives false, and so does one whose rows all lack the checkbox or have it disabled;
        // for three rows with disabled checkboxes the result is false.
        bool result = false;
        foreach (GridViewRow r in gv.Rows)
        {
            CheckBox ctl = r.FindControl(checkBoxID) as CheckBox;

            // Rows without the checkbox, such as rows that lack it in their template, are skipped
            // rather than failing.
            if (ctl != null && ctl.Enabled)
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// 动态绑定员工组信息于指定的DropDownList中（下拉框）
    /// </summary>
    /// <param name="ddlControl">要绑定的控件</param>
    /// <param name="insertEmpty">是否插入空选项</param>
    public static void BindGroupToDdl(DropDownList ddlControl,
        bool insertEmpty)
    {
        // Text comes from UG_GROUP_NAME and the value from UG_ID of the group list, bound before
        // the optional blank item for the reason given in BindCodesToDdl.
        UserGroupBL bll = new UserGroupBL();



        ddlControl.DataTextField = "UG_GROUP_NAME";
        ddlControl.DataValueField = "UG_ID";

        ddlControl.DataSource = bll.GetGroupList();

        ddlControl.DataBind();
        if (insertEmpty)
        {
            ddlControl.Items.Insert(0, "");
        }
    }
    /// <summary>
    /// 动态绑定销售代表于指定的DropDownList中（下拉框）
    /// </summary>
    /// <param name="ddlControl">要绑定的控件</param>
    /// <param name="custKey">custKey</param>
    public static void BindSalesToDdl(DropDownList ddlControl,
        string custKey)
    {
        // Lists the employees returned as owners of the customer key, with no blank item, so the
        // first owner is selected by default.
        CustOwnerBL bll = new CustOwnerBL();

        ddlControl.DataTextField = "CER_EMP_NAME";
        ddlControl.DataValueField = "CER_EMP_NO";

        ddlControl.DataSource = bll.GetCustOwnerEmpInfoList(custKey);
        ddlControl.DataBind();
    }
    /// <summary>
    /// 动态绑定销售代表于指定的DropDownList中（下拉框）
    /// </summary>
    /// <param name="ddlControl">要绑定的控件</param>
    /// <param name="custKey">custKey</param>
    /// <param name="insertEmpty">是否插入空值</param>
    public static void BindSalesToDdl(DropDownList ddlControl,
        string custKey, bool insertEmpty)
    {
        // Same binding as the overload above; the blank item is inserted after DataBind so the
        // binding does not remove it.
        CustOwnerBL bll = new CustOwnerBL();

        ddlControl.DataTextField = "CER_EMP_NAME";
        ddlControl.DataValueField = "CER_EMP_NO";

        ddlControl.DataSource = bll.GetCustOwnerEmpInfoList(custKey);
        ddlControl.DataBind();
        if (insertEmpty)
        {
            ddlControl.Items.Insert(0, "");
        }
    }
    /// <summary>
    /// 为WebControl控件设置时间插件
    /// </summary>
    /// <param name="controls"></param>
    public static void SetCalendarToWebControl(params WebControl[] controls)
    {
        // Each control is made read-only so a date can be entered only through the picker script.
        // The config path is resolved and the file is loaded again for every control. Because the
        // path comes from HttpContext.Current, this must run inside a request.
        foreach (WebControl ctrl in controls)
        {
            ctrl.Attributes.Add("ReadOnly", "ReadOnly");
            string calendarLangConfig = HttpContext.Current.Server.MapPath("~/App_Data/CalendarLangConfig.xml");
            System.Globalization.CultureInfo info = System.Threading.Thread.CurrentThread.CurrentCulture;
            int LCID = info.LCID;
            //当前语言配置文件不存在，则走默认的配置。
            if (File.Exists(calendarLangConfig))
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(calendarLangConfig);

                // Picks the Language node whose ID child equals the current culture's LCID as
                // text. When the file or the node is absent, the plain WdatePicker() click handler
                // is used instead.
                XmlNode xn = xd.SelectSingleNode("Calendar/Languages/Language[ID='" + (LCID).ToString() + "']");
                //如果当前语言的时间插件配置不存在，也走默认的配置。
                if (xn != null)
                {
                    XmlNode jsNode = xd.SelectSingleNode("Calendar/Javascript");
                    XmlNodeList nodeList = xd.SelectNodes("Calendar/Javascript/Event");
                    foreach (XmlNode jsItemNode in nodeList)
                    {
                        // Each Event node names an attribute, such as onclick. Its value is the
                        // Function text used as a format string, with {0} set to the language's
                        // Code and {1} set to the culture's short date pattern. A Function of
                        // f('{0}','{1}'), a Code of x and a pattern of yyyy/M/d give
                        // f('x','yyyy/M/d'). The config must supply Function and Code children
                        // here.
                        ctrl.Attributes.Add(jsItemNode.InnerText, string.Format(jsNode["Function"].InnerText, xn["Code"].InnerText, info.DateTimeFormat.ShortDatePattern));
                    }
                    // The optional Css node replaces the control's CssClass rather than adding to
                    // it.
                    if (jsNode["Css"] != null)
                        ctrl.CssClass = jsNode["Css"].InnerText;
                }
                else
                {
                    // Default picker: the call has no arguments, so no language or date format is
                    // passed to it.
                    ctrl.Attributes.Add("onclick", "WdatePicker()");
                }
            }
            else
            {
                ctrl.Attributes.Add("onclick", "WdatePicker()");
            }
        }
    }

    /// <summary>
    /// 为WebControl控件设置时间插件
    /// </summary>
    /// <param name="controls"></param>
    public static void SetCalendarToWebControl(params HtmlControl[] controls)
    {
        // Same steps as the WebControl overload, for plain HTML controls, which have no CssClass
        // property.
        foreach (HtmlControl ctrl in controls)
        {
            ctrl.Attributes.Add("ReadOnly", "ReadOnly");
            string calendarLangConfig = HttpContext.Current.Server.MapPath("~/App_Data/CalendarLangConfig.xml");
            System.Globalization.CultureInfo info = System.Threading.Thread.CurrentThread.CurrentCulture;
            int LCID = info.LCID;
            //当前语言配置文件不存在，则走默认的配置。
            if (File.Exists(calendarLangConfig))
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(calendarLangConfig);

                XmlNode xn = xd.SelectSingleNode("Calendar/Languages/Language[ID='" + (LCID).ToString() + "']");
                //如果当前语言的时间插件配置不存在，也走默认的配置。
                if (xn != null)
                {
                    XmlNode jsNode = xd.SelectSingleNode("Calendar/Javascript");
                    XmlNodeList nodeList = xd.SelectNodes("Calendar/Javascript/Event");
                    foreach (XmlNode jsItemNode in nodeList)
                    {
                        ctrl.Attributes.Add(jsItemNode.InnerText, string.Format(jsNode["Function"].InnerText, xn["Code"].InnerText, info.DateTimeFormat.ShortDatePattern));
                    }
                    // HTML controls receive the Css text as a raw class attribute.
                    if (jsNode["Css"] != null)
                        ctrl.Attributes.Add("class", jsNode["Css"].InnerText);
                }
                else
                {
                    ctrl.Attributes.Add("onclick", "WdatePicker()");
                }
            }
            else
            {
                ctrl.Attributes.Add("onclick", "WdatePicker()");
            }
        }
    }

    /// <summary>
    /// 根据语言ID设置时间插件
    /// </summary>
    /// <param name="LanguageID">语言ID</param>
    /// <param name="controls"></param>
    public static void SetCalendarToWebControl(int LanguageID, params WebControl[] controls)
    {
        // Unlike the overloads above, the caller chooses the language, and the date format comes
        // from the config rather than the thread culture.
        foreach (WebControl ctrl in controls)
        {
            ctrl.Attributes.Add("ReadOnly", "ReadOnly");
            string calendarLangConfig = HttpContext.Current.Server.MapPath("~/App_Data/CalendarLangConfig.xml");
            //当前语言配置文件不存在，则走默认的配置。
            if (File.Exists(calendarLangConfig))
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(calendarLangConfig);

                // The given LanguageID is matched against the ID child of each Language node.
                XmlNode xn = xd.SelectSingleNode("Calendar/Languages/Language[ID='" + LanguageID + "']");
                //如果当前语言的时间插件配置不存在，也走默认的配置。
                if (xn != null)
                {
                    XmlNode jsNode = xd.SelectSingleNode("Calendar/Javascript");
                    XmlNodeList nodeList = xd.SelectNodes("Calendar/Javascript/Event");
                    foreach (XmlNode jsItemNode in nodeList)
                    {
                        // {1} is taken from the Language node's dateFmt child, which must exist
                        // for every configured language.
                        ctrl.Attributes.Add(jsItemNode.InnerText, string.Format(jsNode["Function"].InnerText, xn["Code"].InnerText, xn["dateFmt"].InnerText));
                    }
                    if (jsNode["Css"] != null)
                        ctrl.CssClass = jsNode["Css"].InnerText;
                }
                else
                {
                    ctrl.Attributes.Add("onclick", "WdatePicker()");
                }
            }
            else
            {
                ctrl.Attributes.Add("onclick", "WdatePicker()");
            }
        }
    }
    /// <summary>
    /// 转换datetime为短日期格式的string
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public static string ConverDate(DateTime date)
    {
        // Uses the current thread culture's short date pattern, the same pattern that
        // CurrentDateFormat reports.
        return date.ToShortDateString();
    }
    /// <summary>
    /// 当前语言的短日期格式 (报表的日期参数)
    /// </summary>
    public static string CurrentDateFormat
    {
        // Read on each access, so it follows the culture of the thread that handles the request.
        get { return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; }
    }
    /// <summary>
    /// 修正TEXT参数
    /// </summary>
    /// <param name="text">原始TEXT</param>
    /// <returns></returns>
    public static string CorrectText(string text)
    {
        // A null text throws here; text made only of whitespace comes back as an empty string.
        text = text.Trim();
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        // Whitespace runs are collapsed before the tag steps, so the newlines those steps insert
        // are kept.
        text = Regex.Replace(text, @"[\s]{2,}", " ");	//	两个或多个空格替换成一个空格
        // Turns <br>, <br/> and any tag beginning with p into a newline. A <br /> written with a
        // space is not matched and is simply removed by the tag-stripping step below.
        text = Regex.Replace(text, @"(<[b|B][r|R]/*>)+|(<[p|P](.|\n)*?>)", "\n");	//	<br>或<p>标签替换成换行符   
        text = Regex.Replace(text, @"(\s*&[n|N][b|B][s|S][p|P];\s*)+", " ");	//	将多个空白替换成一个空格
        // Strips all remaining tags. Traced from the start, "a   b<br/>c&nbsp;&nbsp;d <b>it's</b>"
        // becomes "a b", a newline, "c d it's", before the quotes are doubled.
        text = Regex.Replace(text, @"<(.|\n)*?>", string.Empty);	//	去掉所有html标记   
        // Doubling each single quote is the escape form for a quote inside a single-quoted SQL
        // string, so the result is no longer the raw text; it's becomes it''s.
        text = text.Replace("'", "''");

        return text;
    }
    /// <summary>
    /// 改变Control下子Control状态
    /// </summary>
    /// <param name="ctl">Control</param>
    /// <param name="enable">状态</param>
    public static void ChangeControlsEnable(Control ctl, bool enable)
    {
        // A control with no children is changed itself. For a container, only its descendants
        // change, never the container. Disabled controls get a grey #e5e5e5 background and enabled
        // ones a white #FFFFFF background.
        if (ctl.Controls.Count == 0)
        {
            // Text boxes are switched through ReadOnly rather than Enabled, so their text stays
            // visible and selectable.
            if (ctl is TextBox)
            {
                (ctl as TextBox).ReadOnly = !enable;
                if (!enable)
                {
                    (ctl as TextBox).BackColor = Color.FromName("#e5e5e5");
                }
                else
                {
                    (ctl as TextBox).BackColor = Color.FromName("#FFFFFF");
                }
            }
            else if (ctl is DropDownList)
            {
                if (!enable)
                {
                    (ctl as DropDownList).BackColor = Color.FromName("#e5e5e5");
                }
                else
                {
                    (ctl as DropDownList).BackColor = Color.FromName("#FFFFFF");
                }
                (ctl as DropDownList).Enabled = enable;
            }
            else if (ctl is RadioButton)
            {
                (ctl as RadioButton).Enabled = enable;
            }
            else if (ctl is CheckBox)
            {
                (ctl as CheckBox).Enabled = enable;
            }
            else if (ctl is CheckBoxList)
            {
                (ctl as CheckBoxList).Enabled = enable;
            }
            else if (ctl is RadioButtonList)
            {
                (ctl as RadioButtonList).Enabled = enable;
            }
            else if (ctl is HtmlTextArea)
            {
                (ctl as HtmlTextArea).Disabled = !enable;
                if (!enable)
                {
                    (ctl as HtmlTextArea).Style[HtmlTextWriterStyle.BackgroundColor] = "#e5e5e5";

                }
                else
                {
                    (ctl as HtmlTextArea).Style[HtmlTextWriterStyle.BackgroundColor] = "#FFFFFF";
                }

            }
            else if (ctl is ImageButton)
            {
                (ctl as ImageButton).Enabled = enable;
                // Disabling clears every attribute of the image button, including script handlers.
                // Enabling it again does not restore them.
                if (!enable)
                {
                    (ctl as ImageButton).Attributes.Clear();
                }
            }
            else if (ctl.HasControls())
            {
                ChangeControlsEnable(ctl, enable);
            }
        }
        else
        {
            // Listed types among the direct children are handled here. Other children that have
            // children of their own are walked recursively, so controls at any depth are reached.
            foreach (Control c in ctl.Controls)
            {
                if (c is TextBox)
                {
                    (c as TextBox).ReadOnly = !enable;
                    if (!enable)
                    {
                        (c as TextBox).BackColor = Color.FromName("#e5e5e5");
                    }
                    else
                    {
                        (c as TextBox).BackColor = Color.FromName("#FFFFFF");
                    }

                }
                else if (c is DropDownList)
                {
                    if (!enable)
                    {
                        (c as DropDownList).BackColor = Color.FromName("#e5e5e5");
                    }
                    else
                    {
                        (c as DropDownList).BackColor = Color.FromName("#FFFFFF");
                    }
                    (c as DropDownList).Enabled = enable;
                }
                else if (c is RadioButton)
                {
                    (c as RadioButton).Enabled = enable;
                }
                else if (c is CheckBox)
                {
                    (c as CheckBox).Enabled = enable;
                }
                else if (c is CheckBoxList)
                {
                    (c as CheckBoxList).Enabled = enable;
                }
                else if (c is RadioButtonList)
                {
                    (c as RadioButtonList).Enabled = enable;
                }
                else if (c is HtmlTextArea)
                {
                    (c as HtmlTextArea).Disabled = !enable;
                    if (enable == false)
                    {
                        (c as HtmlTextArea).Style[HtmlTextWriterStyle.BackgroundColor] = "#e5e5e5";
                    }
                    else
                    {
                        (c as HtmlTextArea).Style[HtmlTextWriterStyle.BackgroundColor] = "#FFFFFF";
                    }

                }
                else if (c is ImageButton)
                {
                    (c as ImageButton).Enabled = enable;
                    if (!enable)
                    {
                        (c as ImageButton).Attributes.Clear();
                    }
                }
                else if (c.HasControls())
                {
                    // Recursion continues below containers such as panels or table cells, using
                    // the same rules.
                    ChangeControlsEnable(c, enable);
                }
            }
        }
    }
    /// <summary>
    /// 将GRIDVIEW内数据导出到EXCEL中
    /// </summary>
    /// <param name="gv">数据源</param>
    /// <param name="fileName">EXCEL文件名</param>
    public static void GridViewToExcel(GridView gv, string fileName)
    {
        // The grid must belong to a page, because the response is taken from gv.Page.
        HttpResponse Response = gv.Page.Response;
        Response.Clear();
        // With buffering on, Clear has already dropped any page output written so far, and nothing
        // is sent until Flush, so the download holds only the grid.
        Response.Buffer = true;
        Response.Charset = "UTF-8";
        // The file name is URL-encoded as UTF-8 so non-ASCII names survive in the header. The .xls
        // extension is always appended, so the caller passes a name without it.
        Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8) + ".xls");
        Response.ContentEncoding = System.Text.Encoding.UTF8;

        Response.ContentType = "application/ms-excel";
        StringWriter sw = new StringWriter();
        HtmlTextWriter htw = new HtmlTextWriter(sw);
        // The grid's rendered HTML table is what the file contains. Rendering a GridView outside
        // the page's form normally requires the page to override VerifyRenderingInServerForm, or
        // RenderControl throws.
        gv.RenderControl(htw);
        Response.Output.Write(sw.ToString());
        Response.Flush();
        Response.End();
        gv.Dispose();
    }



    /// <summary>
    /// 客户管理 客户信息 添加 传送短信 邮件
    /// </summary>
    /// <param name="smsVal"></param>
    /// <param name="mailVal"></param>
    /// <returns></returns>
    public static string AlertSmsAndEmailMsg(bool smsVal, bool mailVal)
    {
        // Builds the message from localized texts. The SMS text comes first, a comma separates the
        // two only when both flags are set, and both flags false give an empty string.
        string msg = "";

        if (smsVal)
        {
            msg += GetMutillanguage("COMMON_MESSAGE_Send_success");
        }
        // The comma is added only when both sends succeeded; for example, true and true give the
        // SMS text, a comma, then the email text.
        if (smsVal == true)
        {
            if (mailVal == true)
            {
                msg += ",";
            }
        }
        if (mailVal)
        {
            msg += GetMutillanguage("COMMON_Email_Send_success");
        }
        return msg;

    }

    protected static string GetMutillanguage(string key)
    {
        // A null or empty key returns an empty string without asking the language helper.
        string value = "";
        if (!string.IsNullOrEmpty(key))
        {
            value = Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguage(key);
        }

        return value;
    }

    /// <summary>
    /// 获取默认的每页记录条数
    /// </summary>
    public static int DefaultPageSize
    {
        get
        {
            // Forwards to PageBase, so every grid using this property shares one configured page
            // size.
            return PageBase.DefaultPageSize;
        }
    }

    #region - Numberical TextBox Controller
    /// <summary>
    /// 数字文本框数字位清零和千分号X分隔功能javascript
    /// </summary>
    /// <param name="tx">作用源TEXTBOX</param>
    /// <param name="How">作用位数0:整数,1:一位小数，2:保留二位小数，3:三位小数，4:四位小数</param>
    public static void AutoFormatNumber(TextBox tx, int How)
    {
        // A negative precision falls back to two decimals. Values above 4 pass through unchanged
        // to the client script.
        if (How < 0)
        {
            How = 2;
        }

        // Calls a client-side AutoFormatNumber function on change, so that script must be present
        // on the page; How = -1 produces AutoFormatNumber(this,2).
        string scriptFuction = "AutoFormatNumber(this," + How.ToString() + ")";

        tx.Attributes.Add("onchange", scriptFuction);

    }
    #endregion

    /// <summary>
    /// 校验control的文本是不是ValidationExpressionType对应的合法的类型
    /// </summary>
    /// <param name="ctl"></param>
    /// <param name="veT"></param>
    /// <returns></returns>
    public static bool CheckValidationExpression(Control ctl, ValidationExpressionType veT)
    {
        // Starts as valid, so empty text, an unsupported control type and an unknown enum value
        // all return true. Required fields are checked separately with CheckIsNullOrEmpty.
        bool isVaild = true;
        string txt = "";
        // Only TextBox and HtmlInputText are read; any other control leaves txt empty.
        if (ctl is TextBox)
        {
            txt = (ctl as TextBox).Text;
        }
        else if (ctl is HtmlInputText)
        {
            txt = (ctl as HtmlInputText).Value;
        }
        if (!string.IsNullOrEmpty(txt))
        {
            switch (veT)
            {
                case ValidationExpressionType.Email:
                    isVaild = Regex.IsMatch(txt, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
                    break;
                case ValidationExpressionType.Figure:
                    // Anchored to the whole text and limited to ASCII digits, so "12" passes while
                    // "-1", "1.5" and "1,000" fail.
                    isVaild = Regex.IsMatch(txt, @"^[0-9]*$");
                    break;
                default:
                    break;
            }
        }
        return isVaild;

    }

    #region 判定 查询

    /// <summary>
    /// 判定control中的值是否为null or empty
    /// </summary>
    /// <param name="ctl"></param>
    /// <returns></returns>
    public static bool CheckIsNullOrEmpty(params Control[] ctl)
    {
        // Stays false for an empty argument list, so passing no controls reports nothing empty.
        bool result = false;
        if (ctl.Length > 0)
        {
            foreach (var item in ctl)
            {
                // Matching uses the exact runtime type name. A control derived from one of these
                // types falls to the default branch and is treated as not empty.
                switch (item.GetType().ToString())
                {
                    case "System.Web.UI.WebControls.TextBox":
                        result = string.IsNullOrEmpty(((TextBox)item).Text);
                        break;
                    case "System.Web.UI.HtmlControls.HtmlInputText":
                        result = string.IsNullOrEmpty(((HtmlInputText)item).Value);
                        break;
                    case "System.Web.UI.HtmlControls.HtmlTextArea":
                        result = string.IsNullOrEmpty(((HtmlTextArea)item).Value);
                        break;
                    case "System.Web.UI.HtmlControls.HtmlInputHidden":
                        result = string.IsNullOrEmpty(((HtmlInputHidden)item).Value);
                        break;
                    case "System.Web.UI.WebControls.HiddenField":
                        result = string.IsNullOrEmpty(((HiddenField)item).Value);
                        break;
                    case "System.Web.UI.WebControls.DropDownList":
                        result = string.IsNullOrEmpty(((DropDownList)item).SelectedValue);
                        break;
                    case "System.Web.UI.HtmlControls.HtmlSelect":
                        result = string.IsNullOrEmpty(((HtmlSelect)item).Value);
                        break;
                    default:
                        break;
                }
                // Stops at the first empty control. For a filled text box followed by a drop-down
                // showing its blank first item, the result is true at the second control.
                if (result)
                {
                    break;
                }
            }
        }
        return result;
    }

    #endregion

    #region 查询条件变色
    /// <summary>
    /// 查询条件变色
    /// </summary>
    /// <param name="ctl"></param>
    /// <param name="enable"></param>
    public static void ChangeSearchControlsEnable(Control ctl, bool enable)
    {
        // Unlike ChangeControlsEnable, only the direct children of a container go through
        // ChangeCtrlStatus. Deeper levels fall back to ChangeControlsEnable.
        if (ctl.Controls.Count == 0)
        {
            
            ChangeCtrlStatus(ctl, enable);
        }
        else
        {
            // Each direct child is handled by type, so the custom search controls are recognized
            // at this level.
            foreach (Control c in ctl.Controls)
            {
                ChangeCtrlStatus(c, enable);
            }
        }
    }

    /// <summary>
    /// 改变查询控件
    /// </summary>
    /// <param name="ctl"></param>
    /// <param name="enable"></param>
    private static void ChangeCtrlStatus(Control ctl, bool enable)
    {
        //单个控件状态转换
        if (ctl is TextBox)
        {
            (ctl as TextBox).ReadOnly = !enable;
            // Text boxes are switched through ReadOnly and recoloured, grey #e5e5e5 when disabled
            // and white #FFFFFF when enabled, the same as ChangeControlsEnable.
            if (!enable)
            {
                (ctl as TextBox).BackColor = Color.FromName("#e5e5e5");
            }
            else
            {
                (ctl as TextBox).BackColor = Color.FromName("#FFFFFF");
            }
        }
        else if (ctl is KYTextBoxSearch)//客户
        {
            // The custom search controls are switched only through their own ReadOnly property; no
            // background colour is set for them here.
            KYTextBoxSearch kyTxt = ctl as KYTextBoxSearch;
            kyTxt.ReadOnly = !enable;
        }
        else if (ctl is KYTextBoxSearchWithDrp)//账号
        {
            KYTextBoxSearchWithDrp kyTxt = ctl as KYTextBoxSearchWithDrp;
            kyTxt.ReadOnly = !enable;
        }
        else if (ctl is KYNumRange)//金额
        {
            KYNumRange kyTxt = ctl as KYNumRange;
            kyTxt.ReadOnly = !enable;
        }
        else if (ctl is KYDatePicker)//日期
        {
            KYDatePicker kyTxt = ctl as KYDatePicker;
            kyTxt.ReadOnly = !enable;
        }
        else if (ctl is KYTextBoxForCust)//客户地址
        {
            KYTextBoxForCust kyTxt = ctl as KYTextBoxForCust;
            kyTxt.ReadOnly = !enable;
        }
        else if (ctl is KYProvince)//省
        {
            KYProvince kyTxt = ctl as KYProvince;
            kyTxt.ReadOnly = !enable;
        }
        else if (ctl is KYCity)//市
        {
            KYCity kyTxt = ctl as KYCity;
            kyTxt.ReadOnly = !enable;
        }
        else if (ctl is KYCountry)//国家
        {
            KYCountry kyTxt = ctl as KYCountry;
            kyTxt.ReadOnly = !enable;
        }
        else if (ctl is DropDownList)//下拉菜单
        {
            // Drop-downs are both recoloured and disabled, the same as ChangeControlsEnable does.
            if (!enable)
            {
                (ctl as DropDownList).BackColor = Color.FromName("#e5e5e5");
            }
            else
            {
                (ctl as DropDownList).BackColor = Color.FromName("#FFFFFF");
            }
            (ctl as DropDownList).Enabled = enable;
        }

        else if (ctl is CheckBox)
        {
            (ctl as CheckBox).Enabled = enable;
        }

        else if (ctl is ImageButton)
        {
            (ctl as ImageButton).Enabled = enable;
        }
        else if (ctl.HasControls())
        {
            // Any other container is handed to ChangeControlsEnable. Its descendants then follow
            // that method's rules, which include clearing image button attributes, and the
            // search-control branches above do not apply to them.
            ChangeControlsEnable(ctl, enable);
        }
    }
    #endregion

    #region 导出
    /// <summary>
    /// 导出前改变状态
    /// </summary>
    /// <param name="controls"></param>
    /// <param name="readonlyFg"></param>
    public static void ChangeReadOnlyAttributeInControl(WebControl[] controls, bool readonlyFg)
    {
        // Sets or removes the raw HTML readonly attribute; server-side properties such as
        // TextBox.ReadOnly are left as they are.
        foreach (WebControl ctrl in controls)
        {
            if (readonlyFg)
            {
                // The attribute is assigned by indexer, so calling this twice with true leaves a
                // single readonly attribute.
                ctrl.Attributes["readonly"] = "readonly";
            }
            else
            {
                ctrl.Attributes.Remove("readonly");
            }
        }
    }
    #endregion

    #region 字符检查
    /// <summary>
    /// 判断是否为日期型
    /// </summary>
    /// <param name="s">输入值</param>
    /// <returns></returns>
    public static bool isDateTime(string s)
    {
        // Null or empty input counts as valid, so optional date fields pass; for example, "abc"
        // returns false below.
        if (string.IsNullOrEmpty(s)) return true;
        try
        {
            // Parsing follows the current culture, so the same text can pass under one culture and
            // fail under another. Any exception is turned into false.
            Convert.ToDateTime(s);
            return true;
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// 判断是否为整数
    /// </summary>
    /// <param name="inputData">输入值</param>
    /// <returns></returns>
    public static bool IsNumber(string inputData)
    {
        // Null or empty input returns true, so optional fields pass.
        if (string.IsNullOrEmpty(inputData)) return true;

        // Allows only ASCII digits, with no sign, separator or decimal point; "007" passes and
        // "-5" fails.
        Regex reg1 = new Regex("^[0-9]*$");//整数
        return reg1.Match(inputData).Success;
    }
    /// <summary>
    /// 判断是否为小数
    /// </summary>
    /// <param name="inputData">输入值</param>
    /// <returns></returns>
    public static bool IsDecimal(string inputData)
    {
        if (string.IsNullOrEmpty(inputData)) return true;

        // Needs at least two digits with an optional dot between them: "1.5" and "12" pass, while
        // "5", ".5" and "1." fail. The number of decimals is not limited.
        Regex reg2 = new Regex("^[0-9]+[.]?[0-9]+$");//小数
        return reg2.Match(inputData).Success;
    }
    /// <summary>
    /// 判断是否为金额,小数或整数
    /// </summary>
    /// <param name="inputData">输入值</param>
    /// <returns></returns>
    public static bool IsMoney(string inputData) {
        // Single digits such as "5" pass through IsNumber and "1.5" through IsDecimal; negative
        // values and thousands separators fail both.
        return IsNumber(inputData) || IsDecimal(inputData);
    }
    #endregion

    /// <summary>
    /// 把数字(金额)转换成中文大写, 如 1200.50 → 壹仟贰佰元伍角
    /// </summary>
    /// <param name="number">金额</param>
    /// <returns></returns>
    public static string ConvertInt(string number)
    {
        // digits maps 0 to 9 onto capital numerals by index. places holds the thousands, hundreds
        // and tens units of a four-digit group; a ones digit has no unit.
        const string digits = "零壹贰叁肆伍陆柒捌玖";
        const string places = "仟佰拾";
        // decimal.Parse follows the current culture and throws on invalid text. Math.Round on a
        // decimal rounds half to even, so 1.005 becomes 1.00.
        decimal money = Math.Round(decimal.Parse(number), 2);
        // The cast drops the fraction; for 1200.50, yuan is 1200.
        long yuan = (long)money;
        // The amount is already rounded to two places, so this is exact: 1200.50 gives 50.
        int cents = (int)((money - yuan) * 100);
        // Groups of four digits, listed from lowest: none, ten-thousands, hundred-millions, and
        // ten-thousands again for the group above 10^12. Only digits below 10^16 are read.
        string[] groupUnits = { "", "万", "亿", "万" };
        string result = "";
        // Records a pending zero that is written once before the next non-zero digit, and only
        // after something has already been written.
        bool zero = false;
        for (int g = 3; g >= 0; g--)
        {
            // Extracts the g-th four-digit group counted from the right; for 10005, g=1 gives 1
            // and g=0 gives 5.
            int group = (int)(yuan / (long)Math.Pow(10000, g) % 10000);
            if (group == 0)
            {
                // A skipped all-zero group leaves a zero pending when higher digits exist, so
                // 100000001 reads as one hundred-million, zero, one.
                zero = result.Length > 0;
                continue;
            }
            // A group below 1000 that follows higher groups begins with a zero digit; for 10005
            // the low group 5 gets a zero in front.
            if (result.Length > 0 && group < 1000)
            {
                zero = true;
            }
            for (int i = 0, div = 1000; i < 4; i++, div /= 10)
            {
                // d walks the group's digits from thousands down to ones. Leading zeros before any
                // output set no pending zero.
                int d = group / div % 10;
                if (d == 0)
                {
                    zero = zero || result.Length > 0;
                    continue;
                }
                // Writes the pending zero, then the digit and its unit. For 1200 this writes
                // thousand and hundred digits, leaving the trailing zeros unwritten.
                result += (zero ? "零" : "") + digits[d] + (i < 3 ? places[i].ToString() : "");
                zero = false;
            }
            result += groupUnits[g];
            zero = false;
        }
        // The yuan unit appears only when the integer part is non-zero, so 0.05 starts directly
        // with the cents.
        if (result.Length > 0)
        {
            result += "元";
        }
        // A whole amount ends with the whole marker. An amount of 0 returns only that marker,
        // because result is still empty.
        if (cents == 0)
        {
            return result + "整";
        }
        // The tens digit of the cents is the jiao digit; 50 cents write five jiao.
        if (cents >= 10)
        {
            result += digits[cents / 10] + "角";
        }
        else if (result.Length > 0)
        {
            // With no jiao but some yuan, a zero is inserted, so 1.05 reads one yuan, zero, five
            // fen.
            result += "零";
        }
        // A zero fen digit is omitted, so 1200.50 ends at five jiao.
        if (cents % 10 > 0)
        {
            result += digits[cents % 10] + "分";
        }
        return result;
    }
}
