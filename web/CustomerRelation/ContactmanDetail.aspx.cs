/*
 * Shows a contact's details; the return button steps back through browser history past every
 * postback this page made, so it lands on the page that opened it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Entities.CustomerData;
using static Lorrolio.CRMS.Common.Resources.ResourceManager;
using Lorrolio.CRMS.Common;

public partial class CustomerRelation_ContactmanDetail : System.Web.UI.Page
{


    #region System Event

    protected void Page_Load(object sender, EventArgs e)
    {
        // ViewState counts this load and each postback, so two postbacks give 3 and the button
        // runs history.go(-3).
        int BackCounter = ViewState["BackCounter"] == null ? 0 : Convert.ToInt32(ViewState["BackCounter"]);
        ViewState["BackCounter"] = BackCounter = BackCounter + 1;

        btnReturn.Attributes["onclick"] = String.Format("javascript:history.go(-{0});return;", BackCounter);
    }


    #endregion



    protected void Menu1_MenuItemClick(object sender, MenuEventArgs e)
    {

    }
}
