-- 用户组菜单权限 (MenuNav.GetTopMenu / GetSubMenu)
CREATE TABLE USER_GROUP_MENU (
    UGM_UG_ID    int NOT NULL,
    UGM_MENU_ID  int NOT NULL,
    PRIMARY KEY (UGM_UG_ID, UGM_MENU_ID)
)
