-- Stored (bulk) mail: SendMail_Crm sends it one recipient per tick once Email_Send_Time has
-- passed and sets Email_Status to 1; Email_BodyFormat 0 plain text, otherwise HTML.
CREATE TABLE Email (
    Email_Key int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Email_Subject nvarchar(200) NULL,
    Email_Body nvarchar(max) NULL,
    Email_BodyFormat int NOT NULL DEFAULT 0,
    Email_EmpNo nvarchar(18) NULL,
    Email_Create_By nvarchar(18) NULL,
    Email_Create_DT datetime NULL,
    Email_from nvarchar(200) NULL,
    Email_Send_Time datetime NULL,
    Email_Status smallint NOT NULL DEFAULT 0
)
