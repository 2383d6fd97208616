-- 业务员分析 (旧版 ReportData.GetSalesEmployeeAnalyse；UC_Query_SalesEmployeeAnalyse)：@employeeKeys 为逗号分隔
-- (可带结尾逗号) 的员工编号，每人一行：employeeName 姓名，trackCust @startDate 至 @endDate 间跟踪完成 (SALES_LEAD，
-- SL_STATUS 1，按 SL_RESULT_DT，同 SalesGoalDA) 的不同客户数，factCust 同期其客户 (CUST.CUS_EMP_ID) 有成交订单
-- (ORDERMAST.ODMT_STATUS 1，按 ODMT_EFFICIENT_DT) 的不同客户数
CREATE PROCEDURE SalesEmployeeAnalyse
    @employeeKeys varchar(400),
    @startDate varchar(20),
    @endDate varchar(20)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @start datetime
    DECLARE @end datetime
    SET @start = CAST(@startDate AS datetime)
    SET @end = DATEADD(day, 1, CAST(@endDate AS datetime))
    SELECT e.EMP_EMP_NO AS employeeKey, e.EMP_NAME AS employeeName,
           (SELECT COUNT(DISTINCT l.SL_CUST_KEY) FROM SALES_LEAD l
             WHERE l.SL_EMP_NO = e.EMP_EMP_NO AND l.SL_STATUS = 1 AND l.SL_RESULT_DT >= @start AND l.SL_RESULT_DT < @end) AS trackCust,
           (SELECT COUNT(DISTINCT o.ODMT_CUST_KEY) FROM ORDERMAST o INNER JOIN CUST c ON c.CUST_KEY = o.ODMT_CUST_KEY
             WHERE c.CUS_EMP_ID = e.EMP_EMP_NO AND o.ODMT_STATUS = 1 AND o.ODMT_EFFICIENT_DT >= @start AND o.ODMT_EFFICIENT_DT < @end) AS factCust
    FROM EMPLOYEE e
    WHERE CHARINDEX(',' + e.EMP_EMP_NO + ',', ',' + @employeeKeys + ',') > 0
    ORDER BY e.EMP_NAME
END
