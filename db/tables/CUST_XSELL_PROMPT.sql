-- The cross-sell prompts a promotion leaves with each customer of its groups for each of its products (PromotionDA;
-- FindXsell, which Business and PersonalInfoNew ask before they open PromoXSell): AXS_ST_FLG 0 an open offer.
CREATE TABLE CUST_XSELL_PROMPT (
    AXS_XSELL_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AXS_C_CUST_KEY nvarchar(18) NULL,
    AXS_P_PROD_CD nvarchar(50) NULL,
    AXS_PM_PROM_ID int NULL,
    AXS_EXPIRATION_DT datetime NULL,
    AXS_EFFECTIVE_DT datetime NULL,
    AXS_STATUS_CD smallint NULL,
    AXS_REJ_REASON_CD smallint NULL,
    AXS_OFFER_METH_CD smallint NULL,
    AXS_COMMENT nvarchar(500) NULL,
    AXS_ST_FLG smallint NULL,
    AXS_E_EMP_ID nvarchar(18) NULL,
    AXS_ACTION_DT datetime NULL
)
