-- 可导入的模块 (ImportConfig 按名称取编号，如 CUST)
CREATE TABLE Import_Module (
    IM_MODULE_ID    int            NOT NULL PRIMARY KEY,
    IM_MODULE_NAME  nvarchar(50)   NOT NULL
)
