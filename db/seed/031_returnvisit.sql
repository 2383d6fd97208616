-- 咨询、投诉的处理与回访 (CustomerService/RetureVisitInfo.aspx)：待处理人的字串
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'CustomerService_WaitEmp', 2052, N'待处理人' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'CustomerService_WaitEmp' AND Lan_ID = 2052)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'CustomerService_WaitEmp', 1033, N'Pending with' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'CustomerService_WaitEmp' AND Lan_ID = 1033)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'CustomerService_WaitEmp', 1028, N'待處理人' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'CustomerService_WaitEmp' AND Lan_ID = 1028)
