-- A contact changed (LinkManDal.Update(model, hobbyList)): his row and his interests, which @hobbyList (the
-- HOBBY_DEF numbers, comma-separated, or NULL) replaces; who created him and when stay as they were. The rows
-- written are counted: the caller takes none as a failure.
CREATE PROCEDURE UpdateLinkMan
    @CCM_KEY nvarchar(18),
    @CCM_CUST_KEY nvarchar(18),
    @CCM_NAME nvarchar(60),
    @CCM_NICKNAME nvarchar(60),
    @CCM_LEVEL smallint,
    @CCM_TEL nvarchar(20),
    @CCM_EMAIL nvarchar(50),
    @CCM_HOMEPAGE nvarchar(200),
    @CCM_QQ nvarchar(20),
    @CCM_MSN nvarchar(50),
    @CCM_MARIT_STAT_CD int,
    @CCM_STUDENT_CD int,
    @CCM_HEALTH_CD int,
    @CCM_DEFORMITY nvarchar(500),
    @CCM_INC money,
    @CCM_HOUSE money,
    @CCM_FAMILY int,
    @CCM_CREATE_DT datetime,
    @CCM_LST_MAINT_DT datetime,
    @CCM_CREATE_BY nvarchar(18),
    @CCM_LST_MAINT_BY nvarchar(18),
    @CCM_REMARK nvarchar(100),
    @CCM_DEFAULT nvarchar(500),
    @hobbyList nvarchar(1000),
    @CCM_SEX_CD smallint,
    @CCM_NATIVE_PLACE nvarchar(200),
    @CCM_OCCUP nvarchar(20),
    @CCM_CHIEFLY_FG bit,
    @CCM_SMSSERVICE bit,
    @CCM_DOB datetime,
    @CCM_PHONE_AREA nvarchar(100),
    @CCM_PHONE_EXT nvarchar(100)
AS
BEGIN
    UPDATE CUST_CONTACTMAN SET CCM_CUST_KEY = @CCM_CUST_KEY, CCM_NAME = @CCM_NAME, CCM_NICKNAME = @CCM_NICKNAME, CCM_LEVEL = @CCM_LEVEL,
        CCM_TEL = @CCM_TEL, CCM_EMAIL = @CCM_EMAIL, CCM_HOMEPAGE = @CCM_HOMEPAGE, CCM_QQ = @CCM_QQ, CCM_MSN = @CCM_MSN,
        CCM_MARIT_STAT_CD = @CCM_MARIT_STAT_CD, CCM_STUDENT_CD = @CCM_STUDENT_CD, CCM_HEALTH_CD = @CCM_HEALTH_CD, CCM_DEFORMITY = @CCM_DEFORMITY,
        CCM_INC = @CCM_INC, CCM_HOUSE = @CCM_HOUSE, CCM_FAMILY = @CCM_FAMILY, CCM_LST_MAINT_DT = @CCM_LST_MAINT_DT,
        CCM_LST_MAINT_BY = @CCM_LST_MAINT_BY, CCM_REMARK = @CCM_REMARK, CCM_DEFAULT = @CCM_DEFAULT,
        CCM_SEX_CD = @CCM_SEX_CD, CCM_NATIVE_PLACE = @CCM_NATIVE_PLACE, CCM_OCCUP = @CCM_OCCUP, CCM_CHIEFLY_FG = @CCM_CHIEFLY_FG,
        CCM_SMSSERVICE = @CCM_SMSSERVICE, CCM_DOB = @CCM_DOB, CCM_PHONE_AREA = @CCM_PHONE_AREA, CCM_PHONE_EXT = @CCM_PHONE_EXT
    WHERE CCM_KEY = @CCM_KEY
    DELETE FROM CCM_HOBBY WHERE CCM_KEY = @CCM_KEY
    DECLARE @hobby nvarchar(20), @pos int
    WHILE @hobbyList IS NOT NULL AND LEN(@hobbyList) > 0
    BEGIN
        SET @pos = CHARINDEX(',', @hobbyList)
        IF @pos = 0
        BEGIN
            SET @hobby = @hobbyList
            SET @hobbyList = NULL
        END
        ELSE
        BEGIN
            SET @hobby = SUBSTRING(@hobbyList, 1, @pos - 1)
            SET @hobbyList = SUBSTRING(@hobbyList, @pos + 1, LEN(@hobbyList))
        END
        INSERT INTO CCM_HOBBY (CCM_KEY, CCM_HBY_BO) VALUES (@CCM_KEY, CAST(@hobby AS int))
    END
END
