-- 用户组功能权限 (Authorization.Validate：功能为 ConstantEnum.UserControl 的名称，操作为 ConstantEnum.Operate 的名称)
CREATE TABLE USER_GROUP_RIGHT (
    UGR_UG_ID     int           NOT NULL,
    UGR_FUNCTION  nvarchar(100) NOT NULL,
    UGR_OPERATE   nvarchar(50)  NOT NULL,
    PRIMARY KEY (UGR_UG_ID, UGR_FUNCTION, UGR_OPERATE)
)
