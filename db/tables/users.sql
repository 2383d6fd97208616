CREATE TABLE [dbo].[users] (
    [USER_ID] nvarchar(20) NOT NULL PRIMARY KEY,
    [USER_PASSWORD] nvarchar(32) NULL,
    [USER_NAME] nvarchar(50) NULL,
    [USER_EMP_KEY] nvarchar(20) NULL,
    [USER_GRP_ID] int NULL,
    [USER_ROLE_ID] int NULL,
    [USER_STATE_CD] int NOT NULL DEFAULT 0,
    [USER_DEL_FG] bit NOT NULL DEFAULT 0,
    [USER_REMARK] nvarchar(200) NULL,
    [USER_LST_MAINT_DT] datetime NULL DEFAULT getdate()
)
