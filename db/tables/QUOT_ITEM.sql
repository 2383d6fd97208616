-- 报价单的产品明细 (QuotationBL, 实体 QUOT_ITEM)：QUIT_QUOT_NO 为报价单号 SALES_QUOTATION.QUOT_NO，QUIT_PROD_NO 为产品编号 PRODUCT.PROD_PROD_NO
CREATE TABLE QUOT_ITEM (
    QUIT_KEY        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    QUIT_QUOT_NO    nvarchar(50)   NOT NULL,
    QUIT_SEQ        int            NULL,
    QUIT_PROD_NO    nvarchar(50)   NULL,
    QUIT_PROD_NAME  nvarchar(200)  NULL,
    QUIT_PRICE      decimal(18,2)  NULL,
    QUIT_UNIT       nvarchar(50)   NULL,
    QUIT_QTY        decimal(18,4)  NULL,
    QUIT_AMT        decimal(18,2)  NULL,
    QUIT_REMARK     nvarchar(1000) NULL
)
