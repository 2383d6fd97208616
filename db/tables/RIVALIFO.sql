-- 竞争对手 (CustomerRivalDA: UpdateAll inserts the 11 columns in this order, without a column list)
CREATE TABLE RIVALIFO (
    RIVA_NO             nvarchar(32)   NOT NULL PRIMARY KEY,
    RIVA_NAME           nvarchar(100)  NULL,
    RIVA_PRINCIPAL      nvarchar(50)   NULL,
    RIVA_MARK_AREA      nvarchar(100)  NULL,
    RIVA_INDUSTRY       nvarchar(100)  NULL,
    RIVA_INTRO          nvarchar(500)  NULL,
    RIVA_DEFAULT        nvarchar(50)   NULL,
    RIVA_CREATE_DT      datetime       NULL,
    RIVA_CREATE_BY      nvarchar(20)   NULL,
    RIVA_LST_MAINT_DT   datetime       NULL,
    RIVA_LST_MAINT_BY   nvarchar(20)   NULL
)
