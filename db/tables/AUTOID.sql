-- 各编号类别与前缀已发出的最后序号 (AutoIDData)，由 GenUniqueID 递增；AID_PER 随 SYS_AUTOID.SAI_PRE 更新 (IDConfigList)
CREATE TABLE AUTOID (
    AID_CLASS   nvarchar(20)  NOT NULL,
    AID_PER     nvarchar(20)  NOT NULL DEFAULT '',
    AID_ID      nvarchar(32)  NULL,
    AID_DATE    datetime      NULL,
    AID_DEFAULT nvarchar(500) NULL,
    PRIMARY KEY (AID_CLASS, AID_PER)
)
