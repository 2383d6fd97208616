-- The next key of a class (AutoIDDA.GetID): the class's prefix (AID_PER; the class itself for a class that
-- has no AUTOID row yet), the day as yyyymmdd and the day's running number in four digits,
-- e.g. '1' + '20261213' + '0001'.
CREATE PROCEDURE GenUniqueID
    @IDClass nvarchar(20),
    @Result nvarchar(32) OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @pre nvarchar(20), @id int, @date datetime, @day nvarchar(8)
    SET @day = CAST(YEAR(GETDATE()) * 10000 + MONTH(GETDATE()) * 100 + DAY(GETDATE()) AS nvarchar(8))
    SELECT @pre = AID_PER, @id = CAST(AID_ID AS int), @date = AID_DATE FROM AUTOID WHERE AID_CLASS = @IDClass
    IF @pre IS NULL
    BEGIN
        SET @pre = @IDClass
        SET @id = 1
        INSERT INTO AUTOID (AID_CLASS, AID_PER, AID_ID, AID_DATE, AID_DEFAULT) VALUES (@IDClass, @pre, '1', GETDATE(), '')
    END
    ELSE
    BEGIN
        IF DATEDIFF(day, @date, GETDATE()) = 0
            SET @id = @id + 1
        ELSE
            SET @id = 1
        UPDATE AUTOID SET AID_ID = CAST(@id AS nvarchar(20)), AID_DATE = GETDATE() WHERE AID_CLASS = @IDClass AND AID_PER = @pre
    END
    SET @Result = @pre + @day + RIGHT('000' + CAST(@id AS nvarchar(10)), 4)
END
