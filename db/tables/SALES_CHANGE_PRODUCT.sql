-- 订单产品的序列号更换记录 (SalesChangeProduct，ProductReplace)
CREATE TABLE SALES_CHANGE_PRODUCT (
    SCP_ID              int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SCP_ORDER_NO        nvarchar(50)  NULL,
    SCP_SOD_KEY         int           NULL,
    SCP_OLD_PROD_SERIAL nvarchar(100) NULL,
    SCP_NEW_PROD_SERIAL nvarchar(100) NULL,
    SCP_CREATE_BY       nvarchar(20)  NULL,
    SCP_CRATE_DT        datetime      NULL
)
