-- The questions of a questionnaire (QuestionnaireAccess): INV_QUST_TYPE_CD code INV_QUST_TYPE_CD
-- (QuestionType: 0 single, 1 multiple choice, 2 text); the id comes back through @@identity.
CREATE TABLE INV_QUSTION (
    INV_QUST_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    COMPANY_NO nvarchar(10) NOT NULL DEFAULT '0000',
    INV_ID nvarchar(20) NULL,
    INV_QUST_TEXT nvarchar(500) NULL,
    INV_QUST_TYPE_CD smallint NULL,
    INV_QUST_MUST bit NOT NULL DEFAULT 0,
    INV_QUST_SEQ smallint NULL
)
