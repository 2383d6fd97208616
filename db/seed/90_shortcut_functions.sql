-- the functions SetCommonFunc offers as shortcuts: every menu row under a module, after all parts' menu rows;
-- the rows of 8 (reports) are relative to ReportPath (/Reports), which the frame puts before them and this link does not
INSERT INTO SMENUFUNC (MENUCODE, PTCODE, MENUTEXT, HREF)
SELECT CAST(10000 + m.MENU_PARENT_ID AS nvarchar(20)), m.MENU_ID, l.Lan_Value, CASE WHEN m.MENU_PARENT_ID = 8 THEN N'Reports/' + m.MENU_URL ELSE m.MENU_URL END
  FROM MENU m LEFT JOIN MUTI_LANGUAGE l ON l.Lan_Key = m.MENU_TEXT AND l.Lan_ID = 2052
 WHERE m.MENU_PARENT_ID <> 0 AND m.MENU_URL IS NOT NULL
