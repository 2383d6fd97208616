-- 代码字典 (CodeDescriptionDA, UIHelper.BindCodesToDdl)：CDE_INT_TYP_CD 代码类别, CDE_CODE 代码, CDE_CODE_DESCR 说明(多语言键)
CREATE TABLE CODE_DESCR (
    CDE_INT_TYP_CD   nvarchar(50)  NOT NULL,
    CDE_CODE         int           NOT NULL,
    CDE_CODE_NUM     int           NULL,
    CDE_CODE_DESCR   nvarchar(200) NOT NULL,
    CDE_STAT_CD      int           NOT NULL DEFAULT 0,
    CDE_CAPTION      nvarchar(200) NULL,
    CDE_MAINT_DT     datetime      NULL,
    CDE_CLASS        int           NULL,
    PRIMARY KEY (CDE_INT_TYP_CD, CDE_CODE)
)
