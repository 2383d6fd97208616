/*
 * Customer overview page whose code-behind only runs an authorization review for the customer
 * query function on every load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;

public partial class Customer_CoutomerGeneral :PageBase
{
    #region field

    string custId = string.Empty;
    string custType = string.Empty;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        //验证权限
        AuthorizationReview(Function.CustomerQuery);
    }
}
