-- 用户的快捷菜单 (ShutCutMenuDA: SetCommonFunc 设定, CommonFunc 显示)；MENUSQE 为用户内的顺序 1..n
CREATE TABLE SHORTCUTMENU (
    MENUCODE  nvarchar(20)  NOT NULL,
    PTCODE    int           NOT NULL,
    MENUSQE   int           NOT NULL,
    USER_ID   nvarchar(20)  NOT NULL,
    MDEFAULT  nvarchar(10)  NULL,
    PRIMARY KEY (USER_ID, MENUCODE, PTCODE)
)
