-- 自定义查询 (UserQueryBL)；UQ_SystemFg = 1 为系统预置查询
CREATE TABLE USER_QUERY (
    UQ_QueryID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UQ_ModuleID    int            NOT NULL,
    UQ_QueryName   nvarchar(100)  NOT NULL,
    EMP_NO         nvarchar(20)   NULL,
    UQ_SystemFg    bit            NOT NULL DEFAULT 0,
    UQ_WhereString nvarchar(4000) NULL,
    UQ_JoinString  nvarchar(4000) NULL
)
