-- 部门 of the older classes (DepartmentDa: SystemSetting/Department, DepartmentEdit, DepartmentView)
CREATE TABLE DEPARTMENT (
    DEPT_NO            nvarchar(18)   NOT NULL PRIMARY KEY,
    DEPT_NAME          nvarchar(100)  NULL,
    DEPT_DESC          nvarchar(500)  NULL,
    DEPT_CREATE_BY     nvarchar(20)   NULL,
    DEPT_CREATE_DT     datetime       NULL,
    DEPT_LST_MAINT_BY  nvarchar(20)   NULL,
    DEPT_LST_MAINT_DT  datetime       NULL
)
