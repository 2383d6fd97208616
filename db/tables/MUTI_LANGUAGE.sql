-- 语言字串 (MutiLanguageHelper, LanguageSetBA.GetMutiLangValue / InsertMutiLangValue / UpdateMutiLangValue)
CREATE TABLE MUTI_LANGUAGE (
    Lan_Key    nvarchar(200)  NOT NULL,
    Lan_ID     int            NOT NULL,
    Lan_Value  nvarchar(4000) NULL,
    PRIMARY KEY (Lan_Key, Lan_ID)
)
