-- Whether customers A and B can be merged (CustomerDA.MergerCustRule, for CustMerger): @ReturnValue
-- 0 = yes, 1 = not of the same type (CUS_TYP_CD), 2 = A does not exist, 3 = B does not exist, -1 = not both have
-- the particulars of their type (CUST_PERS for type 1, else CUST_NON_PERS; saved on the detail pages) to merge;
-- @CUST_KEY_RESULT the customer that is kept (A, the first one ticked), whose values win over B's.
CREATE PROCEDURE CustMergerRule
    @CUST_KEY_A nvarchar(18),
    @CUST_KEY_B nvarchar(18),
    @CUST_KEY_RESULT nvarchar(18) OUTPUT,
    @ReturnValue int OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @typeA smallint, @typeB smallint, @rows int
    SET @CUST_KEY_RESULT = ''
    IF NOT EXISTS (SELECT 1 FROM CUST WHERE CUST_KEY = @CUST_KEY_A)
    BEGIN
        SET @ReturnValue = 2
        RETURN
    END
    IF NOT EXISTS (SELECT 1 FROM CUST WHERE CUST_KEY = @CUST_KEY_B)
    BEGIN
        SET @ReturnValue = 3
        RETURN
    END
    SELECT @typeA = CUS_TYP_CD FROM CUST WHERE CUST_KEY = @CUST_KEY_A
    SELECT @typeB = CUS_TYP_CD FROM CUST WHERE CUST_KEY = @CUST_KEY_B
    IF ISNULL(@typeA, 0) <> ISNULL(@typeB, 0)
    BEGIN
        SET @ReturnValue = 1
        RETURN
    END
    IF @typeA = 1
        SELECT @rows = COUNT(*) FROM CUST_PERS WHERE PER_CUST_KEY = @CUST_KEY_A OR PER_CUST_KEY = @CUST_KEY_B
    ELSE
        SELECT @rows = COUNT(*) FROM CUST_NON_PERS WHERE NP_CUST_KEY = @CUST_KEY_A OR NP_CUST_KEY = @CUST_KEY_B
    IF @rows < 2
    BEGIN
        SET @ReturnValue = -1
        RETURN
    END
    SET @CUST_KEY_RESULT = @CUST_KEY_A
    SET @ReturnValue = 0
END
