using System;

namespace Lorrolio.CRMS.Entities.FlowAudit
{
    /// <summary>
    /// 实体类 FLOW_DEPT (部门可用的审批流程)；个人的流程 (FLOW_USER) 也用它，以 FU_EMP_NO 为员工
    /// </summary>
    [Serializable]
    public class FLOW_DEPT
    {
        public int FD_DEPT_ID { get; set; }
        public int FD_FLOW_KEY { get; set; }
        /// <summary>流程类别 (FlowEnum.FlowType)</summary>
        public int FD_TYP_CD { get; set; }
        /// <summary>同时设到下属部门</summary>
        public bool Is_Update_Sub { get; set; }
        /// <summary>同时设到部门的员工</summary>
        public bool Is_Update_User { get; set; }
        public string FU_EMP_NO { get; set; }
    }
}
