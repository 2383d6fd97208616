/*
 * Loads the default reminder data for the track record named by leadNo, shows it and keeps the row
 * in ViewState. The create handler reports success and closes the dialog only when that data was
 * loaded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Common;

public partial class SalesBehavior_Track_Wake : PageBase
{
    Lorrolio.CRMS.BLL.SalesBehavior.WakeLogic wake = new Lorrolio.CRMS.BLL.SalesBehavior.WakeLogic();

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the labels and the stored table are
        // refreshed each time.
        DataTable dt = wake.GetDefautlWakeInfo(Request.QueryString["leadNo"]);
        if (dt.Rows.Count == 1)
        {
            labCustName.Text = Method.GetStringVaule(dt.Rows[0]["CUS_NM_LINE"]);
            labTrackDate.Text = Method.GetStringVaule(dt.Rows[0]["SL_SCHE_DT"]);
            labTrackTitle.Text = Method.GetStringVaule(dt.Rows[0]["SL_LEAD_TITLE"]);
            labTrackType.Text = Method.GetStringVaule(dt.Rows[0]["DESCR"]);

            // The table is stored only when exactly one row was found; otherwise btnCreate_Click
            // finds nothing and does nothing.
            ViewState["TrackInfo"] = dt;
        }
    }

    protected void btnCreate_Click(object sender, EventArgs e)
    {
        // The "as" cast yields null when nothing was stored, which skips the message and leaves
        // the dialog open.
        DataTable dt = ViewState["TrackInfo"] as DataTable;
        if (dt != null)
        {
            try
            {
                DisplayClientMessage("新建消息提醒成功!");
            }
            catch
            {
                DisplayClientMessage("新建消息提醒失败!");
            }
            PageBase.CloseDialog();
        }
    }
}
