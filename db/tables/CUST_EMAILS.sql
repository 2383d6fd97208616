-- More e-mail addresses of a customer (entity CUST_Emails).
CREATE TABLE CUST_EMAILS (
    CE_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CE_CUST_KEY nvarchar(18) NULL,
    CE_EmailAddress nvarchar(200) NULL,
    CE_CREATE_BY nvarchar(18) NULL,
    CE_CREATE_DT datetime NULL,
    CE_LST_MAINT_BY nvarchar(18) NULL,
    CE_LST_MAINT_DT datetime NULL
)
