-- A customer's other names (CustOtherNameList, CustOtherNameInfo, CustNPOtherNameInfo: CustOtherNameDA);
-- the columns as CUST's name columns.
CREATE TABLE CUST_OTHER_NAMES (
    CN_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CN_CUST_KEY nvarchar(18) NOT NULL,
    CN_CUS_NM_TYP_CD smallint NULL,
    CN_CUS_NAME_LINE nvarchar(200) NULL,
    CN_CUS_GREETING nvarchar(100) NULL,
    CN_CUS_LAST_NM nvarchar(100) NULL,
    CN_CUS_FIRST_NM nvarchar(100) NULL,
    CN_CUS_CAREER_ID nvarchar(100) NULL,
    CN_CREATE_BY nvarchar(20) NULL,
    CN_CREATE_DT datetime NULL,
    CN_LST_MAINT_BY nvarchar(20) NULL,
    CN_LST_MAINT_DT datetime NULL
)
