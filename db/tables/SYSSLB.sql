-- 系统参数 (旧版 SysslbDA、Sysslb)：SY_NO 3 金额、4 订单复核、5 订单审批、6 报价复核、7 报价审批 (Y/N)、
-- 8 订单完成标志、9 订单生效标志
CREATE TABLE SYSSLB (
    SY_KING   nvarchar(20)   NULL,
    SY_NO     smallint       NOT NULL PRIMARY KEY,
    SY_TYPE   nvarchar(20)   NULL,
    SY_VALUE  nvarchar(50)   NULL,
    SY_MEMO   nvarchar(200)  NULL
);
