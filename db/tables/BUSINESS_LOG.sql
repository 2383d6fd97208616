-- 日志 (LogHelper / BusinessLogBL)：业务日志 LOG_CLASS_ID<>0，登录日志 LOG_CLASS_ID=0（含 IP、退出时间）
CREATE TABLE BUSINESS_LOG (
    LOG_ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LOG_CLASS_ID      int           NOT NULL,
    LOG_RECORD_KEY    nvarchar(100) NULL,
    LOG_EMP_NO        nvarchar(50)  NULL,
    LOG_OPERATE_TYPE  int           NOT NULL,
    LOG_OPERATE_DT    datetime      NOT NULL,
    LOG_LOGOUT_DT     datetime      NULL,
    LOG_IP            nvarchar(50)  NULL
)
