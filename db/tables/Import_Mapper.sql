-- 导入时保存的字段对应方案 (ImportMapped 写入；AutoCompleteAsyn deletemappername 删除)
CREATE TABLE Import_Mapper (
    IMR_MAP_ID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IMR_MODULE_ID  int            NULL,
    IMR_NAME       nvarchar(100)  NULL,
    IMR_CREATE_BY  nvarchar(20)   NULL,
    IMR_CREATE_DT  datetime       NULL
)
