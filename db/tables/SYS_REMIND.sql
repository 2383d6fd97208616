-- 提醒 (sysRemindData, AwokeBL)
CREATE TABLE SYS_REMIND (
    RMD_NO           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RMD_TYPE         int            NOT NULL,
    RMD_START_DT     datetime       NOT NULL,
    RMD_TRUE_DT      datetime       NULL,
    RMD_EMP_ID       nvarchar(20)   NOT NULL,
    RMD_RECEIVED_FG  bit            NOT NULL DEFAULT 0,
    RMD_KEY          nvarchar(50)   NULL,
    RMD_TEXT         nvarchar(1000) NULL,
    RMD_CUSK_KEY     nvarchar(20)   NULL
)
