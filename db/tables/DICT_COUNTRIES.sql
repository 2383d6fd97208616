-- 国家 (DictCountryData)：COUNTRY 为语言字串的 KEY (MUTI_LANGUAGE.Lan_Key)；列表按 PY_CODE 排列
CREATE TABLE DICT_COUNTRIES (
    COUNTRY_ID    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    COUNTRY       nvarchar(100) NOT NULL,
    PY_CODE       nvarchar(50)  NULL,
    COUNTRY_CODE  nvarchar(20)  NULL
)
