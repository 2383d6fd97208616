/*
 * Turns a Type and ServerNO query pair into a target path: Type 2 points at the complaint detail
 * page by CMPNO, and any other Type at the consultation detail page by CCNNO.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using System.Web.UI.HtmlControls;

public partial class Studio_CareAndWake_Responsepage : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without Type, RedirectorPage stays empty; with it, ServerNO must be present, since it is
        // read without a null check, and it is URL-encoded before being appended.
        if (Request.QueryString["Type"] != null)
        {
            if (Request.QueryString["Type"].ToString() == "2")
            {
                this.RedirectorPage = this.Page.ResolveUrl("~/CustomerServiceCenter/Complain/ComplainDetail.aspx?CMPNO=") + HttpUtility.UrlEncode(Request.QueryString["ServerNO"].ToString());
            }
            else
            {
                this.RedirectorPage = this.Page.ResolveUrl("~/CustomerServiceCenter/Consultation/ConsulatinDetail.aspx?CCNNO=") + HttpUtility.UrlEncode(Request.QueryString["ServerNO"].ToString());
            }
        }
    }
    protected string RedirectorPage
    {
        get { return this.URL; }
        set { this.URL = value; }
    }

    private string URL = string.Empty;
}
