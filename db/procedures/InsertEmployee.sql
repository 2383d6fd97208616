-- Employee.InsertEmployee (EmployeeEdit, mode 1): a new employee and, when a login name is given, his
-- user; a login name already taken ends the insert of the user on its key and returns 2 (nothing written).
CREATE PROCEDURE InsertEmployee
    @EmptNo nvarchar(18),
    @EmptName nvarchar(50),
    @EmptDeptId nvarchar(18),
    @EmptJobId smallint,
    @Addr nvarchar(60),
    @Tel nvarchar(40),
    @PhoneExt nvarchar(50),
    @EmptStetus smallint,
    @CreateBy nvarchar(18),
    @Remark nvarchar(500),
    @UserId nvarchar(35),
    @UserPassword nvarchar(32),
    @UserName nvarchar(20),
    @UserRole smallint,
    @UserState smallint,
    @EMP_PHONE_SMSSERVICE bit
AS
BEGIN
    IF @UserId IS NOT NULL
    BEGIN
        INSERT INTO USERS (USER_ID, USER_NAME, USER_PASSWORD, USER_EMP_KEY, USER_ROLE_ID, USER_STATE_CD)
        VALUES (@UserId, @EmptName, @UserPassword, @EmptNo, @UserRole, ISNULL(@UserState, 0))
        IF @@ROWCOUNT = 0
            RETURN 2
    END
    INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_DEPT_NO, EMP_JOB_CD, EMP_ADDR, EMP_PHONE_NO, EMP_PHONE_EXT, EMP_STATUS_CD,
        EMP_REMARK, EMP_PHONE_SMSSERVICE, EMP_CREATE_BY, EMP_CREATE_DT, EMP_LST_MAINT_BY, EMP_LST_MAINT_DT)
    VALUES (@EmptNo, @EmptName, CAST(@EmptDeptId AS int), @EmptJobId, @Addr, @Tel, @PhoneExt, @EmptStetus,
        @Remark, CAST(@EMP_PHONE_SMSSERVICE AS tinyint), @CreateBy, GETDATE(), @CreateBy, GETDATE())
    RETURN 1
END
