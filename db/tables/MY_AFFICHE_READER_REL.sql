-- 公告的接收人 (MyAfficheReaderRelData)
CREATE TABLE MY_AFFICHE_READER_REL (
    MARR_KEY     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MARR_MA_KEY  nvarchar(20) NOT NULL,
    MARR_EMP_NO  nvarchar(20) NOT NULL
)
