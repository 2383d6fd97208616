/*
 * On first load, checks access to the general settings page, then shows the data-access-permission
 * and customer-extract menu entries only when the product version includes those functions.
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

public partial class SystemSetting_SysParaSetting : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The access check runs once on first load; postbacks skip it and the menu visibility
            // set below.
            AuthorizationReview(ConstantEnum.UserControl.SET_GEN_PRE);
            
            GeoMenu6.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.DATA_ACCESS_PERMISSION);//数据权限设置
            GeoMenu11.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CUSTOMER_EXTRACT);//客户分发
        }
    }
}
