-- 旧权限：每个用户 (UC_TYPE 0) 或角色 (UC_TYPE 1) 对每个程序 (USER_CONTL_DEFINE.UC_PROG) 的权限字串，
-- 每位一个权限 (web/SystemSetting/Files/PermissionTerm.xml 的 Term 顺序)，1 有 0 无
CREATE TABLE USER_CONTROL (
    UC_USER_ID nvarchar(30) NOT NULL,
    UC_PROG    nvarchar(20) NOT NULL,
    UC_TYPE    int          NOT NULL,
    UC_CNTL    nvarchar(50) NULL,
    PRIMARY KEY (UC_USER_ID, UC_PROG, UC_TYPE)
)
