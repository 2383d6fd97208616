-- An employee's own outgoing mail server, preferred for the bulk mail that employee stored.
CREATE TABLE EMPLOYEE_Mail_Setting (
    MAILINFO_KEY nvarchar(18) NOT NULL PRIMARY KEY,
    EMP_NO nvarchar(18) NOT NULL,
    MAILINFO_NAME nvarchar(50) NULL,
    DISPLAYNAME nvarchar(100) NULL,
    HOST nvarchar(100) NULL,
    PORT int NULL,
    LOGIN nvarchar(100) NULL,
    PASSOWORD nvarchar(100) NULL,
    ENABLE int NOT NULL DEFAULT 0,
    REPLYADDRESS nvarchar(100) NULL
)
