-- The customer fields CustMerger shows for the two customers to merge (Customer.GetCustProperty):
-- CUST_TYPE 0 = a CUST column, else the CUS_TYP_CD whose particulars hold it (1 CUST_PERS, 2 CUST_NON_PERS);
-- CUST_FIELD the key of the merged values ("column|type"), CUST_CHNAME its caption, CUST_DESCR how the value
-- is shown: 0 as it is, 2 the customer group's name, EMPID the employee's name, else the CODE_DESCR type.
CREATE TABLE CUST_PROPERTY (
    CUST_ID int NOT NULL PRIMARY KEY,
    CUST_TYPE smallint NOT NULL,
    CUST_FIELD nvarchar(100) NOT NULL,
    CUST_CHNAME nvarchar(100) NULL,
    CUST_DESCR nvarchar(50) NOT NULL DEFAULT N'0'
)
