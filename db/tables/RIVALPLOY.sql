-- 竞争对手活动 (CustomerRivalDA)
CREATE TABLE RIVALPLOY (
    RIVY_NO             nvarchar(32)   NOT NULL,
    RIVY_ID             int            NOT NULL,
    RIVY_TITLE          nvarchar(100)  NULL,
    RIVY_DT             datetime       NULL,
    RIVY_PLACE          nvarchar(100)  NULL,
    RIVY_PRINCIPAL      nvarchar(50)   NULL,
    RIVY_CLASS          nvarchar(100)  NULL,
    RIVY_TEXT           nvarchar(500)  NULL,
    RIVY_RESULT         nvarchar(500)  NULL,
    RIVY_DEFAULT        nvarchar(50)   NULL,
    RIVY_CREATE_DT      datetime       NULL,
    RIVY_CREATE_BY      nvarchar(20)   NULL,
    RIVY_LST_MAINT_DT   datetime       NULL,
    RIVY_LST_MAINT_BY   nvarchar(20)   NULL,
    PRIMARY KEY (RIVY_NO, RIVY_ID)
)
