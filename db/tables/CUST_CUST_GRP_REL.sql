-- The customers of a customer group (CustomerGroupDA builds it from the group's CG_SQL; the market
-- analysis reports' controls (MarketAnalysis/Usercontrols) count by it).
CREATE TABLE CUST_CUST_GRP_REL (
    CGR_GRP_KEY int NOT NULL,
    CGR_CUST_KEY nvarchar(18) NOT NULL
)
