-- The fields (COLUMN_DEF) of each condition category (CATEGORY_USAGE), CustomerGroupDA.GetExpressionField.
CREATE TABLE CAT_COL_REL (
    CUC_CAT_ID int NOT NULL,
    CUC_COL_TBL_NM nvarchar(50) NOT NULL,
    CUC_COL_NM nvarchar(50) NOT NULL
)
