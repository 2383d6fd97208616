-- 员工资料 (EmployeeInfo) 确认密码栏的标题；民族字典 (PER_ETHNIC_IND_CD，062_configuration_3.sql) 的少数民族
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'SystemSetting_ConfirmPassword', 2052, N'确认密码' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'SystemSetting_ConfirmPassword' AND Lan_ID = 2052)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'SystemSetting_ConfirmPassword', 1033, N'Confirm password' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'SystemSetting_ConfirmPassword' AND Lan_ID = 1033)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'SystemSetting_ConfirmPassword', 1028, N'確認密碼' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'SystemSetting_ConfirmPassword' AND Lan_ID = 1028)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'少数民族', 2052, N'少数民族' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'少数民族' AND Lan_ID = 2052)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'少数民族', 1033, N'Ethnic minority' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'少数民族' AND Lan_ID = 1033)
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'少数民族', 1028, N'少數民族' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'少数民族' AND Lan_ID = 1028)
