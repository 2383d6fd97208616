/*
 * On first load only, asks AuthorizationRight whether the user has the View operation on the
 * MessageRecord control; postbacks run no code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;

public partial class SystemSetting_MessageRecord : PageBase
{
    #region 加载
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationRight(ConstantEnum.UserControl.MessageRecord, ConstantEnum.Operate.View);            
        }
    }
    #endregion
}
