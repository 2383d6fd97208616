-- 客户投诉 (CustComplaintData)
CREATE TABLE CUST_COMPLAINTS (
    CCMP_CCMP_NO       nvarchar(20)   NOT NULL PRIMARY KEY,
    CCMP_CUST_KEY      nvarchar(20)   NULL,
    CCMP_CCM_KEY       nvarchar(20)   NULL,
    CCMP_TYPE_CD       int            NULL,
    CCMP_STATUS_CD     int            NULL,
    CCMP_EMER_CD       int            NULL,
    CCMP_CONTENT       nvarchar(2000) NULL,
    CCMP_CUST_COMMENTS nvarchar(2000) NULL,
    CCMP_DEAL_EMP_NO   nvarchar(20)   NULL,
    CCMP_DEAL_DT       datetime       NULL,
    CCMP_EXECUTE_FG    bit            NOT NULL DEFAULT 0,
    CCMP_VISITED_FG    bit            NOT NULL DEFAULT 0,
    CCMP_VISITED_DT    datetime       NULL,
    CCMP_REMARK        nvarchar(500)  NULL,
    CCMP_DEFAULT       nvarchar(50)   NULL,
    CCMP_CREATE_BY     nvarchar(20)   NULL,
    CCMP_CREATE_DT     datetime       NOT NULL DEFAULT GETDATE(),
    CCMP_LST_MAINT_BY  nvarchar(20)   NULL,
    CCMP_LST_MAINT_DT  datetime       NULL
)
