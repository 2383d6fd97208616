-- 客户咨询 (新版：Advisories，AdvisoriesBL)：ADV_STATUS 按 COMP_STATE_CD (1 处理中，2 已结案)，ADV_TYPE 按 CCN_CONS_TYPE_CD，
-- ADV_SOURCE 按 CustomerService_Source_CD，ADV_PROD_CATEGORY 按 PROD_TYP_CD，ADV_PROD_PROBLEM_TYPE 按 PROBLEM_TYP_CD
CREATE TABLE ADVISORIES (
    ADV_KEY               nvarchar(20)   NOT NULL PRIMARY KEY,
    ADV_TYPE              int            NULL,
    ADV_DATE              datetime       NULL,
    ADV_CUST_KEY          nvarchar(20)   NULL,
    ADV_CUST_NAME         nvarchar(200)  NULL,
    ADV_CUST_TEL          nvarchar(50)   NULL,
    ADV_CUST_MAIL         nvarchar(100)  NULL,
    ADV_CUST_COUNTRYID    int            NULL,
    ADV_CUST_PROVINCEID   int            NULL,
    ADV_CUST_CITYID       int            NULL,
    ADV_CUST_DETAILADDR   nvarchar(500)  NULL,
    ADV_CONTACTS          nvarchar(100)  NULL,
    ADV_PROD_CD           nvarchar(50)   NULL,
    ADV_PROD_PROBLEM_TYPE int            NULL,
    ADV_PROD_QTY          decimal(18,4)  NULL,
    ADV_PROD_CATEGORY     int            NULL,
    ADV_SOURCE            int            NULL,
    ADV_PRO_SUMMAR        nvarchar(200)  NULL,
    ADV_PRO_DESC          nvarchar(2000) NULL,
    ADV_STATUS            int            NULL,
    ADV_CURRENT_PROC_BY   nvarchar(20)   NULL,
    ADV_CREATE_BY         nvarchar(20)   NULL,
    ADV_CREATE_DT         datetime       NULL,
    ADV_LST_MAINT_BY      nvarchar(20)   NULL,
    ADV_LST_MAINT_DT      datetime       NULL
)
