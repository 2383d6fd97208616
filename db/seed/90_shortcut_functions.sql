-- 034: the functions SetCommonFunc offers as shortcuts: every menu row under a module, after all parts' menu rows
INSERT INTO SMENUFUNC (MENUCODE, PTCODE, MENUTEXT, HREF)
SELECT CAST(10000 + m.MENU_PARENT_ID AS nvarchar(20)), m.MENU_ID, l.Lan_Value, m.MENU_URL
  FROM MENU m LEFT JOIN MUTI_LANGUAGE l ON l.Lan_Key = m.MENU_TEXT AND l.Lan_ID = 2052
 WHERE m.MENU_PARENT_ID <> 0 AND m.MENU_URL IS NOT NULL
