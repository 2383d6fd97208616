-- CodeDescriptionDA.AddCodeDescription: a new code of the dictionary type @CDE_INT_TYP_CD, numbered after the
-- type's last (CDE_CODE_NUM, also its code), in the type's class; the row written is counted (none: a failure).
CREATE PROCEDURE AddCodeDescription
    @CDE_INT_TYP_CD nvarchar(50),
    @CDE_CODE_DESCR nvarchar(200),
    @CDE_CAPTION nvarchar(100)
AS
BEGIN
    DECLARE @NUM int
    DECLARE @CLASS int
    SELECT @NUM = ISNULL(MAX(CDE_CODE_NUM), 0) + 1, @CLASS = MAX(CDE_CLASS) FROM CODE_DESCR WHERE CDE_INT_TYP_CD = @CDE_INT_TYP_CD
    WHILE EXISTS (SELECT 1 FROM CODE_DESCR WHERE CDE_INT_TYP_CD = @CDE_INT_TYP_CD AND CDE_CODE = CAST(@NUM AS nvarchar(50)))
        SET @NUM = @NUM + 1
    INSERT INTO CODE_DESCR (CDE_INT_TYP_CD, CDE_CODE, CDE_CODE_NUM, CDE_CODE_DESCR, CDE_STAT_CD, CDE_CAPTION, CDE_CLASS, CDE_MAINT_DT)
    VALUES (@CDE_INT_TYP_CD, CAST(@NUM AS nvarchar(50)), @NUM, @CDE_CODE_DESCR, 0, @CDE_CAPTION, @CLASS, GETDATE())
END
