/*
 * Shows the phases of the flow given by the key query value, each with its auditors, in gvPhase,
 * and bolds the phase whose key equals the node query value. A flow that no longer exists shows
 * the deleted message and leaves the grid unbound.
 */
using System;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.SystemSetting;

/// <summary>
/// 审批单的流程：流程 (key) 的各节点及其审批人，当前节点 (node) 加粗
/// </summary>
public partial class FlowAudit_ViewAudit : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            gvPhase.Columns[0].HeaderText = GetMutillanguage("FlowAudit_AuditNodeName");
            FLOW flow = new FlowBLL().GetModel(Method.FixToInt(Request["key"]));
            if (flow == null)
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                return;
            }
            lblFlowName.Text = flow.FLOW_NAME;
            gvPhase.DataSource = flow.FLOW_PHASES;
            gvPhase.DataBind();
        }
    }

    protected void gvPhase_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            FLOW_PHASE phase = e.Row.DataItem as FLOW_PHASE;
            foreach (MultiSelect auditor in phase.FLOW_AUDITOR)
            {
                // Auditor names are HTML-encoded and appended to the second cell, each followed by
                // "; ".
                e.Row.Cells[1].Text += Server.HtmlEncode(auditor.MS_SELECT_NM) + "; ";
            }
            // The node query value is compared as a string with FP_KEY.
            e.Row.Font.Bold = phase.FP_KEY == Request["node"];
        }
    }
}
