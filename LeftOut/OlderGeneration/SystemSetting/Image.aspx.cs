/*
 * Writes the company logo bytes to the response. It prefers a copy cached in Application state;
 * otherwise it reads the default logo file, caches those bytes and writes them, so the file is
 * opened only while the cache is empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using System.IO;
using ValraLix;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_Image : PageBase
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Application state is shared by all requests and sessions, so one cached array serves
        // every visitor.
        if (Application["CompanyLogo"] != null)
        {
            // 输出Application中保存的公司LOGO
            Response.BinaryWrite((Byte[])Application["CompanyLogo"]);
        }
        else
        {
            // 从默认LOGO文件中读取
            FileStream fs = new FileStream(Server.MapPath("~/Images/defaultLogo.gif"), FileMode.Open, FileAccess.Read);
            int size = (int)fs.Length;

            Byte[] buffer = new Byte[size];
            fs.Read(buffer, 0, size);

            Application["CompanyLogo"] = buffer;    // 将公司LOGO信息保存到Application中

            Response.BinaryWrite(buffer);
        }
    }
}
