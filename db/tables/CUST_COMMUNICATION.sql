-- 与客户的沟通记录 (CUST_COMMUNICATION)：CC_COMMU_DT 沟通时间，CC_CREATE_BY 记录的员工
CREATE TABLE CUST_COMMUNICATION (
    CC_KEY           nvarchar(18)   NOT NULL PRIMARY KEY,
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
    CC_LST_MAINT_DT  datetime       NULL
)
