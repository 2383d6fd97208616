-- The customers to assign or transfer (CustomerDA.SearchCustomerAssign, from AssignCustomer and TranCustomer):
-- page @curPageIndex (from 1) of @pageSize customers meeting @condition, ordered by @orderBy (" ORDER BY ..."); with
-- @roleID 0 only those of the employee @employeeID, with 1 all. Then the number of such customers.
CREATE PROCEDURE GetCustomerAssign
    @employeeID nvarchar(18),
    @roleID int,
    @condition nvarchar(4000),
    @pageSize int,
    @curPageIndex int,
    @orderBy nvarchar(200)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @where nvarchar(4000), @sql nvarchar(4000)
    SET @where = CASE WHEN @roleID = 0 THEN N'CUS_EMP_ID = @emp' ELSE N'1 = 1' END
    IF LTRIM(ISNULL(@condition, N'')) <> N''
        SET @where = @where + N' AND ' + @condition
    IF @curPageIndex < 1
        SET @curPageIndex = 1
    SET @sql = N'SELECT *, (SELECT CDE_CODE_DESCR FROM CODE_DESCR WHERE CDE_INT_TYP_CD = N''CUS_TYP_CD'' AND CDE_CODE = CAST(CUS_TYP_CD AS nvarchar(10))) AS custType,'
        + N' (SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = CUS_EMP_ID) AS empName FROM CUST WHERE ' + @where + N' ' + ISNULL(@orderBy, N'ORDER BY CUST_KEY')
        + N' OFFSET ' + CAST((@curPageIndex - 1) * @pageSize AS nvarchar(10)) + N' ROWS FETCH NEXT ' + CAST(@pageSize AS nvarchar(10)) + N' ROWS ONLY'
    EXEC sp_executesql @sql, N'@emp nvarchar(18)', @emp = @employeeID
    SET @sql = N'SELECT COUNT(*) FROM CUST WHERE ' + @where
    EXEC sp_executesql @sql, N'@emp nvarchar(18)', @emp = @employeeID
END
