/*
 * Serializable request for one department and one flow category. It carries the flow rows to apply
 * and two flags that extend the change to sub-departments and to the department's users.
 */
using System;
using System.Collections.Generic;

namespace Lorrolio.CRMS.Entities.FlowAudit
{
    /// <summary>
    /// 一个部门一种流程类别的流程设置 (FlowSetting)；ListFlowDept 为 null 时该类别不设流程
    /// </summary>
    [Serializable]
    public class DeptFlowSetting
    {
        public int FD_DEPT_ID { get; set; }
        public int FD_TYP_CD { get; set; }
        /// <summary>同时设到下属部门</summary>
        public bool UpdateSubDeptFg { get; set; }
        /// <summary>同时设到部门的员工</summary>
        public bool UpdateUsersFg { get; set; }
        public List<FLOW_DEPT> ListFlowDept { get; set; }
    }
}
