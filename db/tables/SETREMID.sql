-- 提醒设定 (SetRemidData, SetRemidDA, CRMSettingsDA)
CREATE TABLE SETREMID (
    SR_ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SR_TYPE         int           NOT NULL,
    SR_FG           int           NOT NULL DEFAULT 0,
    SR_BEF_DAY      int           NULL,
    SR_URL          nvarchar(300) NULL,
    SR_PERIODCALLY  int           NULL
)
