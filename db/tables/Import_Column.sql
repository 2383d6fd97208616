-- 模块可导入的栏位 (ImportMapped 的对应栏位)：IC_TABLE_NAME 写入的表 (CUST, CUST_CONTACTMAN, CUST_ADDR, CUST_PHONES)，
-- IC_COL_CAPTION 名称的语言字串 KEY，IC_COL_TYPE 0 一般、3 国家、4 省份、5 城市 (名称换成编号)，
-- IC_COL_EXT 地区栏位以名称 (@NAME) 查编号的语句，IC_DATA_TYPE 1 整数、2 文字、3 日期、4 金额，IC_LENGTH 超长截去，IC_REQUIRED_FG 必须对应
CREATE TABLE Import_Column (
    IC_ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IC_MODULE_ID    int            NOT NULL,
    IC_TABLE_NAME   nvarchar(50)   NOT NULL,
    IC_COL_NAME     nvarchar(50)   NOT NULL,
    IC_COL_CAPTION  nvarchar(100)  NULL,
    IC_COL_TYPE     int            NOT NULL DEFAULT 0,
    IC_COL_EXT      nvarchar(500)  NULL,
    IC_DATA_TYPE    int            NOT NULL DEFAULT 2,
    IC_LENGTH       int            NOT NULL DEFAULT 0,
    IC_REQUIRED_FG  int            NOT NULL DEFAULT 0,
    IC_ORDER        int            NOT NULL DEFAULT 0
)
