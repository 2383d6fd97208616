-- 竞争对手产品 (CustomerRivalDA; RIVP_MAIN 1 = 主要产品)
CREATE TABLE RIVALPROD (
    RIVP_NO             nvarchar(32)   NOT NULL,
    RIVP_ID             int            NOT NULL,
    RIVP_NAME           nvarchar(100)  NULL,
    RIVP_CLASS          nvarchar(100)  NULL,
    RIVP_SPEC           nvarchar(100)  NULL,
    RIVP_TYPE           nvarchar(100)  NULL,
    RIVP_PRICE          money          NULL,
    RIVP_UNIT           nvarchar(50)   NULL,
    RIVP_INTRO          nvarchar(500)  NULL,
    RIVP_COME_DT        datetime       NULL,
    RIVP_CUR_INTRO      nvarchar(500)  NULL,
    RIVP_MERIT          nvarchar(500)  NULL,
    RIVP_FLAW           nvarchar(500)  NULL,
    RIVP_DEFAULT        nvarchar(50)   NULL,
    RIVP_MAIN           bit            NULL,
    RIVP_CREATE_DT      datetime       NULL,
    RIVP_CREATE_BY      nvarchar(20)   NULL,
    RIVP_LST_MAINT_DT   datetime       NULL,
    RIVP_LST_MAINT_BY   nvarchar(20)   NULL,
    PRIMARY KEY (RIVP_NO, RIVP_ID)
)
