-- 客户咨询请求 (CustConsultationData)
CREATE TABLE CUST_CONSULTATION (
    CCN_CONS_NO        nvarchar(20)   NOT NULL PRIMARY KEY,
    CCN_CUST_KEY       nvarchar(20)   NULL,
    CCN_CCM_KEY        nvarchar(20)   NULL,
    CCN_STATUS_CD      int            NULL,
    CCN_CONS_TYPE_CD   int            NULL,
    CCN_EMER_CD        int            NULL,
    CCN_CONS_CONTENT   nvarchar(2000) NULL,
    CCN_ANSWER_FG      bit            NOT NULL DEFAULT 0,
    CCN_ANSWER_DT      datetime       NULL,
    CCN_ANSWER_EMP_NO  nvarchar(20)   NULL,
    CCN_VISITED_FG     bit            NOT NULL DEFAULT 0,
    CCN_VISITED_DT     datetime       NULL,
    CCN_REMARK         nvarchar(500)  NULL,
    CCN_DEFAULT        nvarchar(50)   NULL,
    CCN_CREATE_BY      nvarchar(20)   NULL,
    CCN_CREATE_DT      datetime       NOT NULL DEFAULT GETDATE(),
    CCN_LST_MAINT_BY   nvarchar(20)   NULL,
    CCN_LST_MAINT_DT   datetime       NULL
)
