-- alt text of CustIncomeManager's details image, by key (简体中文、英文、繁体中文)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'CustIncomeManager_Details', 2052, N'客户的详细信息' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'CustIncomeManager_Details' AND Lan_ID = 2052)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'CustIncomeManager_Details', 1033, N'Customer details' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'CustIncomeManager_Details' AND Lan_ID = 1033)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'CustIncomeManager_Details', 1028, N'客戶的詳細信息' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'CustIncomeManager_Details' AND Lan_ID = 1028)
-- LoginedUsers' last activity column (no sibling key), 简体中文、英文、繁体中文
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'SystemSetting_LastActiveTime', 2052, N'最后活动时间' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'SystemSetting_LastActiveTime' AND Lan_ID = 2052)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'SystemSetting_LastActiveTime', 1033, N'Last active' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'SystemSetting_LastActiveTime' AND Lan_ID = 1033)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'SystemSetting_LastActiveTime', 1028, N'最後活動時間' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'SystemSetting_LastActiveTime' AND Lan_ID = 1028)
