CREATE TABLE [dbo].[CODE_DESCR] (
    [CDE_INT_TYP_CD] nvarchar(50) NOT NULL,
    [CDE_CODE] nvarchar(50) NOT NULL,
    [CDE_CODE_NUM] int NULL,
    [CDE_CODE_DESCR] nvarchar(200) NULL,
    [CDE_STAT_CD] int NOT NULL DEFAULT 0,
    [CDE_CAPTION] nvarchar(100) NULL,
    [CDE_CLASS] int NULL,
    [CDE_MAINT_DT] datetime NULL DEFAULT getdate(),
    PRIMARY KEY ([CDE_INT_TYP_CD], [CDE_CODE])
)
