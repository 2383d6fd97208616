-- 可导入、导出的表 (SystemSetting/ImportData 的两个下拉框，Lorrolio.CRMS.BLL 的 ImportData / Lorrolio.CRMS.DAL 的 ImportDataDa)：IT_TABLE_NAME 真实表名，IT_TABLE_DESC 显示的名称
CREATE TABLE IMPORT_TABLE (
    IT_TABLE_ID     int            NOT NULL PRIMARY KEY,
    IT_TABLE_NAME   nvarchar(50)   NOT NULL,
    IT_TABLE_DESC   nvarchar(100)  NOT NULL
)
