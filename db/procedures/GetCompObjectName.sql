-- 投诉对象的名称 (CustComplaintDA.SearchComplaints, CustComplaintsObjectDA.GetCompObjectName)：
-- @type 1 产品 (PRODUCT.PROD_SHORT_DESC)，2 员工 (EMPLOYEE.EMP_NAME)；@objectId 为产品代码或员工编号
CREATE FUNCTION [dbo].[GetCompObjectName] (@type int, @objectId nvarchar(50))
RETURNS nvarchar(200)
AS
BEGIN
    DECLARE @name nvarchar(200)
    IF @type = 1
        SELECT @name = PROD_SHORT_DESC FROM PRODUCT WHERE PROD_PROD_CD = @objectId
    ELSE
        SELECT @name = EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = @objectId
    RETURN @name
END
