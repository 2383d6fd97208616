-- Questionnaires (QuestionnaireAccess): INV_STATE_CD code INV_STATE_CD (0 draft, 1 published),
-- INV_TYPE_CD code INV_TYPE_CD; its lists read the company's rows (COMPANY_NO '0000').
CREATE TABLE INVESTIGATION (
    INV_ID nvarchar(20) NOT NULL PRIMARY KEY,
    INV_NAME nvarchar(100) NULL,
    INV_STATE_CD smallint NULL,
    INV_TYPE_CD smallint NULL,
    INV_START_DT datetime NULL,
    INV_END_DT datetime NULL,
    INV_CREATE_DT datetime NULL,
    INV_CREATE_BY nvarchar(20) NULL,
    INV_LST_MAINT_DT datetime NULL,
    INV_LST_MAINT_BY nvarchar(20) NULL,
    COMPANY_NO nvarchar(10) NOT NULL DEFAULT '0000'
)
