-- 部门与个人可用的审批流程 (FlowSetting 设定，AuditFlowBLL.GetMyFlowOfInUserByType 读)：FD_DEPT_ID 部门 (DEPT.DEPT_ID) 或 FU_EMP_NO 员工，
-- FD_FLOW_KEY 流程，FD_TYP_CD 流程类型 (FlowType)
CREATE TABLE FLOW_DEPT (
    FD_DEPT_ID   int           NULL,
    FU_EMP_NO    nvarchar(20)  NULL,
    FD_FLOW_KEY  int           NOT NULL,
    FD_TYP_CD    int           NOT NULL
)
