using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.Entities.FlowAudit
{
    /// <summary>
    /// 实体类 FLOW_PHASE (审批流程的节点)
    /// </summary>
    [Serializable]
    public class FLOW_PHASE
    {
        public FLOW_PHASE()
        { }

        public string FP_KEY { get; set; }
        public int FP_FLOW_KEY { get; set; }
        public string FP_NM { get; set; }
        /// <summary>
        /// 节点顺序 (从 0 起)
        /// </summary>
        public int FP_SEQ { get; set; }
        /// <summary>
        /// 是否须全部审批人通过
        /// </summary>
        public bool FP_NEED_ALL_FG { get; set; }
        /// <summary>
        /// 节点的审批人 (MULTI_SELECT，MS_RALATION_CLASS 'FLOWAUDIT'，MS_RALATION_KEY 为节点主键)
        /// </summary>
        public List<MultiSelect> FLOW_AUDITOR { get; set; }
    }
}
