-- UserDA.LoginUser: @result 1 = valid, 2 = no such user, 3 = wrong password, 4 = user not active, 5 = user deleted
CREATE PROCEDURE [dbo].[LoginValidate]
    @userName nvarchar(20),
    @password nvarchar(32),
    @result int OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @pwd nvarchar(32), @state int, @del bit
    SELECT @pwd = USER_PASSWORD, @state = USER_STATE_CD, @del = USER_DEL_FG FROM users WHERE USER_ID = LTRIM(RTRIM(@userName))
    IF @@ROWCOUNT = 0
        SET @result = 2
    ELSE IF @del = 1
        SET @result = 5
    ELSE IF ISNULL(@pwd, '') <> ISNULL(@password, '')
        SET @result = 3
    ELSE IF @state <> 0
        SET @result = 4
    ELSE
        SET @result = 1
END
