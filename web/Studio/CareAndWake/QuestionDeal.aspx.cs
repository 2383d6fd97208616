/*
 * Empty load handler, so the page renders only its markup with no server-side work.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;

public partial class Studio_CareAndWake_QuestionDeal : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
