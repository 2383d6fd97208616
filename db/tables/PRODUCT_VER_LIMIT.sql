-- 产品版本功能限制 (RegisterClientBll.CheckProductVer*)：PVL_TYPE FUNCTION/MENU/AUDITFLOW/CODE/ORIGIN/LOG，
-- PVL_MIN_VER 为包含该项的最低版本 (ProductRegister.ProductType)
CREATE TABLE PRODUCT_VER_LIMIT (
    PVL_TYPE     nvarchar(20)  NOT NULL,
    PVL_KEY      nvarchar(100) NOT NULL,
    PVL_MIN_VER  int           NOT NULL,
    PRIMARY KEY (PVL_TYPE, PVL_KEY)
)
