-- Provinces: the columns of the entity DictProvinceData (078); PROVINCE is a language key.
CREATE TABLE DICT_PROVINCES (
    PROVINCE_ID int NOT NULL PRIMARY KEY,
    PROVINCE nvarchar(100) NULL,
    COUNTRY_ID int NULL,
    PY_CODE nvarchar(100) NULL
)
