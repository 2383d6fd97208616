-- The customers a contact stands in relation to besides his own (CustCcmRelDA; CreateCustAndContactRel, which writes both keys as whole numbers):
-- department, duty, superior there and whether he is the main contact.
CREATE TABLE CUST_CCM_REL (
    CUST_KEY int NOT NULL,
    CCM_KEY int NOT NULL,
    CCM_DEPT nvarchar(50) NULL,
    CCM_DUTY nvarchar(50) NULL,
    CCM_UPPER nvarchar(50) NULL,
    CCM_CHIEFLY bit NULL,
    PRIMARY KEY (CUST_KEY, CCM_KEY)
)
