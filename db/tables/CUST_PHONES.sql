-- More phone numbers of a customer: the columns of the entity CustPhoneData.
CREATE TABLE CUST_PHONES (
    CPH_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CPH_CUST_KEY nvarchar(18) NULL,
    CPH_TYP_CD smallint NULL,
    CPH_PRI_IND nvarchar(10) NULL,
    CPH_PHONE_CNTRY nvarchar(100) NULL,
    CPH_PHONE_AREA_CD nvarchar(100) NULL,
    CPH_PHONE_NO nvarchar(100) NULL,
    CPH_PHONE_EXT nvarchar(100) NULL,
    CPH_DAY_NIGHT_IND smallint NULL,
    CPH_PHONE_FROM_TM datetime NULL,
    CPH_PHONE_TO_TM datetime NULL,
    CPH_LISTING_IND smallint NULL,
    CPH_EFFECTIVE_DT datetime NULL,
    CPH_LST_MAINT_DT datetime NULL,
    CPH_LST_MAINT_BY nvarchar(18) NULL,
    CPH_CREATE_BY nvarchar(18) NULL,
    CPH_CREATE_DT datetime NULL,
    CPH_PHONE_SMSSERVICE bit NULL
)
