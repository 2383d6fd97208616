-- One page of the rows of a query (LinkManDal.GetTranslateList and the other paged lists): @RecordsCount is
-- the number of rows of @QueryStr, @PageCount the number of pages of @PageSize rows; the result is page
-- @PageCurrent (1 = the first), in the order the query gives.
CREATE PROCEDURE Pagination
    @QueryStr nvarchar(4000),
    @PageSize int,
    @PageCurrent int,
    @RecordsCount int OUTPUT,
    @PageCount int OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @sql nvarchar(max)
    CREATE TABLE #PaginationCount (N int)
    SET @sql = 'INSERT INTO #PaginationCount SELECT COUNT(1) FROM (' + @QueryStr + ') T'
    EXEC (@sql)
    SELECT @RecordsCount = N FROM #PaginationCount
    SET @PageCount = (@RecordsCount + @PageSize - 1) / @PageSize
    SET @sql = 'SELECT * FROM (' + @QueryStr + ') T ORDER BY (SELECT NULL) OFFSET '
        + CAST((@PageCurrent - 1) * @PageSize AS nvarchar(20)) + ' ROWS FETCH NEXT ' + CAST(@PageSize AS nvarchar(20)) + ' ROWS ONLY'
    EXEC (@sql)
END
