-- A personal customer's interests (HOBBY_DEF rows; CustInfoCustPersonalInfo ticks them).
CREATE TABLE CUST_HOBBY (
    CUST_KEY nvarchar(18) NOT NULL,
    CUST_HBY_NO int NOT NULL
)
