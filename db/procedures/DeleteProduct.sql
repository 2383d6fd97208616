-- ProductDA.DeleteProd: deletes the product @ProdCD (PROD_PROD_CD); a product that a sales order holds
-- (SALES_ORDER_DETAIL.SOD_PROD_NO) stays and @ErrValue is 1, else 0.
CREATE PROCEDURE DeleteProduct
    @ProdCD nvarchar(20),
    @ErrValue int OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    SET @ErrValue = 0
    IF EXISTS (SELECT 1 FROM SALES_ORDER_DETAIL WHERE SOD_PROD_NO = @ProdCD)
    BEGIN
        SET @ErrValue = 1
        RETURN
    END
    DELETE FROM PRODUCT WHERE PROD_PROD_CD = @ProdCD
END
