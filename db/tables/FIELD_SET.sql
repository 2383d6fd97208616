-- 画面栏位的显示设定 (FieldSetBL)：FS_PROG_ID 程序 (如 10010 客户资料)，FS_FIELD 画面上的控件ID，FS_CAPTION 栏位名称的语言KEY，
-- FS_SHOWN 0 不显示、1 显示、2 总是显示 (不能移出)，FS_RES 1 为自定义栏位 (名称可修改)
CREATE TABLE FIELD_SET (
    FS_ID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FS_PROG_ID  int           NOT NULL,
    FS_FIELD    nvarchar(100) NOT NULL,
    FS_CAPTION  nvarchar(100) NOT NULL,
    FS_SHOWN    int           NOT NULL DEFAULT 1,
    FS_RES      bit           NOT NULL DEFAULT 0,
    FS_ORDER    int           NOT NULL DEFAULT 0
)
