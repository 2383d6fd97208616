-- 系统设定 (CRMSettingsManager / FormatManager)：23 高级查询展开设定（默认 2），28 小数位数 "金额,数量"
INSERT INTO SYS_INFO (SYS_ID, SYS_VALUE) VALUES (23, N'2');
INSERT INTO SYS_INFO (SYS_ID, SYS_VALUE) VALUES (28, N'2,2');
