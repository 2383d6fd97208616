CREATE TABLE [dbo].[user_role] (
    [UR_ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UR_DESC] nvarchar(50) NOT NULL,
    [UR_INTRO] nvarchar(200) NULL,
    [UR_GRP_NM] int NULL
)
