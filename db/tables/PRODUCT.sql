-- 产品 (ProductListE)：PROD_UNIT_MEASURE 为 CODE_DESCR 'MEASURE' 的代码；PROD_TYP_CD 2 为服务类产品，
-- 服务期限为 PROD_EXPIRY 个 PROD_EXPIRY_UNIT；PORD_STOP_FG 停售
CREATE TABLE PRODUCT (
    PROD_PROD_NO       nvarchar(50)   NOT NULL PRIMARY KEY,
    PROD_NAME          nvarchar(200)  NOT NULL,
    PROD_CLASS_ID      int            NULL,
    PROD_SPEC          nvarchar(500)  NULL,
    PROD_UNIT_PRICE    decimal(18,2)  NULL,
    PROD_UNIT_MEASURE  int            NULL,
    PROD_MINI_PRICE    decimal(18,2)  NULL,
    PROD_MAINT_DT      datetime       NULL,
    PROD_DESC          nvarchar(2000) NULL,
    PROD_REMARK        nvarchar(500)  NULL,
    PORD_STOP_FG       bit            NOT NULL DEFAULT 0,
    PROD_PICTURE       nvarchar(200)  NULL,
    PROD_TYP_CD        int            NULL,
    PROD_EXPIRY        int            NULL,
    PROD_EXPIRY_UNIT   int            NULL,
    PROD_CREATE_BY     nvarchar(20)   NULL,
    PROD_CREATE_DT     datetime       NULL,
    PROD_LST_MAINT_BY  nvarchar(20)   NULL,
    PROD_LST_MAINT_DT  datetime       NULL,
    -- 旧版产品代码与简称 (CustComplaintDA.SearchComAnalyse 按投诉对象取产品名)
    PROD_PROD_CD       nvarchar(50)   NULL,
    PROD_SHORT_DESC    nvarchar(200)  NULL
)
