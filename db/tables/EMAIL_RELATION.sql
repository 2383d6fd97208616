-- 邮件与客户、联系人、邮箱地址的关系 (OutlookManager)
CREATE TABLE EMAIL_RELATION (
    ER_ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ER_EMAIL_KEY     nvarchar(50)  NOT NULL,
    ER_CUST_KEY      nvarchar(20)  NULL,
    ER_CUSTCCM_KEY   nvarchar(20)  NULL,
    ER_EMAILADDRESS  nvarchar(200) NULL,
    ER_EMAILTYPE     int           NULL
)
