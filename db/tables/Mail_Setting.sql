-- The company's outgoing mail server; SendMail_Crm uses the row with ENABLE=1.
CREATE TABLE Mail_Setting (
    MAILINFO_KEY nvarchar(18) NOT NULL PRIMARY KEY,
    MAILINFO_NAME nvarchar(50) NULL,
    DISPLAYNAME nvarchar(100) NULL,
    HOST nvarchar(100) NULL,
    PORT int NULL,
    LOGIN nvarchar(100) NULL,
    PASSOWORD nvarchar(100) NULL,
    ENABLE int NOT NULL DEFAULT 0,
    REPLYADDRESS nvarchar(100) NULL
)
