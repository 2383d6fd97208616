-- 城市 (DictCityData)：CITY 为语言字串的 KEY (MUTI_LANGUAGE.Lan_Key)；列表按 PY_CODE 排列
CREATE TABLE DICT_CITIES (
    CITY_ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CITY         nvarchar(100) NOT NULL,
    PY_CODE      nvarchar(50)  NULL,
    COUNTRY_ID   int           NULL,
    PROVINCE_ID  int           NULL,
    AREA_Code    nvarchar(20)  NULL,
    ZIP          nvarchar(20)  NULL
)
