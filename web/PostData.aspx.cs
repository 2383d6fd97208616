/*
 * Page with an empty Page_Load; the server does no work for it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common.Controls;

public partial class PostData : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
