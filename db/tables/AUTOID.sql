-- 各编号类别与前缀已发出的最后序号 (AutoIDData)，由 GenUniqueID 递增
CREATE TABLE AUTOID (
    AID_CLASS    nvarchar(20)   NOT NULL,
    AID_PER      nvarchar(20)   NOT NULL,
    AID_ID       nvarchar(20)   NOT NULL,
    AID_DATE     datetime       NULL,
    AID_DEFAULT  nvarchar(50)   NULL,
    PRIMARY KEY (AID_CLASS, AID_PER)
)
