/*
 * Shows one reminder, chosen by RMDNO in the query string, on first load only: its type name,
 * date, read state, customer name and text. An unread reminder is then marked as read.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL;

/// <summary>
/// 消息详情页
/// </summary>
public partial class Studio_CareAndWake_SysRemindDetail : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            Display();
        }
    }

    #region 显示方法

    /// <summary>
    /// 界面显示
    /// </summary> 
    protected void Display()
    {
        // A missing RMDNO writes plain error text into the response and stops.
        if (Request.QueryString["RMDNO"] == null)
        {
            Response.Write("参数有误!");
            return;
        }

        string rmdNO = Request.QueryString["RMDNO"];

        SysRemind remind = new SysRemind();
        SysRemindData remindDS = remind.GetModel(rmdNO);

        // An unknown number yields an empty first table, so a not-found message replaces the
        // labels.
        if (remindDS.Tables[0].Rows.Count <= 0)
        {
            DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("SYSREMIND_NOT_FOUND"));
            return;
        }
        CodeDescription codeDescription = new CodeDescription();

        lblType.Text = codeDescription.GetCodeDescrName("RMD_TYPE_CD", remindDS.RmdType.ToString());
        lblOccurDate.Text = remindDS.RmdTrueDt.ToShortDateString();
        lblReaded.Text = remindDS.RmdReceivedFg == true ? "已读" : "未读";
        // The customer is looked up by the reminder's customer key, and its name is read without a
        // null check.
        CustomerDO customer = new Customer().GetCustomerInfoByCustKey(remindDS.RmdCuskKey);
        lblCustomerName.Text = customer.CustName;

        lblContent.Text = remindDS.RmdText;
        // The read label was set from the stored flag before this update, so the first view still
        // shows unread and later views show read.
        if (remindDS.RmdReceivedFg == false)
        {
            StringBuilder receivedRmdNO = new StringBuilder(rmdNO);
            remind.SetReadFlag(receivedRmdNO, true);
        }
    }

    #endregion
    protected void Button1_Click(object sender, EventArgs e)
    {

    }
    protected void Button1_Click1(object sender, EventArgs e)
    {

    }
}
