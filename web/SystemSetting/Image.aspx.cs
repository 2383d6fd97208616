/*
 * Serves the company logo as a JPEG on each request. Every CP_LOGO value the reader returns is
 * written to the response as raw bytes, and the reader is closed in finally even if a read or
 * write throws.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.DAL.SystemSetting;
using System.Data.SqlClient;

public partial class SystemSetting_Image : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CompanyDA cpy = new CompanyDA();
        Response.ContentType = "image/jpeg";
        SqlDataReader sdr = cpy.readImage();        
        try
        {
            while (sdr.Read())
            {
                Response.BinaryWrite((byte[])sdr["CP_LOGO"]);
            }
        }
        finally
        {
            sdr.Close();
        }
    }
}
