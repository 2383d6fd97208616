-- 客户导入批次 (ImportMapped 写入, Cust_ImportItem 列出, AutoCompleteAsyn undoimport 撤消)：
-- IMN_MAINID 由 IDGenerator 给出；IMN_STATUS 1 完成, 2 已撤消, 3 因错误中止；IMN_REMARK 导入日志
CREATE TABLE Import_Main (
    IMN_MAINID          int            NOT NULL PRIMARY KEY,
    IMN_MODULE_ID       int            NULL,
    IMN_ATTA_ORIG_NAME  nvarchar(200)  NULL,
    IMN_ATTA_FILENAME   nvarchar(200)  NULL,
    IMN_STATUS          int            NULL,
    IMN_TOTAL_COUNT     int            NULL,
    IMN_SUCCESS_COUNT   int            NULL,
    IMN_FAIL_COUNT      int            NULL,
    IMN_REMARK          nvarchar(max)  NULL,
    IMR_CREATE_BY       nvarchar(20)   NULL,
    IMR_CREATE_DT       datetime       NULL
)
