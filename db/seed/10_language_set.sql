-- 语言列表：默认简体中文 (2052)，代码中用到的 English (1033)、繁體中文 (1028)
INSERT INTO LANGUAGE_SET (Lan_ID, Lan_Name_Key, Lan_Valid, Lan_Default, Lan_Order) VALUES (2052, N'简体中文', 1, 1, 1);
INSERT INTO LANGUAGE_SET (Lan_ID, Lan_Name_Key, Lan_Valid, Lan_Default, Lan_Order) VALUES (1033, N'English', 1, 0, 2);
INSERT INTO LANGUAGE_SET (Lan_ID, Lan_Name_Key, Lan_Valid, Lan_Default, Lan_Order) VALUES (1028, N'繁體中文', 1, 0, 3);
