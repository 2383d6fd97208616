-- 费用清单 (SalesCostDA, CostBL)：SCS_EMP_NO 业务员，SCS_STATUS 费用状态 (FeeStatus：0 新建，1 生效，2 冲消)，SCS_AUDIT_STATUS 审批状态 (FlowStatus)
CREATE TABLE SALES_COSTS (
    SCS_KEY           nvarchar(18)   NOT NULL PRIMARY KEY,
    SCS_COSTS_DT      datetime       NULL,
    SCS_TOTAL_AMT     money          NULL,
    SCS_EMP_NO        nvarchar(18)   NULL,
    SCS_STATUS        int            NULL,
    SCS_CREATE_BY     nvarchar(18)   NULL,
    SCS_CREATE_DT     datetime       NULL,
    SCS_LST_MAINT_BY  nvarchar(18)   NULL,
    SCS_LST_MAINT_DT  datetime       NULL,
    SCS_REMARK        nvarchar(500)  NULL,
    SCS_DEFAULT       nvarchar(50)   NULL,
    SCS_AUDIT_STATUS  int            NULL
)
