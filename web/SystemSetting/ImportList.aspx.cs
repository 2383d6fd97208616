/*
 * Builds the import/export list menu and picks its starting page from the user's rights. Without
 * import access, the import entries are hidden; without export access, the export entries are
 * hidden.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

public partial class SystemSetting_ImportList : PageBase
{
    #region [change defindSrc]

    /// <summary>
    /// The default page is ImportItem.aspx. It changes to CustExport.aspx only when the user can
    /// export but not import.
    /// </summary>
    private string _defaultSrc = "ImportItem.aspx";
    public string DefaultSrc
    {
        get { return _defaultSrc; }
        set { _defaultSrc = value; }
    }

    #endregion

    #region [override methods.]

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationMenu();
        }
    }

    /// <summary>
    /// check authorization.
    /// </summary>
    private void AuthorizationMenu()
    {
        bool canImport = true;
        bool canExport = true;

        // Each right is checked separately, and each failure hides its own pair of menu entries.
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SYSTEM_SET_IMPORT_LIST, ConstantEnum.Operate.Access))
        {
            GeoMenu0.Visible = false;
            GeoMenu1.Visible = false;
            canImport = false;
        }

        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SYSTEM_SET_EXPORT_LIST, ConstantEnum.Operate.Access))
        {
            GeoMenu2.Visible = false;
            GeoMenu3.Visible = false;
            canExport = false;
        }

        if (!canImport && !canExport)
        {
            // With neither right, the decision goes to AuthorizationReview for the list page
            // itself, and the default page is left unchanged.
            AuthorizationReview(ConstantEnum.UserControl.IMPORT_LIST);
            return;
        }
        else if (!canImport)
        {
            DefaultSrc = "CustExport.aspx";
            // Export-only users get GeoMenu2 marked as current, both by its CSS class and by the
            // client-side currentID variable.
            GeoMenu2.Attributes["class"] = "LeftSysSetReion_1";

            ExecuteClientFunction("currentID = document.getElementById(\"GeoMenu2\");");
        }
    }

    #endregion
}
