-- Reminder switches by reminder type: on/off, days ahead (SR_BEF_DAY_FG: whether the type takes days ahead), periodic
-- (SR_PERIODCALLY 2: the type has no periodic choice).
CREATE TABLE SETREMID (
    SR_ID int NOT NULL PRIMARY KEY,
    SR_TYPE smallint NOT NULL,
    SR_FG smallint NOT NULL DEFAULT 0,
    SR_BEF_DAY smallint NOT NULL DEFAULT 0,
    SR_URL nvarchar(200) NULL,
    SR_PERIODCALLY smallint NOT NULL DEFAULT 0,
    SR_BEF_DAY_FG smallint NOT NULL DEFAULT 1
)
