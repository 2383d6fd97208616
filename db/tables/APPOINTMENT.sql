-- 拜访预约 (首页待拜访、待办事项)：AP_STATUS_CD 0 未拜访
CREATE TABLE APPOINTMENT (
    AP_KEY        nvarchar(20)   NOT NULL PRIMARY KEY,
    AP_CUST_KEY   nvarchar(20)   NULL,
    AP_EMP_NO     nvarchar(20)   NULL,
    AP_VISIT_DT   datetime       NOT NULL,
    AP_STATUS_CD  int            NOT NULL DEFAULT 0,
    AP_CONTENT    nvarchar(1000) NULL,
    AP_CREATE_BY  nvarchar(20)   NULL,
    AP_CREATE_DT  datetime       NOT NULL DEFAULT GETDATE()
)
