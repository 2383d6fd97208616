-- IDGenerator.GetID(class) (AutoIDDA.GetID): the next number of an ID class of SYS_AUTOID: the prefix
-- SAI_PRE, for SAI_TYPE other than 0 the day's date (yyyymmdd), then the serial number, SAI_LONG digits,
-- from SAI_SINCE (each day again for dated numbers). AUTOID keeps the last serial given per class and
-- prefix (AID_ID) and the day it was given (AID_DATE). An unknown class gives NULL.
CREATE PROCEDURE GenUniqueID
    @IDClass nvarchar(20),
    @Result nvarchar(32) OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @pre nvarchar(20)
    DECLARE @since int
    DECLARE @long smallint
    DECLARE @type smallint
    DECLARE @day nvarchar(8)
    DECLARE @last nvarchar(32)
    DECLARE @lastday nvarchar(8)
    DECLARE @next int
    DECLARE @num nvarchar(32)
    SET @Result = NULL
    SELECT @pre = ISNULL(SAI_PRE, ''), @since = SAI_SINCE, @long = SAI_LONG, @type = SAI_TYPE FROM SYS_AUTOID WHERE SAI_CLASS = @IDClass
    IF @since IS NULL
        RETURN
    SET @day = CONVERT(nvarchar(8), GETDATE(), 112)
    SELECT @last = AID_ID, @lastday = CONVERT(nvarchar(8), AID_DATE, 112) FROM AUTOID WHERE AID_CLASS = @IDClass AND AID_PER = @pre
    IF @last IS NULL OR (@type <> 0 AND @lastday <> @day)
        SET @next = @since
    ELSE
        SET @next = CAST(@last AS int) + 1
    IF EXISTS (SELECT 1 FROM AUTOID WHERE AID_CLASS = @IDClass AND AID_PER = @pre)
        UPDATE AUTOID SET AID_ID = CAST(@next AS nvarchar(32)), AID_DATE = GETDATE() WHERE AID_CLASS = @IDClass AND AID_PER = @pre
    ELSE
        INSERT INTO AUTOID (AID_CLASS, AID_PER, AID_ID, AID_DATE, AID_DEFAULT) VALUES (@IDClass, @pre, CAST(@next AS nvarchar(32)), GETDATE(), '')
    SET @num = CAST(@next AS nvarchar(32))
    IF LEN(@num) < @long
        SET @num = RIGHT('00000000000000000000' + @num, @long)
    SET @Result = @pre + CASE WHEN @type <> 0 THEN @day ELSE '' END + @num
END
