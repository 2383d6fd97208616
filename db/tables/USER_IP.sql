-- 用户允许登录的IP (UserIPBL)：IP_TYPE_CD 0 单个地址, 1 地址段, 2 模糊地址
CREATE TABLE USER_IP (
    IP_ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IP_USER_ID       nvarchar(20)  NOT NULL,
    IP_TYPE_CD       smallint      NOT NULL,
    IP_VAL_START     nvarchar(50)  NOT NULL,
    IP_VAL_END       nvarchar(50)  NULL,
    IP_CREATE_BY     nvarchar(20)  NULL,
    IP_CREATE_DT     datetime      NULL,
    IP_LAST_MAINT_BY nvarchar(20)  NULL,
    IP_LAST_MAINT_DT datetime      NULL
)
