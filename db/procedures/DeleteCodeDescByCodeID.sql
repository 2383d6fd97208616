-- CodeDescriptionDA.DeleteCodeDescriptionByID / DeleteMutiCodes: deletes the code @CDE_CODE of the dictionary
-- type @CDE_INT_TYP_CD; the row deleted is counted (none: a failure).
CREATE PROCEDURE DeleteCodeDescByCodeID
    @CDE_INT_TYP_CD nvarchar(50),
    @CDE_CODE nvarchar(50)
AS
BEGIN
    DELETE FROM CODE_DESCR WHERE CDE_INT_TYP_CD = @CDE_INT_TYP_CD AND CDE_CODE = @CDE_CODE
END
