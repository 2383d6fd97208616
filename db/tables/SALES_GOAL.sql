-- 销售目标 (SalesGoalInfo / SalesGoalList)：一名员工 (SGO_TYPE_CD 1，SGO_EMP_NO 员工编号) 或一个团队
-- (SGO_TYPE_CD 2，SGO_EMP_NO 部门 DEPT_ID) 一年的目标，由 SGO_CREATE_BY 设定；各月金额在 SALES_GOAL_DETAIL
CREATE TABLE SALES_GOAL (
    SGO_KEY           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SGO_EMP_NO        nvarchar(20)  NOT NULL,
    SGO_GOAL_YEAR     int           NOT NULL,
    SGO_TYPE_CD       int           NOT NULL DEFAULT 1,
    SGO_REMARK        nvarchar(500) NULL,
    SGO_CREATE_BY     nvarchar(20)  NULL,
    SGO_CREATE_DT     datetime      NULL,
    SGO_LST_MAINT_BY  nvarchar(20)  NULL,
    SGO_LST_MAINT_DT  datetime      NULL
)
