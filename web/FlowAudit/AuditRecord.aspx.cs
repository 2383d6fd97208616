/*
 * Shows the audit history of one audited item in a grid. On the first request it sets localized
 * column headers, reads the item number, type and optional audit key from the query string, and
 * binds the rows returned by AuditFlowBLL.GetAuditRecords. While each data row binds, the
 * attachments of that audit detail are looked up and added to the attachment column as download
 * links. A null result is treated as a deleted item: the user gets a message and the window
 * closes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.BLL.SystemSetting;

/// <summary>
///  @功能：审核记录
/// </summary>
public partial class FlowAudit_AuditRecord : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; the grid is not rebound on postbacks.
        if (!IsPostBack)
        {
            this.MuilLanguage();
            this.initGrid();
            CloseConfirm(btnClose, KeyLanguageInfo.COMMON_Button_Close, KeyLanguageInfo.COMMON_Cancel_Message, false);
        }
    }

    /// <summary>
    /// The column indexes must follow the column order in the page markup, so reordering columns
    /// means changing these lines.
    /// </summary>
    private void MuilLanguage()
    {
        //gridview header
        this.gvOrderhistoryList.Columns[0].HeaderText = GetMutillanguage(KeyLanguageInfo.SalesBehavior_Item);
        this.gvOrderhistoryList.Columns[1].HeaderText = GetMutillanguage(KeyLanguageInfo.SystemSetting_OperEmp);
        this.gvOrderhistoryList.Columns[2].HeaderText = GetMutillanguage(KeyLanguageInfo.SalesBehavior_operate_result);
        this.gvOrderhistoryList.Columns[3].HeaderText = GetMutillanguage(KeyLanguageInfo.SalesBehavior_Remark);
        this.gvOrderhistoryList.Columns[4].HeaderText = GetMutillanguage(KeyLanguageInfo.FlowAudit_Attachment);
        this.gvOrderhistoryList.Columns[5].HeaderText = GetMutillanguage(KeyLanguageInfo.SalesBehavior_OrderAudit_DT);
    }

    private void initGrid()
    {
        // Both no and type are required; if either is missing the grid stays empty and no message
        // is shown, while auId may be absent.
        if (base.Request["no"] == null || base.Request["type"] == null)
        {
            return;
        }
        string auId = base.Request["auId"] == null ? "" : base.Request["auId"];
        string type = base.Request["type"] == null ? "" : base.Request["type"];

        string no = base.Request["no"].Trim();
        AuditFlowBLL aflow = new AuditFlowBLL();
        DataTable list = aflow.GetAuditRecords(Method.FixToInt(auId), no, Method.FixToInt(type));
        // Null means the item no longer exists; an empty table instead binds an empty grid.
        if (list == null)
        {
            DisplayClientMessageByLanKey(KeyLanguageInfo.COMMON_Message_HasDelete);
            ExecuteClientFunction("CloseWindow()");
            return;
        }
        this.gvOrderhistoryList.DataSource = list;
        this.gvOrderhistoryList.DataBind();
    }

    #region GridView事件

    protected void gvOrderhistoryList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            AuditDetailBLL audits = new AuditDetailBLL();
            // The audit detail key comes from the hidden field in the row template, so each bound
            // row costs one attachment query.
            HiddenField hfADKey = e.Row.FindControl("hfADKey") as HiddenField;
            int adKey = Method.FixToInt(hfADKey.Value);
            DataTable dt = audits.GetAuditAttachment(adKey);
            // The counter gives each link a distinct ID within the cell, e.g. hplnkAttachment0 and
            // hplnkAttachment1 for two files.
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                HyperLink hplk = new HyperLink();
                hplk.ID = "hplnkAttachment" + i.ToString();
                // The trailing "; " separates file names when several links share one cell.
                hplk.Text = string.Format("{0}; ", dr["AT_FILE_NAME"].ToString());
                hplk.NavigateUrl = "~/SystemSetting/DownloadFile.aspx?atId=" + dr["AT_ID"].ToString();
                e.Row.Cells[4].Controls.Add(hplk);
                i++;
            }
        }
    }

    #endregion
    
}
