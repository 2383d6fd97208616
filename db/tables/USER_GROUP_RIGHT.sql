-- 用户组功能权限 (Authorization.Validate)：UGR_FUNCTION 为程序编号 (ConstantEnum.UserControl 或 Common.Function 的数值)，UGR_OPERATE 为权限项的编号 (permissionTerm.xml 的 1-8)
CREATE TABLE USER_GROUP_RIGHT (
    UGR_UG_ID     int           NOT NULL,
    UGR_FUNCTION  nvarchar(100) NOT NULL,
    UGR_OPERATE   nvarchar(50)  NOT NULL,
    PRIMARY KEY (UGR_UG_ID, UGR_FUNCTION, UGR_OPERATE)
)
