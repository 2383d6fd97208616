-- The products of a promotion (PromotionDA).
CREATE TABLE PROMO_PROD_REL (
    PPD_PROM_ID int NOT NULL,
    PPD_PROD_CD nvarchar(50) NOT NULL
)
