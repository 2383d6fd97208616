-- 短信提醒配置 (旧版 NoteSetDA)：每个提醒类别是否发短信
CREATE TABLE SETSMS (
    SMS_CLASSID   int           NOT NULL PRIMARY KEY,
    SMS_CLASSNAME nvarchar(50)  NULL,
    SMS_FG        bit           NOT NULL DEFAULT 0
)
