-- 产品版本限制 (RegisterClientBll.CheckProductVer*)：只为版本检查而设的功能项不在最低版本 (CRMPub = 1) 里，
-- 自标准版 (CRMStandard = 2) 起才有。起始画面：首页风格 2 的销售目标首页 (_Default → SalesGoalErrand)。
INSERT INTO PRODUCT_VER_LIMIT (PVL_TYPE, PVL_KEY, PVL_MIN_VER) VALUES (N'FUNCTION', N'UC_SalesGoalErrand', 2)
