-- IDGenerator.GetID(idType) (AutoIDDA.GetID): the next number of the class @IDClass, the class, today's
-- date (yyyyMMdd, the AUTOID prefix) and the day's serial number in four digits, e.g. 2202612130001.
CREATE PROCEDURE GenUniqueID
    @IDClass nvarchar(20),
    @Result nvarchar(32) OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @per nvarchar(20)
    DECLARE @id int
    SET @per = CONVERT(nvarchar(8), GETDATE(), 112)
    IF NOT EXISTS (SELECT 1 FROM AUTOID WHERE AID_CLASS = @IDClass AND AID_PER = @per)
        INSERT INTO AUTOID (AID_CLASS, AID_PER, AID_ID, AID_DATE, AID_DEFAULT) VALUES (@IDClass, @per, N'0', GETDATE(), N'')
    SELECT @id = CAST(AID_ID AS int) + 1 FROM AUTOID WHERE AID_CLASS = @IDClass AND AID_PER = @per
    UPDATE AUTOID SET AID_ID = CAST(@id AS nvarchar(20)), AID_DATE = GETDATE() WHERE AID_CLASS = @IDClass AND AID_PER = @per
    SET @Result = @IDClass + @per + RIGHT(N'0000' + CAST(@id AS nvarchar(10)), 4)
END
