-- 语言列表 (LanguageSetBA: GetAllValidLanguage / GetDefaultLan / CheckLanValid / GetMutiLangModel)
CREATE TABLE LANGUAGE_SET (
    Lan_ID        int           NOT NULL PRIMARY KEY,   -- LCID
    Lan_Name_Key  nvarchar(100) NOT NULL,
    Lan_Valid     bit           NOT NULL DEFAULT 1,
    Lan_Default   bit           NOT NULL DEFAULT 0,
    Lan_Order     int           NOT NULL DEFAULT 0
)
