/*
 * Hosts the complaint-detail user control and only marks its responses as already expired, so
 * browsers fetch them again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class CustomerServiceCenter_Complain_ComplainDetail : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
    }
}
