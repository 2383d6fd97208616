-- 客户咨询 (Advisories)：投诉画面所读的栏位
CREATE TABLE ADVISORIES (
    ADV_KEY        nvarchar(20)   NOT NULL PRIMARY KEY,
    ADV_CREATE_BY  nvarchar(20)   NULL
)
