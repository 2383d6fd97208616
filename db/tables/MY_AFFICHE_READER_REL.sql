-- 公告的接收人 (MyAfficheReaderRelData, MyAfficheReaderRelDA：MARR_KEY 由 GetMaxID 给出)
CREATE TABLE MY_AFFICHE_READER_REL (
    MARR_KEY     int          NOT NULL PRIMARY KEY,
    MARR_MA_KEY  int          NOT NULL,
    MARR_EMP_NO  nvarchar(20) NOT NULL
)
