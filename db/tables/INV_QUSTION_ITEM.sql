-- The options of a choice question (QuestionnaireAccess); answers store the option's INV_QUST_ITEM_SEQ.
CREATE TABLE INV_QUSTION_ITEM (
    INV_QUST_ITEM_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    COMPANY_NO nvarchar(10) NOT NULL DEFAULT '0000',
    INV_ID nvarchar(20) NULL,
    INV_QUST_ID int NULL,
    INV_QUST_ITEM_TEXT nvarchar(500) NULL,
    INV_QUST_ITEM_SEQ smallint NULL
)
