-- The categories of the fields a customer-group or market-segment condition is built from
-- (CustomerGroupDA.GetExpressionCategory: 1 and 6 for customer groups, 2 segments, 3 sub-segments).
CREATE TABLE CATEGORY_USAGE (
    CU_ID int NOT NULL PRIMARY KEY,
    CU_NM nvarchar(100) NULL
)
