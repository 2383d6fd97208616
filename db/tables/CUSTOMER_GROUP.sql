-- Customer groups (CustomerGroupDA, the entity CustomerGroupData): CG_GRP_TYP 0 customer group,
-- 1 market segment dimension, 2 sub-segment; CG_SQL the query that selects its customers.
CREATE TABLE CUSTOMER_GROUP (
    CG_CUST_GRP_KEY int NOT NULL PRIMARY KEY,
    CG_GRP_DESC nvarchar(200) NULL,
    CG_GRP_TYP smallint NULL,
    CG_CUST_TYP smallint NULL,
    CG_EXPRESSION nvarchar(4000) NULL,
    CG_SQL nvarchar(4000) NULL,
    CG_CUST_GRP_CNT int NULL,
    CG_CREATE_DT datetime NULL,
    CG_FILE_NM nvarchar(200) NULL,
    CG_LAST_MAINT_DT datetime NULL,
    CG_LAST_MAINT_BY nvarchar(18) NULL,
    CG_CREATE_BY nvarchar(18) NULL
)
