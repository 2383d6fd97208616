-- Authorization.Validate(userName, Common.Function, Common.Operate): @result 1 when the user is active and
-- his group has all rights, or a USER_GROUP_RIGHT row for the function's code and the operation's number
-- (UGR_FUNCTION = (int)Function, UGR_OPERATE = (int)Operate, both as text), or his own USER_CONTROL row (UC_TYPE 0, saved on
-- UserPermission) for the function with the operation's character of UC_CNTL set; otherwise 0.
CREATE PROCEDURE [dbo].[Validate]
    @userName varchar(20),
    @function varchar(10),
    @operate int,
    @result int OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    SELECT @result = COUNT(1) FROM USERS U LEFT JOIN USER_GROUP G ON G.UG_ID = U.USER_GRP_ID
     WHERE U.USER_ID = @userName AND U.USER_STATE_CD = 0
       AND (G.UG_ALL_RIGHT_FG = 1 OR EXISTS (SELECT 1 FROM USER_GROUP_RIGHT R WHERE R.UGR_UG_ID = G.UG_ID
            AND R.UGR_FUNCTION = @function AND R.UGR_OPERATE = CAST(@operate AS nvarchar(50)))
            OR EXISTS (SELECT 1 FROM USER_CONTROL C WHERE C.UC_USER_ID = U.USER_ID AND C.UC_TYPE = 0
            AND C.UC_PROG = @function AND SUBSTRING(C.UC_CNTL, @operate, 1) = '1'))
    IF @result > 0
        SET @result = 1
END
