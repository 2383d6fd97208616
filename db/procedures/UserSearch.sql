-- 用户查询 (Manage.GetUsersList)：用户名与员工姓名按包含查询，角色、状态为 -1 时不限
CREATE PROCEDURE [dbo].[UserSearch]
    @userID nvarchar(20),
    @employeeName nvarchar(50),
    @roleID int,
    @stateID int
AS
BEGIN
    SET NOCOUNT ON
    SELECT u.USER_ID userID, e.EMP_NAME employeeName, r.UR_DESC roleName, s.CDE_CODE_DESCR stateName
    FROM users u
    LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = u.USER_EMP_KEY
    LEFT JOIN user_role r ON r.UR_ID = u.USER_ROLE_ID
    LEFT JOIN CODE_DESCR s ON s.CDE_INT_TYP_CD = 'USER_STATE_CD' AND s.CDE_CODE = CONVERT(nvarchar(50), u.USER_STATE_CD)
    WHERE u.USER_ID LIKE '%' + ISNULL(@userID, '') + '%'
      AND ISNULL(e.EMP_NAME, '') LIKE '%' + ISNULL(@employeeName, '') + '%'
      AND (@roleID = -1 OR u.USER_ROLE_ID = @roleID)
      AND (@stateID = -1 OR u.USER_STATE_CD = @stateID)
    ORDER BY u.USER_ID
END
