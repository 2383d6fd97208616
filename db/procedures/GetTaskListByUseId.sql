-- MyTaskDA.GetListByUserId：员工的计划或任务 (负责、创建或跟进)，按主题、内容、创建者、状态 (-1 不限) 与开始日期区间查询，新的在前
CREATE PROCEDURE [dbo].[GetTaskListByUseId]
    @userId nvarchar(18),
    @title nvarchar(100),
    @content nvarchar(500),
    @creator nvarchar(18),
    @state smallint,
    @beginDt1 nvarchar(10),
    @beginDt2 nvarchar(10)
AS
BEGIN
    SET NOCOUNT ON
    SELECT * FROM MY_TASK
     WHERE (MT_EMP_NO = @userId OR MT_CREATE_BY = @userId
            OR MT_KEY IN (SELECT MTER_MT_KEY FROM MY_TASK_EMP_REL WHERE MTER_EMP_NO = @userId))
       AND (@title = '' OR MT_TITLE LIKE '%' + @title + '%')
       AND (@content = '' OR MT_CONTENT LIKE '%' + @content + '%')
       AND (@creator = '' OR MT_CREATE_BY = @creator)
       AND (@state = -1 OR MT_STATUS_CD = @state)
       AND (@beginDt1 = '' OR MT_BEGIN_DT >= CONVERT(datetime, @beginDt1))
       AND (@beginDt2 = '' OR MT_BEGIN_DT < DATEADD(day, 1, CONVERT(datetime, @beginDt2)))
     ORDER BY MT_BEGIN_DT DESC
END
