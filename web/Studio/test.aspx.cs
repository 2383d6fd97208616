/*
 * On first load only, registers two identical scripts that alert the value of the element with id
 * btn.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Studio_test : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack == false)
        {
            // The keys "aa" and "s" differ, so neither registration replaces the other; the block
            // is emitted near the form's start, the startup script near its end.
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "aa", "<script>var ss =document.getElementById('btn').value; alert(ss);</script>");
            this.Page.ClientScript.RegisterStartupScript(typeof(string), "s", "<script>var ss =document.getElementById('btn').value; alert(ss);</script>");
        }
    }
}
