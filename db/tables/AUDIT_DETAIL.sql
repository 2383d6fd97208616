-- 审批单各节点审批人的审批 (AuditFlowBLL、AuditDetailBLL)：AD_STAT_CD 0 待审，其余为审批结果 (CODE_DESCR 'FlowAudit_Audit_CD')；
-- 审批附件在 ATTACHMENT (AT_RELATION_KEY = AD_KEY)
CREATE TABLE AUDIT_DETAIL (
    AD_KEY int IDENTITY(1,1) PRIMARY KEY,
    AD_AU_KEY int NOT NULL,
    AD_FP_KEY int NOT NULL,
    AD_EMP_NO nvarchar(50) NOT NULL,
    AD_STAT_CD int NOT NULL DEFAULT 0,
    AD_REMARK nvarchar(500) NULL,
    AD_AUDIT_DT datetime NULL
)
