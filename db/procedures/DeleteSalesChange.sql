-- 旧版的销售机会删除 (SalesDA.DeleteSalesBySP)：机会已被订单 (ORDERMAST.ODMT_REF_NO) 或跟踪 (SALES_LEAD.SL_REF_KEY)
-- 引用时不删并返回 1 (页面列为"正在被使用不能删除")，否则删除并返回 0。
CREATE PROCEDURE [dbo].[DeleteSalesChange]
    @salesNum nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON
    IF EXISTS (SELECT 1 FROM ORDERMAST WHERE ODMT_REF_NO = @salesNum) OR EXISTS (SELECT 1 FROM SALES_LEAD WHERE SL_REF_KEY = @salesNum)
        RETURN 1
    DELETE FROM SALES_REFERRL WHERE SRF_NO = @salesNum
    RETURN 0
END
