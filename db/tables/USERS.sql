-- 登录用户 (USER_EMP_KEY = EMPLOYEE.EMP_EMP_NO; USER_PASSWORD 为 MD5 十六进制; USER_STATE_CD 0 可用 1 停用)
CREATE TABLE USERS (
    USER_ID         nvarchar(20)  NOT NULL PRIMARY KEY,
    USER_NAME       nvarchar(50)  NULL,
    USER_PASSWORD   nvarchar(32)  NOT NULL,
    USER_EMP_KEY    nvarchar(20)  NOT NULL,
    USER_GRP_ID     int           NULL,
    USER_ROLE_ID    int           NULL,
    USER_STATE_CD   int           NOT NULL DEFAULT 0,
    USER_KEY_LOGIN  bit           NOT NULL DEFAULT 0,
    USER_DEL_FG     bit           NOT NULL DEFAULT 0,
    USER_REMARK     nvarchar(200) NULL,
    USER_LST_MAINT_DT datetime    NULL DEFAULT GETDATE()
)
