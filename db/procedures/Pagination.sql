-- The paging of the older data-access classes (MarketingDA.SearchMarket, LinkManDal.GetTranslateList,
-- TrackAccess.FilterTrack and others): page @PageCurrent (from 1) of @PageSize rows of the query @QueryStr
-- ordered by @FdOrder and @Des (asc/desc) (in the query's order where a caller passes none); @RecordsCount
-- and @PageCount are the rows and pages of the whole query.
CREATE PROCEDURE Pagination
    @QueryStr nvarchar(4000),
    @PageSize int,
    @PageCurrent int,
    @FdOrder nvarchar(1000) = NULL,
    @Des nvarchar(1000) = NULL,
    @RecordsCount int OUTPUT,
    @PageCount int OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @sql nvarchar(4000)
    SET @sql = N'SELECT @n = COUNT(*) FROM (' + @QueryStr + N') a'
    EXEC sp_executesql @sql, N'@n int OUTPUT', @n = @RecordsCount OUTPUT
    SET @PageCount = (@RecordsCount + @PageSize - 1) / @PageSize
    IF @PageCurrent < 1
        SET @PageCurrent = 1
    SET @sql = N'SELECT * FROM (' + @QueryStr + N') a ORDER BY ' + ISNULL(@FdOrder + N' ' + ISNULL(@Des, N''), N'(SELECT NULL)')
        + N' OFFSET ' + CAST((@PageCurrent - 1) * @PageSize AS nvarchar(10)) + N' ROWS FETCH NEXT '
        + CAST(@PageSize AS nvarchar(10)) + N' ROWS ONLY'
    EXEC (@sql)
END
