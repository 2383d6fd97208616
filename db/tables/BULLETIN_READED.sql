-- 公告已读记录 (BulletinBL：首页未读公告加粗)
CREATE TABLE BULLETIN_READED (
    BR_MA_KEY   nvarchar(20) NOT NULL,
    BR_EMP_NO   nvarchar(20) NOT NULL,
    BR_READ_DT  datetime     NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY (BR_MA_KEY, BR_EMP_NO)
)
