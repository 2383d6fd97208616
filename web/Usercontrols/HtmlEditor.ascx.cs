/*
 * Exposes the embedded CKEditor1 control's content to host pages through one Text property.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Usercontrols_HtmlEditor : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    public string Text
    {
        get
        {
            // Builds child controls first so the read does not run before CKEditor1 is ready.
            EnsureChildControls();
            return CKEditor1.Text;
        }
        set
        {
            CKEditor1.Text = value;
        }
    }
}
