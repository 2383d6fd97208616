-- 省、直辖市 (DictProvinceData)：PROVINCE 为语言字串的 KEY (MUTI_LANGUAGE.Lan_Key)；列表按 PY_CODE 排列
CREATE TABLE DICT_PROVINCES (
    PROVINCE_ID  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PROVINCE     nvarchar(100) NOT NULL,
    COUNTRY_ID   int           NOT NULL,
    PY_CODE      nvarchar(50)  NULL
)
