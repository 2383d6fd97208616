-- AutoIDDA.GetID (IDGenerator.GetID)：按 SYS_AUTOID 中 @IDClass 的配置发出下一个编号 = 前缀 + 补零到 SAI_LONG 位的序号；
-- 序号按 (类别, 前缀) 记在 AUTOID 中，从 SAI_SINCE 开始；SAI_TYPE 1 的编号以当天日期 (yyyyMMdd) 代替前缀，序号每天从 SAI_SINCE 重新开始
-- (按 AID_DATE 判断，AUTOID 的前缀仍与 SYS_AUTOID 一致，修改编号配置时 SysAutoIDA.Update 同步它)。类别未配置时 @Result 为 NULL。
CREATE PROCEDURE [dbo].[GenUniqueID]
    @IDClass nvarchar(20),
    @Result nvarchar(32) OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @pre nvarchar(20), @since int, @long int, @type int, @id int
    SET @Result = NULL
    SELECT @pre = ISNULL(SAI_PRE, ''), @since = SAI_SINCE, @long = SAI_LONG, @type = SAI_TYPE FROM SYS_AUTOID WHERE SAI_CLASS = @IDClass
    IF @@ROWCOUNT = 0
        RETURN
    SELECT @id = CASE WHEN @type = 1 AND CONVERT(nvarchar(8), AID_DATE, 112) <> CONVERT(nvarchar(8), GETDATE(), 112) THEN @since ELSE CAST(AID_ID AS int) + 1 END
    FROM AUTOID WHERE AID_CLASS = @IDClass AND AID_PER = @pre
    IF @@ROWCOUNT = 0
    BEGIN
        SET @id = @since
        INSERT INTO AUTOID (AID_CLASS, AID_PER, AID_ID, AID_DATE) VALUES (@IDClass, @pre, CAST(@id AS nvarchar(20)), GETDATE())
    END
    ELSE
        UPDATE AUTOID SET AID_ID = CAST(@id AS nvarchar(20)), AID_DATE = GETDATE() WHERE AID_CLASS = @IDClass AND AID_PER = @pre
    IF @type = 1
        SET @pre = CONVERT(nvarchar(8), GETDATE(), 112)
    SET @Result = @pre + RIGHT('0000000000' + CAST(@id AS nvarchar(20)), @long)
END
