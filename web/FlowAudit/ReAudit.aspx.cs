/*
 * Sends an approval back for re-audit from a dialog, taking the audit id from "auid" and the
 * current phase from "fpkey". On the reject click it calls ReAudit, then gathers as recipients the
 * auditors of the current phase and all earlier phases, skipping the current user, and adds the
 * creator at the end. It then sends a reminder for the kind of record being approved, writes a
 * business log, disables the form and closes the dialog returning true. A ViewState flag lets the
 * reject run only once per page.
 */
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using static Lorrolio.CRMS.Common.Service;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.SystemSetting;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class FlowAudit_ReAudit : PageBase
{
    /// <summary>
    /// 传入审核表的审核单ID
    /// </summary>
    private int AuKey
    {
        get
        {
            // A page opened without "auid" keeps 0 here.
            if (ViewState["AuKey"] == null)
                return 0;
            return Lorrolio.CRMS.Common.Method.FixToInt(ViewState["AuKey"]);
        }
        set
        {
            ViewState["AuKey"] = value;
        }
    }

    /// <summary>
    /// 是否已经提交过流程
    /// </summary>
    private string HasCommit
    {
        get
        {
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
            if (Request["auid"] == null) return;
            AuKey = Lorrolio.CRMS.Common.Method.FixToInt(Request["auid"]);
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }
        // The handler is attached on every load, postbacks included, because ASP.NET raises the
        // click only if it is wired up by then.
        btnReject.Click += new EventHandler(btnReject_Click);
    }

    /// <summary>
    /// 流程退回方法
    /// </summary>
    private void btnReject_Click(object sender, EventArgs e)
    {
        // Set before any work is done, so a second click on the same page does nothing.
        if (HasCommit == "1") return;
        HasCommit = "1";
        //回退流程
        AuditBLL auditBLL = new AuditBLL();
        auditBLL.ReAudit(AuKey, UserInfo.EMP_EMP_NO, txtremark.Text);

        //回退后重新发送邮件提醒
        int auditResult = (int)ConstantEnum.AuditResult.RE_AUDIT;

        string phaseKey = Request["fpkey"].ToString();
        FlowBLL flowBLL = new FlowBLL();
        FLOW_PHASE flowPhase = flowBLL.GetPhaseModel(phaseKey);
        FLOW flow = flowBLL.GetModel(flowPhase.FP_FLOW_KEY);
        AUDIT audit = auditBLL.GetAuditByKey(AuKey);

        List<MultiSelect> receivers = new List<MultiSelect>();
        // Walks sequence numbers from the current phase down to 0: with FP_SEQ 2, the auditors of
        // phases 2, 1 and 0 are added in that order.
        for (int i = flowPhase.FP_SEQ; i >= 0; i--)
        {
            foreach (FLOW_PHASE item in flow.FLOW_PHASES)
            {
                int itemSeq = item.FP_SEQ;
                if (itemSeq.Equals(i))
                {
                    //分发审批单的人，不再发了（多个审批人情况）
                    foreach (MultiSelect auditor in item.FLOW_AUDITOR)
                    {
                        // An auditor who appears in several phases is added once for each of them.
                        if (!auditor.MS_SELECT_KEY.Equals(base.UserInfo.EMP_EMP_NO))
                        {
                            receivers.Add(auditor);
                        }
                    }
                }
            }
        }
        //创建人直接放在最后
        MultiSelect creator = new MultiSelect();
        // Only the key is set for the creator.
        creator.MS_SELECT_KEY = audit.AU_CREATE_BY;
        receivers.Add(creator);

        //发送审批邮件
        if (flowPhase != null && audit != null)
        {
            AuditRemind remind = new AuditRemind();
            // The record type picks the reminder; types not listed send nothing.
            switch (audit.AU_REL_TYP_CD)
            {
                case (int)ConstantEnum.AuditRelateType.ORDER://订单
                    remind.SendOrderAuditReminder(audit, receivers, auditResult);
                    break;

                case (int)ConstantEnum.AuditRelateType.QUOTATION://报价单
                    remind.SendQuotationAuditReminder(audit, receivers, auditResult);
                    break;

                case (int)ConstantEnum.AuditRelateType.CONTRACT://合同
                    remind.SendContractAuditReminder(audit, receivers, auditResult);
                    break;

                case (int)ConstantEnum.AuditRelateType.FEE_APPLY://费用货款申请
                    remind.SendFeeAuditReminder(audit, receivers, auditResult);
                    break;

                case (int)AuditRelateType.VISIT_REPORT://拜访
                    remind.SendVisitedAuditReminder(audit, receivers, auditResult);
                    break;

                case (int)AuditRelateType.MKT_ACTIVITY://市场活动
                    remind.SendMarketActivityAuditReminder(audit, receivers, auditResult);
                    break;
                default:
                    break;
            }
        }

        //保存log
        LogHelper.WriteBusinessLog(ConstantEnum.LogClass.AUDIT, AuKey.ToString(), this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.MODIFY);
        this.txtremark.Enabled = false;
        btnReject.Enabled = false;
        // Returns true to the opener and closes the dialog.
        ExecuteClientFunction("window.returnValue=true,window.close()");
    }
}
