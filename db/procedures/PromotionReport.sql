-- The promotion statistic (PromotionDA.PromoReport, MarketAnalysis/Promotion/Default.aspx): for each
-- customer group of @CustGroupList (keys separated by commas) its customers, and how many of them
-- bought the promotion's products (PROMO_PROD_REL) from @BEGINDT to @ENDDT (whole days), in what
-- quantity and for what amount (the orders' ORDERMAST/ORDERITEM).
CREATE PROCEDURE PromotionReport
    @PromoId int,
    @CustGroupList nvarchar(200),
    @BEGINDT datetime,
    @ENDDT datetime
AS
BEGIN
    SET NOCOUNT ON
    SELECT g.CG_CUST_GRP_KEY AS CustGroupKey, g.CG_GRP_DESC AS CustGroupName,
        (SELECT COUNT(*) FROM CUST_CUST_GRP_REL r WHERE r.CGR_GRP_KEY = g.CG_CUST_GRP_KEY) AS CustCount,
        (SELECT COUNT(DISTINCT m.ODMT_CUST_KEY) FROM ORDERMAST m
            INNER JOIN ORDERITEM i ON i.ODIT_NO = m.ODMT_NO
            INNER JOIN PROMO_PROD_REL p ON p.PPD_PROD_CD = i.ODIT_SKNO AND p.PPD_PROM_ID = @PromoId
            INNER JOIN CUST_CUST_GRP_REL r ON r.CGR_CUST_KEY = m.ODMT_CUST_KEY AND r.CGR_GRP_KEY = g.CG_CUST_GRP_KEY
            WHERE m.ODMT_EFFICIENT_DT >= @BEGINDT AND m.ODMT_EFFICIENT_DT < DATEADD(day, 1, @ENDDT)) AS BuyerCount,
        ISNULL((SELECT SUM(i.ODIT_QTY) FROM ORDERMAST m
            INNER JOIN ORDERITEM i ON i.ODIT_NO = m.ODMT_NO
            INNER JOIN PROMO_PROD_REL p ON p.PPD_PROD_CD = i.ODIT_SKNO AND p.PPD_PROM_ID = @PromoId
            INNER JOIN CUST_CUST_GRP_REL r ON r.CGR_CUST_KEY = m.ODMT_CUST_KEY AND r.CGR_GRP_KEY = g.CG_CUST_GRP_KEY
            WHERE m.ODMT_EFFICIENT_DT >= @BEGINDT AND m.ODMT_EFFICIENT_DT < DATEADD(day, 1, @ENDDT)), 0) AS SalesQuantity,
        ISNULL((SELECT SUM(i.ODIT_STOT) FROM ORDERMAST m
            INNER JOIN ORDERITEM i ON i.ODIT_NO = m.ODMT_NO
            INNER JOIN PROMO_PROD_REL p ON p.PPD_PROD_CD = i.ODIT_SKNO AND p.PPD_PROM_ID = @PromoId
            INNER JOIN CUST_CUST_GRP_REL r ON r.CGR_CUST_KEY = m.ODMT_CUST_KEY AND r.CGR_GRP_KEY = g.CG_CUST_GRP_KEY
            WHERE m.ODMT_EFFICIENT_DT >= @BEGINDT AND m.ODMT_EFFICIENT_DT < DATEADD(day, 1, @ENDDT)), 0) AS SalesAmount
    FROM CUSTOMER_GROUP g
    WHERE ',' + REPLACE(@CustGroupList, ' ', '') + ',' LIKE '%,' + CONVERT(nvarchar(10), g.CG_CUST_GRP_KEY) + ',%'
    ORDER BY g.CG_CUST_GRP_KEY
END
