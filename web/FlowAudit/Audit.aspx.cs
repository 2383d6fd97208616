/*
 * Lets the approver assigned to a pending audit detail approve or reject it with a remark.
 * Page_Load takes the detail from the adid query value and checks it against the current user and
 * the audit's current node. It keeps the detail's key in ViewState and fills the labels and the
 * record link. btnAudit_Click submits the result through AuditBLL.Audit and writes a finished
 * audit's result back to its related document. It then sends reminders by document type, logs the
 * change and closes the dialog, while HasCommit in ViewState blocks a second submit from the same
 * page.
 */
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.SystemSetting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>
/// 审核：当前节点的审批人同意或不同意 (附备注) 其待审 (adid)
/// </summary>
public partial class FlowAudit_Audit : PageBase
{
    /// <summary>
    /// 审批人的待审 (AUDIT_DETAIL.AD_KEY)
    /// </summary>
    private int AdKey
    {
        // Reads the key kept across postbacks; it is 0 when nothing was stored, e.g. when the page
        // opened without adid.
        get
        {
            if (ViewState["AdKey"] == null)
                return 0;
            return Lorrolio.CRMS.Common.Method.FixToInt(ViewState["AdKey"]);
        }
        set
        {
            ViewState["AdKey"] = value;
        }
    }

