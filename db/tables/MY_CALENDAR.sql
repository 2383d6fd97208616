-- 日程 (MyCalendarData, CalendarDA)：员工某日的日程
CREATE TABLE MY_CALENDAR (
    MC_KEY           int            NOT NULL PRIMARY KEY,
    MC_EMP_NO        nvarchar(18)   NULL,
    MC_DT            datetime       NULL,
    MC_TITLE         nvarchar(100)  NULL,
    MC_CONTENT       nvarchar(500)  NULL,
    MC_CREATE_DT     datetime       NULL,
    MC_LST_MAINT_DT  datetime       NULL
)
