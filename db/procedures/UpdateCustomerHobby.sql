-- A personal customer's interests from CustInfoCustPersonalInfo (CustomerDA.UpdateCustomerLike): @hobbyList
-- holds the HOBBY_DEF numbers ticked, joined by commas; they replace the customer's earlier ones.
CREATE PROCEDURE UpdateCustomerHobby
    @custKey nvarchar(18),
    @hobbyList nvarchar(1000)
AS
BEGIN
    DELETE FROM CUST_HOBBY WHERE CUST_KEY = @custKey
    INSERT INTO CUST_HOBBY (CUST_KEY, CUST_HBY_NO)
    SELECT @custKey, HBY_NO FROM HOBBY_DEF
    WHERE ',' + @hobbyList + ',' LIKE '%,' + CAST(HBY_NO AS nvarchar(10)) + ',%'
END
