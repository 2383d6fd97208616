/*
 * Code-behind for a user control whose page load handler and whose cancel, save and customer
 * search click handlers all have empty bodies, so loading the control or clicking those buttons
 * runs no server logic of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;

using Lorrolio.CRMS.Entities.MarketingManagement;
using Lorrolio.CRMS.Common.Ajax;

public partial class MarketingManagement_Usercontrols_NewVenditionExpenditure : UserControlBase
{
    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    #endregion 页面加载

    #region 页面事件
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {

    }
    protected void btn_Save_Click(object sender, EventArgs e)
    {

    }
    protected void btn_CustSearche_Click(object sender, EventArgs e)
    {

    }

    #endregion
}
