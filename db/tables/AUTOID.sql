-- 自动编号 (AutoIDDA, 存储过程 GenUniqueID)：每个编号类别 AID_CLASS 每个前缀 AID_PER 一行，AID_ID 为已用到的流水号
CREATE TABLE AUTOID (
    AID_CLASS    nvarchar(20)  NOT NULL,
    AID_PER      nvarchar(20)  NOT NULL,
    AID_ID       nvarchar(20)  NULL,
    AID_DATE     datetime      NULL,
    AID_DEFAULT  nvarchar(50)  NULL,
    PRIMARY KEY (AID_CLASS, AID_PER)
)
