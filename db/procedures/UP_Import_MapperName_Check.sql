-- 保存对应方案前 (ImportMapped)：同名的旧方案连同明细删除，由新方案取代
CREATE PROCEDURE UP_Import_MapperName_Check
    @IMR_NAME nvarchar(100)
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM Import_Mapper_Detail WHERE IMD_Mapper_ID IN (SELECT IMR_MAP_ID FROM Import_Mapper WHERE IMR_NAME = @IMR_NAME)
    DELETE FROM Import_Mapper WHERE IMR_NAME = @IMR_NAME
END
