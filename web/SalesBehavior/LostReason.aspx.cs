/*
 * Records a sales opportunity as lost. The save click reads srKey from the request and skips work
 * when it is empty. Otherwise it passes srKey, status 2 and the trimmed note to ChangeLostStatus.
 * On success it closes the window, and on failure it shows a localized message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;

public class SalesBehavior_LostReason : PageBase
{
    protected KYlabel lblRemark;
    protected KYlabel Limitlen;
    protected TextBox txtNote;
    protected KYlabel lblMsg;
    protected KYButton btnSave;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

        // The handler is wired on every load, postbacks included, so the click raised during the
        // save postback reaches btnLost_Click.
        btnSave.Click += new EventHandler(btnLost_Click);
    }

    private void btnLost_Click(object sender, EventArgs e)
    {
        String srKey = Request["srKey"].Trim();
        OpportunityBL blOpportunity = new OpportunityBL();
        if (string.IsNullOrEmpty(srKey))
        {
            return;
        }
        else
        {
            if (blOpportunity.ChangeLostStatus(srKey, 2, txtNote.Text.Trim()))
            {
                // On failure the window stays open and lblMsg shows the failure message instead.
                ExecuteClientFunction("window.close();returnValue=1");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("SalesOppor_LostFailed");
            }
        }
    }
}
