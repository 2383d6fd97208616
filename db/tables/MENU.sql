-- 菜单 (Header.ascx 顶层菜单与子菜单, LeftPanelPage 快捷菜单)；MENU_PARENT_ID 0 为顶层，MENU_TEXT 为多语言键；
-- MENU_PROG 为子菜单所开画面的程序编号 (USER_GROUP_RIGHT.UGR_FUNCTION)：用户组有该程序的权限即显示，为空的子菜单人人可见
CREATE TABLE MENU (
    MENU_ID         int            NOT NULL PRIMARY KEY,
    MENU_PARENT_ID  int            NOT NULL DEFAULT 0,
    MENU_TEXT       nvarchar(100)  NOT NULL,
    MENU_URL        nvarchar(300)  NULL,
    MENU_ORDER      int            NOT NULL DEFAULT 0,
    MENU_VALID_FG   bit            NOT NULL DEFAULT 1,
    MENU_PROG       nvarchar(20)   NULL
)
