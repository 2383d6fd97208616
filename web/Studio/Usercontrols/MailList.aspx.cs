/*
 * A web page whose load handler is empty, exposing the current request's profile and application
 * objects as typed properties.
 */
using System;
using System.Web;
using System.Security.Principal;
using System.Security.Permissions;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using ASP;
using System.Data.SqlClient;

public partial class Studio_Usercontrols_MailList : System.Web.UI.Page
{
    protected Label LoginResult;
    protected HtmlInputButton btnAdd;
    protected Button btnDel;
    protected HtmlForm form1;

    protected DefaultProfile Profile
    {
        // A direct cast, so this throws InvalidCastException if the context profile is not a
        // DefaultProfile.
        get { return (DefaultProfile)(this.Context.Profile); }
    }

    /// <summary>
    /// This hides the base ApplicationInstance with the application class of Global.asax.
    /// </summary>
    protected Global ApplicationInstance
    {
        // Same direct cast: a different application type throws rather than yielding null.
        get { return (Global)(this.Context.ApplicationInstance); }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    
}
