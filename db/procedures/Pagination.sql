-- One page of a query (the DAL's paged lists): @QueryStr the query, @FdOrder the key column it is
-- ordered and paged by, @PageCurrent counted from 1; returns the page's rows and, through the
-- output parameters, the query's row count and page count.
CREATE PROCEDURE Pagination
    @QueryStr varchar(4000),
    @PageSize int,
    @PageCurrent int,
    @RecordsCount int OUTPUT,
    @PageCount int OUTPUT,
    @FdOrder nvarchar(1000)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @sql varchar(8000)
    CREATE TABLE #PaginationCount (RecordsCount int)
    SET @sql = 'INSERT INTO #PaginationCount SELECT COUNT(*) FROM (' + @QueryStr + ') PaginationQuery'
    EXEC (@sql)
    SELECT @RecordsCount = RecordsCount FROM #PaginationCount
    SET @PageCount = (@RecordsCount + @PageSize - 1) / @PageSize
    SET @sql = 'SELECT TOP ' + CONVERT(varchar(10), @PageSize) + ' * FROM (' + @QueryStr + ') PaginationQuery WHERE ' + @FdOrder
        + ' NOT IN (SELECT TOP ' + CONVERT(varchar(10), (@PageCurrent - 1) * @PageSize) + ' ' + @FdOrder
        + ' FROM (' + @QueryStr + ') PaginationSkipped ORDER BY ' + @FdOrder + ') ORDER BY ' + @FdOrder
    EXEC (@sql)
END
