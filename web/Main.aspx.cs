/*
 * Sends the user to a department menu page chosen by the numeric role id: roles 1 and 4 go to
 * MarketFlow, 2 and 5 to flow.aspx, and 3 and 6 to CustServiceFlow.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;

/// <summary>
/// Main 主界面
/// </summary>
public partial class Main : PageBase
{
    /// <summary>
    /// Page_Load 加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // RoleID must parse as an integer or int.Parse throws; any role outside 1 to 6 falls to
        // default and stays on this page.
        switch (int.Parse(this.UserInfo.RoleID))
        {
             
            case 1://市场部

                // Redirect ends the response, so the break that follows is not reached.
                Response.Redirect("MarketFlow.aspx");
                break;
            case 2://销售部
          
                Response.Redirect("flow.aspx");
                break;
            case 3://客户服务部

                Response.Redirect("CustServiceFlow.aspx");
                break;
            case 4://市场副理
              
                Response.Redirect("MarketFlow.aspx");
                break;
            case 5://销售副理
                Response.Redirect("flow.aspx"); 
                break;
            case 6://客户服务副理
     
                Response.Redirect("CustServiceFlow.aspx");
                break;
            default:
                break;
        }

    }
}
