-- The SMS gateway account; SMS_TYPE 0 Winic, 1 LiMing; SMS_BATCH_LENGTH numbers sent at once, SMS_SPLIT their separator (SMSServerInfo).
CREATE TABLE SMS_SETTING (
    SMS_LOGINID nvarchar(50) NOT NULL PRIMARY KEY,
    SMS_LOGINPWD nvarchar(100) NULL,
    SMS_TYPE int NOT NULL DEFAULT 0,
    SMS_ENABLE int NOT NULL DEFAULT 0,
    SMS_BATCH_LENGTH int NULL,
    SMS_SPLIT nvarchar(10) NULL
)
