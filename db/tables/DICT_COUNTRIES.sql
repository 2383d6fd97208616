-- Countries: the columns of the entity DictCountryData (078); COUNTRY is a language key.
CREATE TABLE DICT_COUNTRIES (
    COUNTRY_ID int NOT NULL PRIMARY KEY,
    COUNTRY nvarchar(100) NULL,
    PY_CODE nvarchar(100) NULL,
    COUNTRY_CODE nvarchar(20) NULL
)
