-- 销售参数 (SalesSetInfo / SalesSetBL)：每行一个参数，画面列出说明与值，只修改已有行的值
CREATE TABLE SALES_SET (
    SSET_ID int NOT NULL PRIMARY KEY,
    SSET_TYPE_NAME nvarchar(100) NULL,
    SSET_TYPE_VALUE decimal(18, 2) NULL,
    SSET_LST_MAINT_BY nvarchar(20) NULL,
    SSET_LST_MAINT_DT datetime NULL
)
