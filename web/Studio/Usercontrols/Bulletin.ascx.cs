/*
 * Lists the latest bulletins for the current user in the dlsAffiche data list when the user may
 * view the portal, and hides the hf control otherwise. Binding asks for a fixed count of five and
 * reads the MY_AFFICHE table; ShowTitle shortens titles for display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Common;

public partial class Studio_Usercontrols_Bulletin : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Authorization.Validate(User_ID,Lorrolio.CRMS.Common.Function.TDD0010601 ,Operate.view))///查看门户
        {
            this.dlsAffícheBindPlaceholder();
        }
        else 
        {
            hf.Visible = false;
        }
    }

    private void dlsAffícheBindPlaceholder()
    {
        this.dlsAfficheBind(5);
    }

    private void dlsAfficheBind(int showNum)
    {
        // Nothing is bound without a user ID, and a null DataSet leaves the list unbound.
        if (!String.IsNullOrEmpty(User_ID))
        {
            MyAffiche affiche = new MyAffiche();
            DataSet ds = new DataSet();

            ds = affiche.GetAfficheListByUserId(this.UserInfo.EmployeeID, showNum,User_ID);
            if (ds != null)
            {
                dlsAffiche.DataSource = ds.Tables["MY_AFFICHE"];
                dlsAffiche.DataBind();
            }
        }
    }

    /// <summary>
    /// Trims the title and, if it is longer than showLetter, keeps the first showLetter characters
    /// plus "...": "Quarterly" with 5 gives "Quart...". A blank title gives an empty string.
    /// </summary>
    protected string ShowTitle(object orignTitle, int showLetter)
    {
        string title = string.Empty;

        if (orignTitle.ToString().Trim() != "")
        {
            title = orignTitle.ToString().Trim();
            if (orignTitle.ToString().Trim().Length > showLetter)
            {
                title = orignTitle.ToString().Trim().Substring(0, showLetter) + "...";
            }
        }
        return title;
    }
}
