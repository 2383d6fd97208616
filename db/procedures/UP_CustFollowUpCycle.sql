-- Customer follow-up cycle (SYS_INFO 14, days; empty or 0 = off): a customer whose salesman
-- has not followed it up (CUS_LST_ACTIVITY_DT, else the day it was assigned) within the
-- cycle is taken from the salesman (CUS_EMP_ID cleared) and goes back to the public customers.
CREATE PROCEDURE UP_CustFollowUpCycle
    @CurrentDate datetime
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @days int
    DECLARE @value nvarchar(500)
    SELECT TOP 1 @value = LTRIM(RTRIM(SYS_VALUE)) FROM SYS_INFO WHERE SYS_ID = 14
    IF @value IS NULL OR @value = '' OR ISNUMERIC(@value) = 0
        RETURN
    SET @days = CONVERT(int, @value)
    IF @days <= 0
        RETURN
    UPDATE CUST SET CUS_EMP_ID = NULL, CUS_ASSIGN_DT = NULL
    WHERE CUS_EMP_ID IS NOT NULL AND CUS_EMP_ID <> ''
      AND ISNULL(CUS_LST_ACTIVITY_DT, ISNULL(CUS_ASSIGN_DT, CUS_CREATE_DT)) < DATEADD(day, -@days, @CurrentDate)
END
