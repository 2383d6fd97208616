-- 可设为快捷菜单的功能 (ShutCutMenuDA): MENUCODE the module (10000 + MENU's top row), PTCODE the menu row,
-- MENUTEXT its text, HREF its URL, ICOKIND its icon; filled from MENU by db/seed/90_shortcut_functions.sql
CREATE TABLE SMENUFUNC (
    MENUCODE  nvarchar(20)   NOT NULL,
    PTCODE    int            NOT NULL,
    MENUTEXT  nvarchar(200)  NULL,
    HREF      nvarchar(300)  NULL,
    ICOKIND   nvarchar(200)  NULL,
    PRIMARY KEY (MENUCODE, PTCODE)
)
