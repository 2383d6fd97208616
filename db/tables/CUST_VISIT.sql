-- 客户回访：对已处理/已执行的咨询 (CV_OBJECT_TYPE_CD 1) 或投诉 (2) 的回访
CREATE TABLE CUST_VISIT (
    CV_KEY             nvarchar(20)   NOT NULL PRIMARY KEY,
    CV_CUST_KEY        nvarchar(20)   NULL,
    CV_OBJECT_TYPE_CD  smallint       NULL,
    CV_OBJECT_NO       nvarchar(20)   NULL,
    CV_VISIT_DT        datetime       NULL,
    CV_SATISFACTION    int            NULL,
    CV_CONTENT         nvarchar(500)  NULL,
    CV_CREATE_BY       nvarchar(20)   NULL,
    CV_CREATE_DT       datetime       NULL
)
