-- 在线版访问记录 (OnlineInfo.InsertOnlineRegisterHistory，ORH_TYPE 6 为访问系统)
CREATE TABLE ONLINE_REG_HISTORY (
    ORH_ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    OR_ACCESS_INDEX  nvarchar(20) NULL,
    ORH_TYPE         int          NOT NULL,
    ORH_DT           datetime     NOT NULL
)
