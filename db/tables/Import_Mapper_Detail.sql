-- 对应方案的明细 (ImportMapped 写入；AutoCompleteAsyn getmapperdetails 读出)：
-- IMD_CSV_Col 存系统字段名, IMD_Sys_Col 存文件的列序号 (ImportMapped 如此写入)
CREATE TABLE Import_Mapper_Detail (
    IMD_Mapper_ID  int            NOT NULL,
    IMD_CSV_Col    nvarchar(100)  NOT NULL,
    IMD_Sys_Col    nvarchar(100)  NULL,
    PRIMARY KEY (IMD_Mapper_ID, IMD_CSV_Col)
)
