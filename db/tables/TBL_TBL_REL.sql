-- How a table of a condition field joins to CUST (SQLBuilder.InitTable/JoinTable): the table and
-- its column, joined to the foreign table's column.
CREATE TABLE TBL_TBL_REL (
    TT_PK_TBL_NM nvarchar(50) NOT NULL,
    TT_PK_COL_NM nvarchar(50) NULL,
    TT_FK_TBL_NM nvarchar(50) NULL,
    TT_FK_COL_NM nvarchar(50) NULL
)
