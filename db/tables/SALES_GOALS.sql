-- 销售目标 (旧版 SalesGoalDA, AddSalesGoal/ShowSalesGoal)：SGO_EMP_ID 任务人(员工编号)，SGO_GOAL_TYP_CD 目标类型
-- (CODE_DESCR SCS_SALE_PLAN_CD)，SGO_PERIOD 周期 (CODE_DESCR SGO_PERIOD)，SGO_CALL_CNT 次数，SGO_TRAN_AMT 金额；
-- 任务计划 (TargetAndPlanList / Target_PlanInfo，TargetAndPlanDA)：SGO_EMP_NO 任务人，SGO_GOAL_TYP_CD 类型 (CODE_DESCR SGO_GOAL_TYP_CD)，
-- SGO_START_DT 至 SGO_END_DT 期间，SGO_DEFAULT 备注
CREATE TABLE SALES_GOALS (
    SGO_KEY           int            NOT NULL PRIMARY KEY,
    SGO_EMP_ID        nvarchar(18)   NULL,
    SGO_GOAL_TYP_CD   smallint       NULL,
    SGO_PERIOD        smallint       NULL,
    SGO_CALL_CNT      int            NULL,
    SGO_TRAN_AMT      decimal(18,2)  NULL,
    SGO_START_DT      datetime       NULL,
    SGO_CREATE_BY     nvarchar(18)   NULL,
    SGO_CTREATE_DT    datetime       NULL,
    SGO_LST_MAINT_BY  nvarchar(18)   NULL,
    SGO_LST_MAINT_DT  datetime       NULL,
    SGO_DEFAULT       nvarchar(500)  NOT NULL,
    SGO_EMP_NO        nvarchar(20)   NULL,
    SGO_END_DT        datetime       NULL
)
