-- 用户的快捷菜单 (ShortCutMenuBL)
CREATE TABLE USER_SHORTCUT_MENU (
    USM_USER_ID  nvarchar(20) NOT NULL,
    USM_MENU_ID  int          NOT NULL,
    USM_ORDER    int          NOT NULL DEFAULT 0,
    PRIMARY KEY (USM_USER_ID, USM_MENU_ID)
)
