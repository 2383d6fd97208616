-- 用户加密锁 (LockBA)
CREATE TABLE USER_LOCK (
    UL_ID_HEIGHT         nvarchar(8)  NOT NULL,
    UL_ID_LOW            nvarchar(8)  NOT NULL,
    UL_USER_NAME         nvarchar(20) NULL,
    UL_USER_PASSWORD     nvarchar(32) NULL,
    UL_READ_PWD_HEIGHT   nvarchar(8)  NULL,
    UL_READ_PWD_LOW      nvarchar(8)  NULL,
    UL_WRITE_PWD_HEIGHT  nvarchar(8)  NULL,
    UL_WRITE_PWD_LOW     nvarchar(8)  NULL,
    UL_ACTIVE_FG         bit          NOT NULL DEFAULT 0,
    PRIMARY KEY (UL_ID_HEIGHT, UL_ID_LOW)
)
