-- 销售机会 (OpportunityBL, 首页)：SRF_STATUS 0 进行中；旧版的销售机会 (SalesDA) 以 SRF_NO 为键、SRF_EMP_ID 为所属人，
-- 两版各写各的列，故两版的键都可为空
CREATE TABLE SALES_REFERRL (
    SRF_KEY            nvarchar(20)   NULL,
    SRF_NO             nvarchar(18)   NULL,
    SRF_SUBJECT        nvarchar(200)  NOT NULL,
    SRF_CUST_KEY       nvarchar(20)   NULL,
    SRF_EMP_NO         nvarchar(20)   NULL,
    SRF_EMP_ID         nvarchar(20)   NULL,
    SRF_STATUS         int            NOT NULL DEFAULT 0,
    SRF_PHASE          int            NULL,
    SRF_CUST_INTENT    nvarchar(500)  NULL,
    SRF_CONTENT        nvarchar(2000) NULL,
    SRF_VALUE_AMT      decimal(18,2)  NULL,
    SRF_PROB_PERCENT   int            NULL,
    SRF_IMPORTANCE_CD  int            NULL,
    SRF_REMARK         nvarchar(500)  NULL,
    SRF_CREATE_BY      nvarchar(20)   NULL,
    SRF_CREATE_DT      datetime       NOT NULL DEFAULT GETDATE(),
    SRF_LST_MAINT_BY   nvarchar(20)   NULL,
    SRF_LST_MAINT_DT   datetime       NULL,
    SRF_BY_TYPE        int            NULL,
    SRF_BY_KEY         nvarchar(20)   NULL,
    SRF_DEFAULT        nvarchar(50)   NULL
)
