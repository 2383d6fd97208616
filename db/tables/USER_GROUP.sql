-- 用户组 (UG_ALL_RIGHT_FG = 1：该组拥有全部功能与菜单权限)
CREATE TABLE USER_GROUP (
    UG_ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UG_GROUP_NAME    nvarchar(50)  NOT NULL,
    UG_ALL_RIGHT_FG  bit           NOT NULL DEFAULT 0
)
