/*
 * Checks on the first request that the user has the view right for the personal message record
 * control. Postbacks do nothing here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;

public partial class Studio_PersonalMsgRecord : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //判断是否有权限
            base.AuthorizationRight(ConstantEnum.UserControl.PERSONALMSGRECORD, ConstantEnum.Operate.VIEW);
        }
    }
}
