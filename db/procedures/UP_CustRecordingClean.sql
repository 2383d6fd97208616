-- Recordings older than the keep time (SYS_INFO 22, days; empty or 0 = keep all): returns
-- their keys and files for SendMail_Crm to delete; @Result 1 when there is nothing to clean.
CREATE PROCEDURE UP_CustRecordingClean
    @CurrentDate datetime,
    @Result int OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @days int
    DECLARE @value nvarchar(500)
    SET @Result = 1
    SELECT TOP 1 @value = LTRIM(RTRIM(SYS_VALUE)) FROM SYS_INFO WHERE SYS_ID = 22
    IF @value IS NULL OR @value = '' OR ISNUMERIC(@value) = 0
        RETURN
    SET @days = CONVERT(int, @value)
    IF @days <= 0
        RETURN
    IF EXISTS (SELECT 1 FROM RECORDING WHERE ISNULL(RE_CALL_TIME, RE_CREATE_DT) < DATEADD(day, -@days, @CurrentDate))
        SET @Result = 0
    SELECT RE_KEY, RE_FILE_PATH
    FROM RECORDING
    WHERE ISNULL(RE_CALL_TIME, RE_CREATE_DT) < DATEADD(day, -@days, @CurrentDate)
END