    /// <summary>
    /// 是否已经提交过
    /// </summary>
    private string HasCommit
    {
        get
        {
            // Holds "1" once btnAudit_Click has started and "0" before that.
            return ViewState["hasCommit"] == null ? "0" : ViewState["hasCommit"].ToString();
        }
        set
        {
            ViewState["hasCommit"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            btnAudit.Text = GetMutillanguage("FlowAudit_ToAudit");
            UIHelper.BindCodesToRbl(rblResult, "FlowAudit_Audit_CD");
            //只留审核通过 (2)、审核未通过 (3)
            for (int i = rblResult.Items.Count - 1; i >= 0; i--)
            {
                // Walks from the end so that removing an item never skips the one after it.
                if (rblResult.Items[i].Value != "2" && rblResult.Items[i].Value != "3")
                    rblResult.Items.RemoveAt(i);
            }
            // Approve is preselected, so submitting without a choice sends 2.
            rblResult.SelectedValue = "2";
            // Without adid the page stops here with AdKey still 0 and no labels filled.
            if (Request["adid"] == null) return;
            AdKey = Lorrolio.CRMS.Common.Method.FixToInt(Request["adid"]);

            DataRow detail = new AuditDetailBLL().GetAuditDetail(AdKey);
            AUDIT audit = detail == null ? null : new AuditBLL().GetAuditByKey(Method.FixToInt(detail["AD_AU_KEY"]));
            // Submission is refused unless the detail exists, is still pending (status 0), belongs
            // to the logged-in employee and sits on the node the audit is currently at. A detail
            // from an earlier node, or one already decided, fails here.
            if (audit == null || Method.FixToInt(detail["AD_STAT_CD"]) != 0 || detail["AD_EMP_NO"].ToString() != UserInfo.EMP_EMP_NO
                || audit.AU_FP_KEY != Method.FixToInt(detail["AD_FP_KEY"]))
            {
                DisplayClientMessageByLanKey("SalesBehavior_AuditHasDeleted");
                btnAudit.Enabled = false;
                return;
            }
            lblNo.Text = audit.AU_REL_KEY;
            FLOW_PHASE phase = new FlowBLL().GetPhaseModel(audit.AU_FP_KEY.ToString());
            if (phase != null) lblNode.Text = phase.FP_NM;
            lbtnRecord.Text = GetMutillanguage("FlowAudit_AuditRecord");
            // Opens the audit's history in a 620 by 400 dialog, passing the audit key, the related
            // document number and its type.
            ShowModalDialog2(lbtnRecord, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?auid=" + audit.AU_KEY + "&no=" + audit.AU_REL_KEY + "&type=" + audit.AU_REL_TYP_CD, 620, 400, true);
        }
    }

    /// <summary>
    /// 审核：记下结果与备注，审批单到下一节点或结束；结束时其结果写回单据，并发提醒
    /// </summary>
    protected void btnAudit_Click(object sender, EventArgs e)
    {
        // Set before any work so that a repeated click or a resubmitted postback returns at once;
        // nothing on this page resets it.
        if (HasCommit == "1") return;
        HasCommit = "1";
        int auditStatus = Method.FixToInt(rblResult.SelectedValue);
        AuditBLL auditBLL = new AuditBLL();
        DataRow detail = new AuditDetailBLL().GetAuditDetail(AdKey);
        // Only the owner check is repeated here. Any null from AuditBLL.Audit is handled the same
        // way as a missing or foreign detail.
        AUDIT audit = detail == null || detail["AD_EMP_NO"].ToString() != UserInfo.EMP_EMP_NO ? null : auditBLL.Audit(AdKey, auditStatus, txtremark.Text);
        if (audit == null)
        {
            DisplayClientMessageByLanKey("SalesBehavior_AuditHasDeleted");
            btnAudit.Enabled = false;
            return;
        }

        //审批单结束 (通过或未通过) 时，其结果写回单据，同各单据列表所做
        if (audit.AU_STAT_CD == 2 || audit.AU_STAT_CD == 3)
        {
            // Document types not listed here get no write-back.
            switch (audit.AU_REL_TYP_CD)
            {
                case (int)AuditRelateType.ORDER:
                    auditBLL.SetOrderAuditStatus(audit.AU_REL_KEY, audit.AU_STAT_CD);
                    break;
                case (int)AuditRelateType.QUOTATION:
                    auditBLL.SetQuotationAuditStatus(audit.AU_REL_KEY, audit.AU_STAT_CD);
                    break;
                case (int)AuditRelateType.CONTRACT:
                    auditBLL.SetContractAuditStatus(audit.AU_REL_KEY, audit.AU_STAT_CD);
                    break;
                case (int)AuditRelateType.FEE_APPLY:
                    auditBLL.SetFeeAuditStatus(audit.AU_REL_KEY, audit.AU_STAT_CD);
                    break;
                case (int)AuditRelateType.VISIT_REPORT:
                    auditBLL.SetVisitCustomerAuditStatus(audit.AU_REL_KEY, audit.AU_STAT_CD);
                    break;
                case (int)AuditRelateType.MKT_ACTIVITY:
                    auditBLL.SetMarketActivityAuditStatus(audit.AU_REL_KEY, audit.AU_STAT_CD);
                    break;
            }
        }

        //提醒：未通过时 (3) 提醒此前各节点的审批人与提单人；通过到下一节点时 (2) 提醒其审批人，审批通过时 (1) 以提单人的配置提醒提单人
        FlowBLL flowBLL = new FlowBLL();
        // This is the node of this detail, read before Audit moved the audit on; its sequence and
        // flow decide the reminder below.
        FLOW_PHASE flowPhase = flowBLL.GetPhaseModel(detail["AD_FP_KEY"].ToString());
        List<MultiSelect> receivers = new List<MultiSelect>();
        MultiSelect creator = new MultiSelect();
        creator.MS_SELECT_KEY = audit.AU_CREATE_BY;
        // This is the default for the case where the audit advanced to a new node.
        int remindType = 2;
        if (audit.AU_STAT_CD == 3)
        {
            remindType = 3;
            FLOW flow = flowBLL.GetModel(flowPhase.FP_FLOW_KEY);
            foreach (FLOW_PHASE item in flow.FLOW_PHASES)
            {
                // Phases after this node are skipped. For example, a rejection at sequence 2
                // reminds the auditors of sequences 1 and 2, minus the current user, and then the
                // creator.
                if (item.FP_SEQ > flowPhase.FP_SEQ) continue;
                foreach (MultiSelect auditor in item.FLOW_AUDITOR)
                {
                    if (!auditor.MS_SELECT_KEY.Equals(base.UserInfo.EMP_EMP_NO))
                        receivers.Add(auditor);
                }
            }
            receivers.Add(creator);
        }
        else if (audit.AU_STAT_CD == 2)
        {
            remindType = 1;
            receivers.Add(creator);
        }
        else if (audit.AU_FP_KEY != Method.FixToInt(flowPhase.FP_KEY))
        {
            // A status that is neither 2 nor 3, with the audit's node differing from this detail's
            // node, means the audit moved on, so the new node's auditors are reminded. If the node
            // is unchanged the list stays empty and no reminder is sent.
            receivers.AddRange(flowBLL.GetPhaseModel(audit.AU_FP_KEY.ToString()).FLOW_AUDITOR);
        }

        if (receivers.Count > 0)
        {
            AuditRemind remind = new AuditRemind();
            switch (audit.AU_REL_TYP_CD)
            {
                case (int)AuditRelateType.ORDER://订单
                    remind.SendOrderAuditReminder(audit, receivers, remindType);
                    break;
                case (int)AuditRelateType.QUOTATION://报价单
                    remind.SendQuotationAuditReminder(audit, receivers, remindType);
                    break;
                case (int)AuditRelateType.CONTRACT://合同
                    remind.SendContractAuditReminder(audit, receivers, remindType);
                    break;
                case (int)AuditRelateType.FEE_APPLY://费用货款申请
                    remind.SendFeeAuditReminder(audit, receivers, remindType);
                    break;
                case (int)AuditRelateType.VISIT_REPORT://拜访
                    remind.SendVisitedAuditReminder(audit, receivers, remindType);
                    break;
                case (int)AuditRelateType.MKT_ACTIVITY://市场活动
                    remind.SendMarketActivityAuditReminder(audit, receivers, remindType);
                    break;
            }
        }

        //保存log
        LogHelper.WriteBusinessLog(ConstantEnum.LogClass.AUDIT, audit.AU_KEY.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.MODIFY);
        // Locks the form so it cannot be submitted again, then hands true back to the opener and
        // closes the window.
        txtremark.Enabled = false;
        rblResult.Enabled = false;
        btnAudit.Enabled = false;
        ExecuteClientFunction("window.returnValue=true,window.close()");
    }
}
