-- 商机与员工的关系 (列表的条件 dbo.GetSRFEmpRel(商机, 员工) > 0，无权查看全部的员工只看与他有关的商机的单据)：
-- 1 = 员工是商机的业务员 (SALES_REFERRL.SRF_EMP_NO)，否则为员工与商机客户的关系 (dbo.GetCustEmpRel：1 负责人，2 有关系)，0 = 无关。
CREATE FUNCTION GetSRFEmpRel (@SrfKey nvarchar(20), @EmpNo nvarchar(20))
RETURNS int
AS
BEGIN
    IF EXISTS (SELECT 1 FROM SALES_REFERRL WHERE SRF_KEY = @SrfKey AND SRF_EMP_NO = @EmpNo)
        RETURN 1
    IF EXISTS (SELECT 1 FROM SALES_REFERRL WHERE SRF_KEY = @SrfKey AND dbo.GetCustEmpRel(SRF_CUST_KEY, @EmpNo) > 0)
        RETURN 2
    RETURN 0
END
