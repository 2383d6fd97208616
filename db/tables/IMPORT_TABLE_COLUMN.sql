-- 可导入表的栏位，按 Excel 的列序 (ImportData 不排序地读：无主键，按写入的顺序)：ITC_COLUMN_NAME 栏位名 (导入的参数 @栏位名)，ITC_COLUMN_DESC 导出的表头，
-- ITC_COLUMN_TYPE 参数的类型 (nvarchar、int、datetime ...)，ITC_COLUMN_LEN (n)(var)char 的长度
CREATE TABLE IMPORT_TABLE_COLUMN (
    ITC_TABLE_ID     int            NOT NULL,
    ITC_COLUMN_NAME  nvarchar(50)   NOT NULL,
    ITC_COLUMN_DESC  nvarchar(100)  NOT NULL,
    ITC_COLUMN_TYPE  nvarchar(20)   NOT NULL,
    ITC_COLUMN_LEN   int            NOT NULL DEFAULT 0
)
