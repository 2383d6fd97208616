-- 公告 (MyAfficheData, MyAfficheDA, BulletinBL)：MA_STATUS_CD 1 已发布；MA_TYPE_CD 0 全部员工，1 指定人 (MY_AFFICHE_READER_REL)
CREATE TABLE MY_AFFICHE (
    MA_KEY           int            NOT NULL PRIMARY KEY,
    MA_TITLE         nvarchar(200)  NOT NULL,
    MA_CONTENT       ntext          NULL,
    MA_ISSUE_DT      datetime       NULL,
    MA_TYPE_CD       smallint       NULL,
    MA_STATUS_CD     smallint       NOT NULL DEFAULT 0,
    MA_EFF_DT        datetime       NULL,
    MA_CREATE_BY     nvarchar(20)   NULL,
    MA_CREATE_DT     datetime       NOT NULL DEFAULT GETDATE(),
    MA_LST_MAINT_BY  nvarchar(20)   NULL,
    MA_LST_MAINT_DT  datetime       NULL
)
