-- 分页查询 (旧版列表，如 TrackAccess.FilterTrack)：@QueryStr 的结果按 @FdOrder (键列) 与 @Des (asc/desc) 排序，
-- 返回第 @PageCurrent 页 (每页 @PageSize 行)，@RecordsCount 为总行数，@PageCount 为总页数。
CREATE PROCEDURE [dbo].[Pagination]
    @QueryStr varchar(4000),
    @PageSize int,
    @PageCurrent int,
    @RecordsCount int OUTPUT,
    @PageCount int OUTPUT,
    @FdOrder nvarchar(1000),
    @Des nvarchar(1000)
AS
BEGIN
    SET NOCOUNT ON
    EXEC ('SELECT * INTO #Pagination FROM (' + @QueryStr + ') p')
    SELECT @RecordsCount = COUNT(*) FROM #Pagination
    SET @PageCount = (@RecordsCount + @PageSize - 1) / @PageSize
    IF @PageCurrent < 1
        SET @PageCurrent = 1
    DECLARE @sql varchar(8000)
    SET @sql = 'SELECT TOP ' + CAST(@PageSize AS varchar(10)) + ' * FROM #Pagination WHERE ' + @FdOrder + ' NOT IN (SELECT TOP '
        + CAST((@PageCurrent - 1) * @PageSize AS varchar(10)) + ' ' + @FdOrder + ' FROM #Pagination ORDER BY ' + @FdOrder + ' ' + @Des
        + ') ORDER BY ' + @FdOrder + ' ' + @Des
    EXEC (@sql)
    DROP TABLE #Pagination
END
