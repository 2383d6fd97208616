-- The cross-sell offers prompted for a customer (PromotionDA.FindXsell, which 044's Business and
-- PersonalInfoNew ask before they open PromoXSell): AXS_C_CUST_KEY the customer, AXS_ST_FLG 0 an open
-- offer, AXS_E_EMP_ID the employee who took it up (null while nobody has).
CREATE TABLE CUST_XSELL_PROMPT (
    AXS_XSELL_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AXS_C_CUST_KEY nvarchar(18) NULL,
    AXS_ST_FLG int NULL,
    AXS_EFFECTIVE_DT datetime NULL,
    AXS_EXPIRATION_DT datetime NULL,
    AXS_E_EMP_ID nvarchar(18) NULL
)
