-- Cities: the columns of the entity DictCityData (078); CITY is a language key.
CREATE TABLE DICT_CITIES (
    CITY_ID int NOT NULL PRIMARY KEY,
    CITY nvarchar(100) NULL,
    PY_CODE nvarchar(100) NULL,
    COUNTRY_ID int NULL,
    PROVINCE_ID int NULL,
    AREA_Code nvarchar(20) NULL,
    ZIP nvarchar(20) NULL
)
