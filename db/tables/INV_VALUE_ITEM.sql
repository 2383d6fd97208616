-- The answers on an answer sheet (QuestionnaireAccess.SaveQuestionValue): the chosen option's sequence or the text.
CREATE TABLE INV_VALUE_ITEM (
    INV_VALUE_ID int NOT NULL,
    INV_QUST_ID int NULL,
    INV_QUST_VALUE nvarchar(500) NULL
)
