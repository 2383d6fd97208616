-- 员工可用的审批流程 (FlowBLL.SetFlowToUser / GetFlowListByEmpAndType)
CREATE TABLE FLOW_USER (
    FU_EMP_NO   nvarchar(20) NOT NULL,
    FU_FLOW_KEY int          NOT NULL,
    FU_TYP_CD   int          NOT NULL
)
