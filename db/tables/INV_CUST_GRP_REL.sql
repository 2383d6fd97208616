-- The questionnaires assigned to a customer group (QuestionnaireAccess.CreateGroupQuesRef, ReSearchAssign).
CREATE TABLE INV_CUST_GRP_REL (
    CG_CUST_GRP_KEY int NOT NULL,
    INV_ID nvarchar(20) NOT NULL
)
