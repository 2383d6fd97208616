-- Reminder switches by reminder type: on/off, days ahead, periodic.
CREATE TABLE SETREMID (
    SR_ID int NOT NULL PRIMARY KEY,
    SR_TYPE smallint NOT NULL,
    SR_FG smallint NOT NULL DEFAULT 0,
    SR_BEF_DAY smallint NOT NULL DEFAULT 0,
    SR_URL nvarchar(200) NULL,
    SR_PERIODCALLY smallint NOT NULL DEFAULT 0
)
