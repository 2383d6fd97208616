-- An employee's memos; with MEMO_REMIND_FG set, a REMIND row (RMD_RELATE_TYP_CD 2) says when to remind.
CREATE TABLE MEMO (
    MEMO_KEY nvarchar(18) NOT NULL PRIMARY KEY,
    MEMO_TITLE nvarchar(200) NULL,
    MEMO_DT datetime NULL,
    MEMO_CONTENT nvarchar(max) NULL,
    MEMO_REMIND_FG bit NOT NULL DEFAULT 0,
    MEMO_REMINDTIME int NULL,
    MEMO_REMINDTYPE smallint NULL,
    MEMO_CREATE_BY nvarchar(18) NULL,
    MEMO_CREATE_DT datetime NULL,
    MEMO_LST_MAINT_BY nvarchar(18) NULL,
    MEMO_LST_MAINT_DT datetime NULL
)
