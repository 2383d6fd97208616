-- Product promotions (PromotionDA): PRO_STAT_CD from CODE_DESCR 'PRO_STAT_CD' (0 new ... 3 finished).
CREATE TABLE PROMOTION (
    PRO_PROM_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PRO_PROM_NM nvarchar(40) NULL,
    PRO_START_DT datetime NULL,
    PRO_END_DT datetime NULL,
    PRO_STAT_CD smallint NOT NULL DEFAULT 0,
    PRO_PROMOTION_DESC nvarchar(500) NULL,
    PRO_TEST_FG bit NULL,
    PRO_EXEC_DT datetime NULL,
    PRO_EXEC_END_DT datetime NULL,
    PRO_CREATE_BY nvarchar(18) NULL,
    PRO_CREATE_DT datetime NULL,
    PRO_LST_MAINT_BY nvarchar(18) NULL,
    PRO_LST_MAINT_DT datetime NULL
)
