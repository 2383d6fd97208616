-- 产品 (ProductListE)：PROD_UNIT_MEASURE 为 CODE_DESCR 'MEASURE' 的代码；PROD_TYP_CD 2 为服务类产品，
-- 服务期限为 PROD_EXPIRY 个 PROD_EXPIRY_UNIT；PORD_STOP_FG 停售
-- The older generation (ProductDA, the older product screens) keeps its products in the same table under its own
-- column names: code PROD_PROD_CD, name PROD_SHORT_DESC, PROD_CLASS_ID a CODE_DESCR 'PROD_CLASS_ID' code,
-- PORD_SALES_STATUS 1 stopped, the picture's bytes in PROD_PICTURE; so the newer key and name may be empty.
CREATE TABLE PRODUCT (
    PROD_PROD_NO       nvarchar(50)   NULL,
    PROD_NAME          nvarchar(200)  NULL,
    PROD_CLASS_ID      int            NULL,
    PROD_SPEC          nvarchar(500)  NULL,
    PROD_UNIT_PRICE    decimal(18,2)  NULL,
    PROD_UNIT_MEASURE  nvarchar(50)   NULL,
    PROD_MINI_PRICE    decimal(18,2)  NULL,
    PROD_MAINT_DT      datetime       NULL,
    PROD_DESC          nvarchar(2000) NULL,
    PROD_REMARK        nvarchar(500)  NULL,
    PORD_STOP_FG       bit            NOT NULL DEFAULT 0,
    PROD_PICTURE       image          NULL,
    PROD_TYP_CD        int            NULL,
    PROD_EXPIRY        int            NULL,
    PROD_EXPIRY_UNIT   int            NULL,
    PROD_CREATE_BY     nvarchar(20)   NULL,
    PROD_CREATE_DT     datetime       NULL,
    PROD_LST_MAINT_BY  nvarchar(20)   NULL,
    PROD_LST_MAINT_DT  datetime       NULL,
    -- 旧版产品代码与简称 (CustComplaintDA.SearchComAnalyse 按投诉对象取产品名)
    PROD_PROD_CD       nvarchar(50)   NULL,
    PROD_SHORT_DESC    nvarchar(200)  NULL,
    PROD_LONG_DESC     nvarchar(500)  NULL,
    PORD_SALES_STATUS  int            NULL,
    PROD_SPECIAL_TYPE  int            NULL,
    PROD_AUX_UNIT      nvarchar(50)   NULL,
    PROD_AUX_QUTY      float          NULL,
    PROD_NADIR_PRICE   decimal(18,2)  NULL,
    PROD_DEFAULT       nvarchar(500)  NULL,
    -- 最近售出日期 (订单生效时，ProductListBL.ChangeProductSaleDate)
    PROD_SALE_DT       datetime       NULL
)
