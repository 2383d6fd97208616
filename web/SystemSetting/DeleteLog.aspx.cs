/*
 * Deletes business-log, mail or SMS records based on a date typed into the page. The `op` request
 * value picks the record kind, and for mail and SMS the `modelType` value picks how the delete is
 * scoped. Afterwards the dialog window is closed.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;


public partial class SystemSetting_DeleteLog : PageBase
{
    BusinessLogBL logBl = new BusinessLogBL();

    MailRecordBL mailBl = new MailRecordBL();
    SMSRecordBL smsBl = new SMSRecordBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 makes the response stale at once, so the browser requests a fresh page
        // instead of reusing a cached one.
        Response.Expires = -1;
        if (!Page.IsPostBack)
        {
            this.AuthorizationReview(ConstantEnum.UserControl.SystemSetting_CleanLogList);
            imgWarn.ToolTip = base.GetMutillanguage("SystemSetting_DeleteLogReq");
            // The button posts back only when the client-side BeforeDel() returns true.
            btnDeleteLog.Attributes["onclick"] = "return BeforeDel();";
        }
    }

    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        string modelType = Method.FixToString(Request["modelType"]);
        int op = Method.FixToInt(Request["op"]);
        DateTime dt = Method.FixToDateTime(txtFlagDT.Text.Trim());
        // Row stays 0 when modelType is neither "pb" nor "ps", so no log entry is written in that
        // case.
        int row = 0;
        if (op != 0)
        {
            // Ops 1 and 2 both delete from the business log and differ only in the flag passed.
            // Their result is not read, so neither writes a log entry.
            if (op == 1)
            {
                logBl.Delete(dt, "1");
            }
            if (op == 2)
            {
                logBl.Delete(dt, "0");
            }
            if (op == 3)
            {
                if (modelType == "pb")
                {
                    row = this.mailBl.Delete(dt);
                }
                // The "ps" branch passes the current user's employee number to narrow the delete.
                if (modelType == "ps")
                {
                    row = this.mailBl.DeletePersonalMail(dt, UserInfo.EMP_EMP_NO);
                }
                // A log entry is written only when at least one row was removed, with the short
                // date as its detail text.
                if (row > 0)
                {
                    WriteBusinessLog(ConstantEnum.LogClass.MailRecordBoard_Delete, dt.ToShortDateString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                }
            }
            if (op == 4)
            {
                if (modelType == "pb")
                {
                    row = this.smsBl.Delete(dt);
                }
                if (modelType == "ps")
                {
                    row = this.smsBl.DeletePersonalMail(dt, UserInfo.EMP_EMP_NO);
                }
                if (row > 0)
                {
                    WriteBusinessLog(ConstantEnum.LogClass.MailRecordBoard_Delete, dt.ToShortDateString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                }
            }
        }
        // Runs for every op value, including 0, so the window always closes.
        this.ExecuteClientFunction("CloseWindow()");
    }
}
