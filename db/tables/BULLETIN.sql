-- 公告 (Studio/BulletinList, BulletinInfo)：BUL_SEND_TYPE 1 全部员工，2 指定人 (MULTI_SELECT 'BULLETIN')；BUL_STATUS_CD 1 已发布；
-- 已读记录在 BULLETIN_READED (BR_MA_KEY 为公告编号)
CREATE TABLE BULLETIN (
    BUL_KEY nvarchar(18) NOT NULL PRIMARY KEY,
    BUL_TITLE nvarchar(200) NULL,
    BUL_CONTENT nvarchar(max) NULL,
    BUL_SEND_TYPE int NULL,
    BUL_STATUS_CD int NOT NULL DEFAULT 0,
    BUL_RELEASE_DT datetime NULL,
    BUL_CREATE_BY nvarchar(18) NULL,
    BUL_CREATE_DT datetime NULL,
    BUL_LST_MAINT_BY nvarchar(18) NULL,
    BUL_LST_MAINT_DT datetime NULL
)
