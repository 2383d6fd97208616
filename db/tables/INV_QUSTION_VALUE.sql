-- A customer's answer sheet to a questionnaire (QuestionnaireAccess.SaveQuestonValueID): one per customer and questionnaire.
CREATE TABLE INV_QUSTION_VALUE (
    INV_VALUE_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    COMPANY_NO nvarchar(10) NOT NULL DEFAULT '0000',
    INV_ID nvarchar(20) NULL,
    INV_CUST_KEY nvarchar(20) NULL,
    INV_EMP_ID nvarchar(20) NULL,
    INV_DATE datetime NULL
)
