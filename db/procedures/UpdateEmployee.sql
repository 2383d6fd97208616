-- Employee.UpdateEmployee (EmployeeEdit, mode 2): the employee's details; his user's role, state and (when
-- given) password, or a new user when he had none and a login name is given (a name already taken returns 2).
CREATE PROCEDURE UpdateEmployee
    @EmptNo nvarchar(18),
    @EmptName nvarchar(50),
    @EmptDeptId nvarchar(18),
    @EmptJobId smallint,
    @Addr nvarchar(60),
    @Tel nvarchar(40),
    @PhoneExt nvarchar(50),
    @EmptStetus smallint,
    @ModifyBy nvarchar(18),
    @Remark nvarchar(500),
    @UserId nvarchar(35),
    @UserPassword nvarchar(32),
    @UserName nvarchar(20),
    @userRole smallint,
    @userState smallint,
    @EMP_PHONE_SMSSERVICE bit
AS
BEGIN
    IF EXISTS (SELECT 1 FROM USERS WHERE USER_EMP_KEY = @EmptNo)
        UPDATE USERS SET USER_PASSWORD = ISNULL(@UserPassword, USER_PASSWORD), USER_ROLE_ID = @userRole,
            USER_STATE_CD = ISNULL(@userState, USER_STATE_CD), USER_LST_MAINT_DT = GETDATE()
        WHERE USER_EMP_KEY = @EmptNo
    ELSE IF @UserId IS NOT NULL
    BEGIN
        INSERT INTO USERS (USER_ID, USER_NAME, USER_PASSWORD, USER_EMP_KEY, USER_ROLE_ID, USER_STATE_CD)
        VALUES (@UserId, @EmptName, @UserPassword, @EmptNo, @userRole, ISNULL(@userState, 0))
        IF @@ROWCOUNT = 0
            RETURN 2
    END
    UPDATE EMPLOYEE SET EMP_NAME = @EmptName, EMP_DEPT_NO = CAST(@EmptDeptId AS int), EMP_JOB_CD = @EmptJobId, EMP_ADDR = @Addr,
        EMP_PHONE_NO = @Tel, EMP_PHONE_EXT = @PhoneExt, EMP_STATUS_CD = @EmptStetus, EMP_REMARK = @Remark,
        EMP_PHONE_SMSSERVICE = CAST(@EMP_PHONE_SMSSERVICE AS tinyint), EMP_LST_MAINT_BY = @ModifyBy, EMP_LST_MAINT_DT = GETDATE()
    WHERE EMP_EMP_NO = @EmptNo
    RETURN 1
END
