-- 员工的团队 (Cust_ImportItem 的导入批次：IMR_CREATE_BY IN (SELECT EMP_EMP_NO FROM V_GetAllTeamEmp WHERE DL_EMP_NO = 登录员工))：
-- 与 V_GetAllRelEmp 同为员工自己及他任负责人的部门的员工
CREATE VIEW V_GetAllTeamEmp AS
SELECT DL_EMP_NO, EMP_EMP_NO FROM V_GetAllRelEmp
