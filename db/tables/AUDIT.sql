-- 审批单 (AuditFlowBLL、AuditBLL)：AU_REL_TYP_CD 为审批对象类型 (ObjectType)，AU_REL_KEY 为对象主键，AU_FP_KEY 为当前节点
CREATE TABLE AUDIT (
    AU_KEY int IDENTITY(1,1) PRIMARY KEY,
    AU_REL_KEY nvarchar(50) NOT NULL,
    AU_REL_TYP_CD int NOT NULL,
    AU_FLOW_KEY int NOT NULL,
    AU_FP_KEY int NULL,
    AU_STAT_CD int NOT NULL DEFAULT 0,
    AU_CREATE_BY nvarchar(50) NULL,
    AU_CREATE_DT datetime NULL
)
