-- 订单的复核/审批流程 (OrderCheckFlow，Orderaudit、OrderReAudit)：CF_CHECK_TYPE 0 复核、1 审批；
-- CF_STATUS_CD 0 待签核、1 已签核、2 驳回；CF_EMP_NO 签核人，CF_RLATION_KEY 订单号
CREATE TABLE ORDER_CHECK_FLOW (
    CF_KEY            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CF_CHECK_TYPE     int            NULL,
    CF_RLATION_KEY    nvarchar(50)   NULL,
    CF_RLATION_TYPE   nvarchar(50)   NULL,
    CF_EMP_NO         nvarchar(18)   NULL,
    CF_SUBMIT_EMP_NO  nvarchar(18)   NULL,
    CF_SUBMIT_DT      datetime       NULL,
    CF_CHECK_TEXT     nvarchar(500)  NULL,
    CF_CHECK_DT       datetime       NULL,
    CF_STATUS_CD      int            NULL,
    CF_REAUDIT_FG     bit            NULL
)
