-- 销售统计 (旧版 ReportData.GetSalesTotalData；UC_Query_Sales)：@StartDate 至 @EndDate 按 @Interval (Week、Month、
-- Quarter、Year) 每期一行 (至多 50 期)：Interval 期首日 (yyyy-mm-dd)，total 该期成交订单 (ORDERMAST.ODMT_STATUS 1，按生效日
-- ODMT_EFFICIENT_DT，同 SalesGoalDA) 的金额合计；@CustGroupID 为逗号分隔的客户群号 (CUST_CUST_GRP_REL)，空为全部客户
CREATE PROCEDURE SalesTotal
    @Interval varchar(20),
    @StartDate varchar(20),
    @EndDate varchar(20),
    @CustGroupID varchar(200)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @start datetime
    DECLARE @end datetime
    SET @start = CAST(@StartDate AS datetime)
    SET @end = DATEADD(day, 1, CAST(@EndDate AS datetime))
    SELECT CONVERT(varchar(10), p.PeriodStart, 120) AS Interval,
           ISNULL((SELECT SUM(o.ODMT_TOTAL) FROM ORDERMAST o
                    WHERE o.ODMT_STATUS = 1 AND o.ODMT_EFFICIENT_DT >= p.PeriodStart AND o.ODMT_EFFICIENT_DT < p.PeriodEnd
                      AND o.ODMT_EFFICIENT_DT < @end
                      AND (ISNULL(@CustGroupID, '') = '' OR o.ODMT_CUST_KEY IN (SELECT r.CGR_CUST_KEY FROM CUST_CUST_GRP_REL r
                           WHERE CHARINDEX(',' + CAST(r.CGR_GRP_KEY AS varchar(10)) + ',', ',' + @CustGroupID + ',') > 0))), 0) AS total
    FROM (SELECT CASE @Interval WHEN 'Week' THEN DATEADD(week, k.n, @start) WHEN 'Quarter' THEN DATEADD(quarter, k.n, @start)
                                WHEN 'Year' THEN DATEADD(year, k.n, @start) ELSE DATEADD(month, k.n, @start) END AS PeriodStart,
                 CASE @Interval WHEN 'Week' THEN DATEADD(week, k.n + 1, @start) WHEN 'Quarter' THEN DATEADD(quarter, k.n + 1, @start)
                                WHEN 'Year' THEN DATEADD(year, k.n + 1, @start) ELSE DATEADD(month, k.n + 1, @start) END AS PeriodEnd
          FROM (SELECT a.n + b.n * 10 AS n FROM (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) a
          CROSS JOIN (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4) b) k) p
    WHERE p.PeriodStart < @end
    ORDER BY p.PeriodStart
END
