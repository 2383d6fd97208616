-- SMS sent or to be sent: SMS_STATUS_CD 2 scheduled (sent once SMS_SEND_DT has passed), 1 sent, 0 failed.
CREATE TABLE SMS_RECORD (
    SMS_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SMS_TO nvarchar(1000) NULL,
    SMS_CONTENT nvarchar(1000) NULL,
    SMS_CCM_KEY nvarchar(18) NULL,
    SMS_CUST_KEY nvarchar(18) NULL,
    SMS_CREATE_DATE datetime NULL,
    SMS_SEND_DT datetime NULL,
    SMS_CREATOR nvarchar(20) NULL,
    SMS_STATUS_CD int NULL
)
