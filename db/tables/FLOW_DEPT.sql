-- 部门可用的审批流程 (FlowBLL.SetFlowsToDepartment / GetFlowByType)
CREATE TABLE FLOW_DEPT (
    FD_DEPT_ID  int NOT NULL,
    FD_FLOW_KEY int NOT NULL,
    FD_TYP_CD   int NOT NULL
)
