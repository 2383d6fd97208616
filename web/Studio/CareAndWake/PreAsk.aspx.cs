/*
 * Empty load handler, so the page renders only its markup with no server-side setup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using System.Web.UI.HtmlControls;

public partial class Studio_CareAndWake_PreAsk : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
