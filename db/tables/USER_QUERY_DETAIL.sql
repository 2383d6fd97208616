-- 自定义查询的条件 (UserQueryBL)：UQD_ColumnDisplayFG 1 在查询栏显示
CREATE TABLE USER_QUERY_DETAIL (
    UQD_QueryID          int            NOT NULL,
    UQD_ColumnID         int            NOT NULL,
    UQD_ColumnValue      nvarchar(1000) NULL,
    UQD_ColumnDisplayFG  int            NULL,
    PRIMARY KEY (UQD_QueryID, UQD_ColumnID)
)
