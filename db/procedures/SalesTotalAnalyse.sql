-- 同比分析 (旧版 ReportData.GetSalesAnalyseData；UC_Query_Analyse)：@StartDate 为所选起日的前一年 (控件已提前一年)，
-- 所选期间 (起日一年后至 @EndDate，同一年度) 按 @Interval (Month、Quarter) 每期一行：Interval 期首月份 (1-12)，
-- SelfTotal 本期、PrecTotal 上年同期成交订单 (ORDERMAST.ODMT_STATUS 1，按 ODMT_EFFICIENT_DT) 的金额合计；
-- @CustGroupID 为逗号分隔的客户群号，空为全部客户
CREATE PROCEDURE SalesTotalAnalyse
    @Interval varchar(20),
    @StartDate varchar(20),
    @EndDate varchar(20),
    @CustGroupID varchar(200)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @start datetime
    DECLARE @end datetime
    DECLARE @step int
    SET @start = DATEADD(year, 1, CAST(@StartDate AS datetime))
    SET @end = DATEADD(day, 1, CAST(@EndDate AS datetime))
    SET @step = CASE @Interval WHEN 'Quarter' THEN 3 ELSE 1 END
    SELECT CAST(MONTH(p.PeriodStart) AS varchar(2)) AS Interval,
           ISNULL((SELECT SUM(o.ODMT_TOTAL) FROM ORDERMAST o
                    WHERE o.ODMT_STATUS = 1 AND o.ODMT_EFFICIENT_DT >= DATEADD(year, -1, p.PeriodStart) AND o.ODMT_EFFICIENT_DT < DATEADD(year, -1, p.PeriodEnd)
                      AND (ISNULL(@CustGroupID, '') = '' OR o.ODMT_CUST_KEY IN (SELECT r.CGR_CUST_KEY FROM CUST_CUST_GRP_REL r
                           WHERE CHARINDEX(',' + CAST(r.CGR_GRP_KEY AS varchar(10)) + ',', ',' + @CustGroupID + ',') > 0))), 0) AS PrecTotal,
           ISNULL((SELECT SUM(o.ODMT_TOTAL) FROM ORDERMAST o
                    WHERE o.ODMT_STATUS = 1 AND o.ODMT_EFFICIENT_DT >= p.PeriodStart AND o.ODMT_EFFICIENT_DT < p.PeriodEnd
                      AND (ISNULL(@CustGroupID, '') = '' OR o.ODMT_CUST_KEY IN (SELECT r.CGR_CUST_KEY FROM CUST_CUST_GRP_REL r
                           WHERE CHARINDEX(',' + CAST(r.CGR_GRP_KEY AS varchar(10)) + ',', ',' + @CustGroupID + ',') > 0))), 0) AS SelfTotal
    FROM (SELECT DATEADD(month, k.n * @step, @start) AS PeriodStart, DATEADD(month, (k.n + 1) * @step, @start) AS PeriodEnd
          FROM (SELECT a.n + b.n * 10 AS n FROM (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) a
          CROSS JOIN (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4) b) k) p
    WHERE p.PeriodStart < @end
    ORDER BY p.PeriodStart
END
