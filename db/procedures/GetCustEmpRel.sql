-- 客户与员工的关系 (PageBase.GetCustListByAuth 等的条件 dbo.GetCustEmpRel(客户, 员工))，取值同 CustomAuthEnum：
-- 1 = 员工是客户的负责人 (CUST.CUS_EMP_ID)，2 = 员工与客户有关系 (CUST_EMP_REL)，0 = 无关。
CREATE FUNCTION GetCustEmpRel (@CustKey nvarchar(20), @EmpNo nvarchar(20))
RETURNS int
AS
BEGIN
    IF EXISTS (SELECT 1 FROM CUST WHERE CUST_KEY = @CustKey AND CUS_EMP_ID = @EmpNo)
        RETURN 1
    IF EXISTS (SELECT 1 FROM CUST_EMP_REL WHERE CER_CUST_KEY = @CustKey AND CER_EMP_NO = @EmpNo)
        RETURN 2
    RETURN 0
END
