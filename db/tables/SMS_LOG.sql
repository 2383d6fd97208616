-- Each SMS handed to the gateway, with the gateway's answer.
CREATE TABLE SMS_LOG (
    SMS_LOG_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SMS_PHONE_NO nvarchar(50) NULL,
    SMS_CONTENT nvarchar(500) NULL,
    SMS_SEND_TIME smalldatetime NULL,
    SMS_EMP_NO nvarchar(18) NULL,
    SMS_RESULT nvarchar(50) NULL
)
