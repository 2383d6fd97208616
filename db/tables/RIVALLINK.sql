-- 竞争对手联系方式 (CustomerRivalDA; RIVL_TYPE_CD: CODE_DESCR 'Rivl_type_cd')
CREATE TABLE RIVALLINK (
    RIVL_NO             nvarchar(32)   NOT NULL,
    RIVL_ID             int            NOT NULL,
    RIVL_TYPE_CD        smallint       NULL,
    RIVL_VALUE          nvarchar(100)  NULL,
    RIVL_DEFAULT        nvarchar(50)   NULL,
    RIVL_CREATE_DT      datetime       NULL,
    RIVL_CREATE_BY      nvarchar(20)   NULL,
    RIVL_LST_MAINT_DT   datetime       NULL,
    RIVL_LST_MAINT_BY   nvarchar(20)   NULL,
    PRIMARY KEY (RIVL_NO, RIVL_ID)
)
