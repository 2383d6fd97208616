/*
 * Shows an alert indicator in the customer page header for the customer named by the CustKey query
 * value. When CustKey is present, the first load wires btnAlert to open the alert list in a 500 by
 * 400 modal dialog and sets imgAlert through ShowAlertImage. Without CustKey, both controls are
 * hidden. Clicking btnAlert reads the current alert state again and refreshes the image.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.CustomerResource.Customer;

public partial class CustomerResource_CustomerManage_CustomerHead : System.Web.UI.MasterPage
{


    #region 事件
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!object.Equals(Request.QueryString["CustKey"], null))
            {
                PageBase.ShowModalDialog(btnAlert, "预警", "CustomerResource/CustomerManage/CustAlertsList.aspx?CustKey="
                  + Request.QueryString["CustKey"].ToString(), 500, 400, true);
                btnAlert.Visible = true;

                imgAlert.Visible = true;

                ShowAlertImage(Request.QueryString["CustKey"].ToString());

            }
            else
            {
                btnAlert.Visible = false;
                imgAlert.Visible = false;
            }
        }
    }
    /// <summary>
    /// 设置警报状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAlert_Click(object sender, EventArgs e)
    {
        string CustKey = Request.QueryString["CustKey"].ToString();

        ShowAlertImage(CustKey);

    }
    #endregion

    #region 私有方法
    private void ShowAlertImage(string CustKey)
    {
        CustAlerts custalerts = new CustAlerts();
        string alertName = "";
        // A result of -1 hides the image. Any other value selects a numbered picture, for example
        // 3 gives alert3.gif, with the returned alert name as its alternate text.
        int alertInd = custalerts.GetCustCurrentAlertInd(CustKey, out alertName);
        if (-1 == alertInd)
        {
            imgAlert.Visible = false;
        }
        else
        {
            imgAlert.ImageUrl = string.Format("~/CustomerResource/Images/alert{0}.gif", alertInd.ToString());
            imgAlert.AlternateText = alertName;
            imgAlert.Visible = true;
        }
    }
    #endregion
}
