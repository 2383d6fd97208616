-- 电话录音 (RecordingBL)
CREATE TABLE RECORDING (
    RE_KEY        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RE_PHONE      nvarchar(50)  NULL,
    RE_CALL_TIME  datetime      NULL,
    RE_EMP_NO     nvarchar(20)  NULL,
    RE_CUST_KEY   nvarchar(20)  NULL,
    RE_CCM_KEY    nvarchar(20)  NULL,
    RE_FILE_PATH  nvarchar(500) NULL,
    RE_CALL_TYPE  int           NULL,
    RE_CREATE_BY  nvarchar(20)  NULL,
    RE_CREATE_DT  datetime      NULL,
    RE_UPDATE_BY  nvarchar(20)  NULL,
    RE_UPDATE_DT  datetime      NULL
)
