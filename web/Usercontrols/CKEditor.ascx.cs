/*
 * Exposes txtContent's value as Text; the getter calls EnsureChildControls before reading so the
 * child control exists, while the setter writes to it directly.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FredCK.FCKeditorV2;
using Lorrolio.CRMS.Common;

public partial class Usercontrols_CKEditor : System.Web.UI.UserControl
{
    public string Text 
    {
        get
        {
            this.EnsureChildControls();
            return this.txtContent.Value;
        }
        set
        {
            this.txtContent.Value = value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
