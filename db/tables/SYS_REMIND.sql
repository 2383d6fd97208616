-- Reminders shown to employees (RMD_NO given by the program) and the marks SendMail_Crm leaves
-- for reminders it has mailed (RMD_RECEIVED_FG) or sent by SMS (RMD_RECEIVED_SMS_FG), keyed by
-- RMD_CUST_KEY; the screens key customer reminders by RMD_CUSK_KEY.
CREATE TABLE SYS_REMIND (
    RMD_NO nvarchar(18) NULL,
    RMD_TYPE int NOT NULL,
    RMD_START_DT datetime NULL,
    RMD_TRUE_DT datetime NULL,
    RMD_EMP_ID nvarchar(18) NULL,
    RMD_RECEIVED_FG bit NOT NULL DEFAULT 0,
    RMD_RECEIVED_SMS_FG bit NOT NULL DEFAULT 0,
    RMD_KEY nvarchar(50) NULL,
    RMD_TEXT nvarchar(500) NULL,
    RMD_CUSK_KEY nvarchar(18) NULL,
    RMD_CUST_KEY nvarchar(18) NULL
)
