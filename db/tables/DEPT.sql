-- 部门 (EMPLOYEE.EMP_DEPT_NO = DEPT.DEPT_ID)
CREATE TABLE DEPT (
    DEPT_ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DEPT_NAME         nvarchar(100) NOT NULL,
    DEPT_PARENT       int           NOT NULL DEFAULT 0,
    DEPT_PARENT_PATH  nvarchar(500) NULL,
    DEPT_LEVEL        int           NOT NULL DEFAULT 1,
    DEPT_LEADERS      nvarchar(500) NULL,
    DEPT_DESCR        nvarchar(500) NULL,
    DEPT_CREATE_BY    nvarchar(20)  NULL,
    DEPT_LST_MAINT_BY nvarchar(20)  NULL
)
