-- MyTaskDA.SearchPlanOrTask(userId, showNum)：员工的计划或任务 (负责、创建或跟进)，最新的 @showNum 条
CREATE PROCEDURE [dbo].[GetTaskListNumByUseId]
    @userId nvarchar(18),
    @showNum int
AS
BEGIN
    SET NOCOUNT ON
    SELECT TOP (@showNum) * FROM MY_TASK
     WHERE MT_EMP_NO = @userId OR MT_CREATE_BY = @userId
        OR MT_KEY IN (SELECT MTER_MT_KEY FROM MY_TASK_EMP_REL WHERE MTER_EMP_NO = @userId)
     ORDER BY MT_BEGIN_DT DESC
END
