-- 模块的可查询列 (UserQueryBL, CustomSearchManager)：MC_ColumnName 为多语言键，MC_ControlType 为条件控件类型
CREATE TABLE MODULE_COLUMN (
    MC_ColumnID     int           NOT NULL PRIMARY KEY,
    MC_ModuleID     int           NOT NULL,
    MC_ColumnName   nvarchar(100) NOT NULL,
    MC_ControlType  int           NOT NULL DEFAULT 0,
    MC_ShowFG       bit           NOT NULL DEFAULT 1,
    MC_Order        int           NOT NULL DEFAULT 0
)
