/*
 * Resets the system's business data after taking a database backup. On first load it shows the
 * init button only to users with the import right, hides the analysis row when the product version
 * check fails, and puts localized messages into hidden fields for client script. The init click
 * checks the typed execution password against a stored hash, backs up the database, and records
 * the backup at the top of an XML list. It then runs either a full reset from a SQL script, which
 * clears caches and signs the user out, or a per-module reset chosen by checkboxes. InitParameter
 * fills the four connection fields from the connection string before the backup object is built
 * from them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using System.Xml;
using Lorrolio.CRMS.Entities;
using System.Collections.Generic;

public partial class SystemSetting_SystemInit : global::PageBase
{
    #region 变量

    private BackUpRestoreBL brBL = new BackUpRestoreBL();
    private BackUpRestore brModel = new BackUpRestore();

    //------------数据库连接参数
    /// <summary>
    /// 服务器地址
    /// </summary>
    private string strServer = "";
    /// <summary>
    /// 连接数据库用户名
    /// </summary>
    private string strUser = "";
    /// <summary>
    /// 连接数据库密码
    /// </summary>
    private string strPwd = "";
    /// <summary>
    /// 数据库名称
    /// </summary>
    private string strDB = "";

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The button's visibility uses the Import right, which is checked separately from the
            // page access review below.
            btnInit.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SystemSetting_SystemInit, ConstantEnum.Operate.Import);
            //进行访问验证
            base.AuthorizationReview(ConstantEnum.UserControl.SystemSetting_SystemInit);

            //产品版本控制 市场分析模块
            if (!RegisterClientBll.CheckProductVerMenu("4"))
            {
                // The analysis row is hidden when CheckProductVerMenu("4") returns false.
                t_Analysis.Visible = false;
            }

            // Hidden fields let client-side script show these localized texts without a postback.
            hfSRmsg.Value = GetMutillanguageForScript("System_SelectMore");
            hfConfirmMsg.Value = GetMutillanguageForScript("System_SystemInit");

            PageBase.ShowModalDialog2(this.btnChangePassword, "COMMON_Button_ChangeExecutePassword", @"SystemSetting/SystemInitPasswordRework.aspx", 320, 250, true);
        }
    }

    /// <summary>
    /// 初始化系统
    /// </summary>
    public void btnInit_Click(object sender, EventArgs e)
    {
        SystemInitBL sysBll = new SystemInitBL();
        SysInfoBL infoBL = new SysInfoBL();

        // The execution password hash is the value of SysInfo record 20. If that record is
        // missing, the handler ends without a message.
        SysInfo sysPassword = infoBL.Select(20);
        if (sysPassword == null)
        {
            return;
        }

        // HashPasswordForStoringInConfigFile returns uppercase hex, and the comparison is
        // case-sensitive, so the stored value must be in the same form.
        string password = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5");//执行密码
        if (sysPassword.Sys_Value != password)
        {
            DisplayClientMessageByLanKey("SystemSetting_ExecutePasswordError");
            LbMsg.Text = "";
            return;
        }

        string sqlPath = Server.MapPath("~/App_Data/Initialize_DB.sql");

        //--------先备份再初始化  --------

        try
        {

            //--------获取备份目录

            string xmlPath = Server.MapPath("~/App_Data/DataBaseBackupList.xml");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlPath);
            // The first child of the list is used as the template for the new entry and also
            // supplies the backup folder. If the list is empty, no backup is taken, but the reset
            // still runs.
            XmlNode backuproot = xmlDoc.DocumentElement.FirstChild;
            if (backuproot != null)
            {
                // Must come before DataBackupRestore is constructed, because it fills the four
                // connection fields that the constructor reads.
                InitParameter();

                Lorrolio.CRMS.Common.Fucntions.DataBackupRestore dataBackup = new Lorrolio.CRMS.Common.Fucntions.DataBackupRestore(strServer, strUser, strPwd, strDB);

                DateTime optime = DateTime.Now;
                // The name is a fixed prefix, a 14-digit timestamp, an underscore and a random
                // non-negative integer.
                string dbName = "KYCRM_" + optime.ToString("yyyyMMddHHmmss") + "_" + new Random().Next().ToString();

                string backupDir = backuproot.ChildNodes[0].InnerText;
                if (dataBackup.DbBackup(backupDir, dbName))
                {
                    // The clone keeps the template's layout: a value attribute and children for
                    // the folder, the file name, the operator, the time and an empty last field.
                    XmlNode newNode = backuproot.CloneNode(true);

                    newNode.Attributes["value"].Value = dbName;
                    newNode.ChildNodes[0].InnerText = backupDir;
                    newNode.ChildNodes[1].InnerText = dbName + ".Bak";
                    newNode.ChildNodes[2].InnerText = UserInfo.EMP_NAME;
                    newNode.ChildNodes[3].InnerText = optime.ToString(Lorrolio.CRMS.Common.DateTimeEx.DATETIME_FORMAT);
                    newNode.ChildNodes[4].InnerText = "";
                    // Inserting before the old first entry keeps the newest backup at the top.
                    xmlDoc.DocumentElement.InsertBefore(newNode, backuproot);
                    xmlDoc.Save(xmlPath);
                    xmlDoc = null;

                    WriteBusinessLog(ConstantEnum.LogClass.DatabaseBackUpRestoreEntity, dbName, ConstantEnum.LogEditType.Add);
                }

            }

            xmlDoc = null;

        }
        catch (Exception)
        {
            // Any exception during the backup step stops the reset before any data is touched.
            LbMsg.Text = GetMutillanguage("System_InitFail");
            return;

        }

        //--------------------------------

        if (SystemSetting.Checked)//全部初始化
        {
            string url = "../LoginPage.aspx";
            bool isdelemp = false;
            // A result of 1 means success; any other value is reported as a failure.
            int result = sysBll.SystemInit(sqlPath, isdelemp, base.AccessFrom);
            if (result == 1)
            {
                //清空所有缓存
                HttpContext.Current.Cache.Remove(Lorrolio.CRMS.Entities.ConstantEnum.Cache.AuthDepRefCache.ToString());
                // These caches would otherwise keep serving permission and module data from before
                // the reset.
                HttpContext.Current.Cache.Remove(Lorrolio.CRMS.Entities.ConstantEnum.Cache.AuthOpRefCache.ToString());
                HttpContext.Current.Cache.Remove(Lorrolio.CRMS.Entities.ConstantEnum.Cache.ModuleInfoCache.ToString());
                if (!String.IsNullOrEmpty(base.AccessFrom))
                {
                    HttpContext.Current.Cache.Remove(base.AccessFrom);
                }
                //提示初始化成功，并返回登录页
                this.Page.RegisterStartupScript("ad", "<script>alert('" + GetMutillanguage("System_InitSuccess") + "');window.top.location.href='" + url + "'</script>");
                // The startup script alerts the user and sends the top window to the login page
                // once the response renders.
                FormsAuthentication.SignOut();
                //退出系统

            }
            else
            {
                LbMsg.Text = GetMutillanguage("System_InitFail");
            }

        }
        else
        {
            // The argument order must match the SystemInit overload: customer, service, sales,
            // analysis, office, activity.
            if (sysBll.SystemInit(Customer.Checked, CustService.Checked, Sales.Checked, MarketingAnalysis.Checked, Office.Checked, chkActivity.Checked) == 1)
            {
                LbMsg.Text = GetMutillanguage("System_InitSuccess");
            }
            else
                LbMsg.Text = GetMutillanguage("System_InitFail");

        }
        // A log entry is written whether the reset succeeded or failed, but not after the early
        // returns.
        Lorrolio.CRMS.Common.LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SystemInitEntity, "", base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);
    }

    #region 获取数据库连接参数

    /// <summary>
    /// 获取连接数据库服务器名，用户名，密码，数据库名
    /// </summary>
    protected void InitParameter()
    {
        SqlHelper sqlHelper = SqlHelper.GetInstance();
        string tempServer = sqlHelper.ConnectionString;
        // A trailing ";" ensures the last key/value pair ends with ";", as StringCut needs.
        if (!tempServer.EndsWith(";"))//-----要加";"
        {
            tempServer += ";";
        }
        strServer = StringCut(tempServer, "Data Source=", ";");
        strUser = StringCut(tempServer, "User ID=", ";");
        strPwd = StringCut(tempServer, "Password=", ";");
        strDB = StringCut(tempServer, "Initial Catalog=", ";");
    }

    /// <summary>
    /// 从字符串中获取连接数据库的参数
    /// </summary>
    public string StringCut(string str, string bg, string ed)
    {
        // Takes the text after the first match of bg, up to the next ";". For example, "Data
        // Source=s;User ID=u;" with "User ID=" gives "u". Key matching is case-sensitive and
        // depends on exact spacing.
        string _str = str.Substring(str.IndexOf(bg) + bg.Length);
        _str = _str.Substring(0, _str.IndexOf(";"));
        return _str;
    }
    #endregion

}
