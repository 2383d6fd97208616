-- 自动编号规则 (SAI_CLASS 编号类别；SAI_TYPE 0 常规编号，其他为日期加流水号；SAI_PRE 前缀；SAI_SINCE 起始值；SAI_LONG 流水号位数)
CREATE TABLE SYS_AUTOID (
    SAI_CLASS   nvarchar(1)   NOT NULL PRIMARY KEY,
    SAI_PRE     nvarchar(6)   NULL,
    SAI_SINCE   int           NOT NULL DEFAULT 1,
    SAI_LONG    smallint      NOT NULL DEFAULT 6,
    SAI_TYPE    smallint      NOT NULL DEFAULT 0,
    SAI_DEFAULT nvarchar(500) NULL
)
