-- 存入CRM的邮件 (OutlookManager)：EMAIL_TYPE 1 Outlook导入, 2 发件, 群发 …
CREATE TABLE EMAIL (
    EMAIL_KEY          nvarchar(50)   NOT NULL PRIMARY KEY,
    EMAIL_TYPE         int            NOT NULL,
    EMAIL_SUBJECT      nvarchar(500)  NULL,
    EMAIL_BODY         ntext          NULL,
    EMAIL_BODY_FORMAT  int            NULL,
    EMAIL_FROM         nvarchar(200)  NULL,
    SEND_EMAILS        nvarchar(500)  NULL,
    TO_EMAILS          ntext          NULL,
    EMAIL_EMP_NO       nvarchar(20)   NULL,
    EMAIL_CREATE_BY    nvarchar(20)   NULL,
    EMAIL_CREATE_DT    datetime       NOT NULL DEFAULT GETDATE()
)
