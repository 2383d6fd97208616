-- 与客户的沟通记录 (CUST_COMMUNICATION)：CC_COMMU_DT 沟通时间，CC_CREATE_BY 记录的员工
CREATE TABLE CUST_COMMUNICATION (
    CC_KEY           nvarchar(18)   NULL,
    CC_CUST_KEY      nvarchar(18)   NULL,
    CC_CCM_KEY       nvarchar(18)   NULL,
    CC_METHOD_CD     int            NULL,
    CC_COMMU_DT      datetime       NULL,
    CC_FOLLOWUP_FG   bit            NOT NULL DEFAULT 0,
    CC_TITLE         nvarchar(200)  NULL,
    CC_CONTENT       nvarchar(2000) NULL,
    CC_RESULT        nvarchar(2000) NULL,
    CC_ADVISORS      nvarchar(500)  NULL,
    CC_CREATE_BY     nvarchar(18)   NULL,
    CC_CREATE_DT     datetime       NULL,
    CC_LST_MAINT_BY  nvarchar(18)   NULL,
    CC_LST_MAINT_DT  datetime       NULL,
    -- 旧版的沟通记录 (CustCommunicationDA)：CCMM_METHOD_CD 为 CODE_DESCR 'AXS_OFFER_METHOD' 的代码，CCMM_ISFOLLOWUP 1 期望联系；
    -- 两版各写各的列，故两版的键都可为空
    CCMM_KEY          nvarchar(18)   NULL,
    CCMM_CUST_KEY     nvarchar(18)   NULL,
    CCMM_METHOD_CD    int            NULL,
    CCMM_ISFOLLOWUP   int            NULL,
    CCMM_CONTENT      nvarchar(2000) NULL,
    CCMM_RESULT       nvarchar(2000) NULL,
    CCMM_CREATE_BY    nvarchar(18)   NULL,
    CCMM_CREATE_DT    datetime       NULL,
    CCMM_LST_MAINT_BY nvarchar(18)   NULL,
    CCMM_LST_MAINT_DT datetime       NULL
)
