-- 跟踪 (旧版 TrackAccess、SalesGoalDA；012 SalesEmployeeAnalyse 的接触客户)：SL_EMP_NO 跟踪人，SL_CUST_KEY 客户，
-- SL_STATUS 1 已完成 (SL_RESULT_DT 完成日)
CREATE TABLE SALES_LEAD (
    SL_KEY             nvarchar(50)    NOT NULL PRIMARY KEY,
    SL_EMP_NO          nvarchar(18)    NULL,
    SL_CUST_KEY        nvarchar(18)    NULL,
    SL_CCM_KEY         nvarchar(18)    NULL,
    SL_REF_KEY         nvarchar(18)    NULL,
    SL_LEAD_TYPE_CD    int             NULL,
    SL_SCHE_DT         datetime        NULL,
    SL_STATUS          int             NULL,
    SL_LEAD_TITLE      nvarchar(200)   NULL,
    SL_LEAD_CONTENT    nvarchar(2000)  NULL,
    SL_RESULT_CD       nvarchar(200)   NULL,
    SL_RESULT_CONTENT  nvarchar(2000)  NULL,
    SL_RESULT_DT       datetime        NULL,
    SL_CREATE_BY       nvarchar(18)    NULL,
    SL_CREATE_DT       datetime        NULL,
    SL_LST_MAINT_BY    nvarchar(18)    NULL,
    SL_LST_MAINT_DT    datetime        NULL
)
