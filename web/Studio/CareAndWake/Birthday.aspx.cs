/*
 * Registers three client scripts through the page's ClientScriptManager on every request,
 * postbacks included: a startup alert, a startup block that defines a DoClick function, and a
 * script block alert. Each registration is guarded by an is-registered check on the page type and
 * its key.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class Studio_CareAndWake_Birthday : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        ScriptTest();
    }

    #region 脚本测试的

    private void ScriptTest()
    {
        string strKey = string.Empty;
        string strKey1 = string.Empty;


        System.Web.UI.ClientScriptManager cs = this.Page.ClientScript;
        Type cstype = this.GetType();


        if (!cs.IsStartupScriptRegistered(cstype, strKey))
        {
            string CallbackFunction = "alert('Hello');";
            // The true flag makes ASP.NET wrap the alert text in script tags itself.
            cs.RegisterStartupScript(cstype, strKey, CallbackFunction, true);
        }


        if (!cs.IsStartupScriptRegistered(cstype, strKey1))
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("<script type=text/javascript> function DoClick() {");
            strb.Append("alert('Text from client script.');} </");
            strb.Append("script>");
            // False is passed because the string already carries its own script tags; DoClick is
            // only defined here, never called.
            cs.RegisterStartupScript(cstype, strKey1, strb.ToString(), false);
        }

        string strkey3 = String.Empty;

        if (!cs.IsClientScriptBlockRegistered(cstype, strkey3))
        {
            String cstext = "alert('Hello,this is occur by script block,the occured script will be shown in the top of page!');";
            // A client script block is emitted near the top of the form, ahead of startup scripts,
            // which are emitted at its end.
            cs.RegisterClientScriptBlock(cstype, strkey3, cstext, true);
        }
    }
    #endregion
}
