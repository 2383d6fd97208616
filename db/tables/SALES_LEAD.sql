-- 跟踪 (旧版 TrackAccess、SalesGoalDA；SalesEmployeeAnalyse 的接触客户)：SL_EMP_NO 跟踪人，SL_CUST_KEY 客户，
-- SL_STATUS 1 已完成 (SL_RESULT_DT 完成日)；接触记录 (Track_ContactInfo，TrackContact)：SL_REF_KEY 商机 (SRF_KEY)，SL_EMP_NAME 业务员姓名，
-- SL_VISIT_PERSON 接触的人，SL_LEAD_DT 接触日，SL_NEXT_ACT_TYP/SL_NEXT_ACT_DT 下次行动及其时间，SL_CUST_REQ 客户需求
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
    SL_LST_MAINT_DT    datetime        NULL,
    SL_EMP_NAME        nvarchar(50)    NULL,
    SL_VISIT_PERSON    nvarchar(100)   NULL,
    SL_LEAD_DT         datetime        NULL,
    SL_NEXT_ACT_TYP    int             NULL,
    SL_NEXT_ACT_DT     datetime        NULL,
    SL_CUST_REQ        nvarchar(2000)  NULL,
    SL_REMARK          nvarchar(500)   NULL,
    SL_DEFAULT         nvarchar(50)    NULL
)
