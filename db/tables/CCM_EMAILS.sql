-- More e-mail addresses of a contact (entity CCM_Emails).
CREATE TABLE CCM_EMAILS (
    CCE_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CCE_CCM_KEY nvarchar(18) NULL,
    CCE_EmailAddress nvarchar(200) NULL,
    CCE_CREATE_BY nvarchar(18) NULL,
    CCE_CREATE_DT datetime NULL,
    CCE_LST_MAINT_BY nvarchar(18) NULL,
    CCE_LST_MAINT_DT datetime NULL
)
