/*
 * Serializable holder for one approval flow and its phase list, with a name, category code,
 * validity flag and remark.
 */
using System;
using System.Collections.Generic;

namespace Lorrolio.CRMS.Entities.FlowAudit
{
    /// <summary>
    /// 实体类 FLOW (审批流程)
    /// </summary>
    [Serializable]
    public class FLOW
    {
        public FLOW()
        { }

        public int FLOW_KEY { get; set; }
        public string FLOW_NAME { get; set; }
        /// <summary>
        /// 流程类别 (CODE_DESCR 'FlowAudit_TYP_CD')
        /// </summary>
        public int FLOW_TYP_CD { get; set; }
        public bool FLOW_IS_VALID { get; set; }
        public string FLOW_REMARK { get; set; }
        public string FLOW_CREATE_BY { get; set; }
        public string FLOW_UPDATE_BY { get; set; }

        /// <summary>
        /// Starts as an empty list, so reads see no phases instead of null; the setter can still
        /// replace it with null.
        /// </summary>
        private List<FLOW_PHASE> _flow_phases = new List<FLOW_PHASE>();
        /// <summary>
        /// 审批节点 (按 FP_SEQ)
        /// </summary>
        public List<FLOW_PHASE> FLOW_PHASES
        {
            set { _flow_phases = value; }
            get { return _flow_phases; }
        }
    }
}
