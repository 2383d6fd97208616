-- 员工与自定义查询 (EmployeeQueryRelBL)
CREATE TABLE EMPLOYEE_QUERY_REL (
    EQR_EmpNo      nvarchar(20) NOT NULL,
    EQR_ModuleID   int          NOT NULL,
    EQR_QueryID    int          NOT NULL,
    EQR_DefaultFg  bit          NOT NULL DEFAULT 0,
    PRIMARY KEY (EQR_EmpNo, EQR_ModuleID, EQR_QueryID)
)
