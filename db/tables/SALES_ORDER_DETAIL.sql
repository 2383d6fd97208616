-- The products of a sales order; SOD_PROD_SD / SOD_PROD_ED the service period of the product.
CREATE TABLE SALES_ORDER_DETAIL (
    SOD_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SOD_ORDER_NO nvarchar(50) NOT NULL,
    SOD_PROD_NO nvarchar(50) NULL,
    SOD_PROD_NAME nvarchar(200) NULL,
    SOD_PROD_UNIT nvarchar(50) NULL,
    SOD_PROD_SERIAL nvarchar(100) NULL,
    SOD_ORDER_PRICE decimal(18,4) NULL,
    SOD_ORDER_QTY decimal(18,4) NULL,
    SOD_SALEOFF decimal(18,4) NULL,
    SOD_REAL_PRICE decimal(18,4) NULL,
    SOD_PROD_SD datetime NULL,
    SOD_PROD_ED datetime NULL,
    SOD_REMARK nvarchar(1000) NULL
)
