-- 每批导入所建的客户 (ImportMapped 写入；撤消导入时按此删除客户)
CREATE TABLE Import_Main_Detail (
    IMD_MAIN_ID   int           NOT NULL,
    IMD_CUST_KEY  nvarchar(18)  NOT NULL,
    PRIMARY KEY (IMD_MAIN_ID, IMD_CUST_KEY)
)
