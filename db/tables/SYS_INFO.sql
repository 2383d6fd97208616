-- 系统参数 (SysInfoBL: 10 每页行数, 14 客户跟进周期(天), ...)
CREATE TABLE SYS_INFO (
    SYS_ID     int            NOT NULL PRIMARY KEY,
    SYS_NAME   nvarchar(100)  NULL,
    SYS_VALUE  nvarchar(4000) NULL
)
