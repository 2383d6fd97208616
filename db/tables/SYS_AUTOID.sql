-- 自动编号配置 (SysAutoIDData, AutoIDSetting)：SAI_CLASS 编号类别 (IDGenerator.GetID 的参数)，SAI_PRE 前缀，
-- SAI_TYPE 1 以当前日期 (yyyyMMdd) 为前缀，SAI_SINCE 起始号，SAI_LONG 序号位数
CREATE TABLE SYS_AUTOID (
    SAI_CLASS    nvarchar(20)   NOT NULL PRIMARY KEY,
    SAI_PRE      nvarchar(20)   NULL,
    SAI_SINCE    int            NOT NULL DEFAULT 1,
    SAI_LONG     smallint       NOT NULL DEFAULT 4,
    SAI_TYPE     smallint       NOT NULL DEFAULT 0,
    SAI_DEFAULT  nvarchar(50)   NULL
)
