-- More phone numbers of a contact (entity CustContactManPhone): CMPH_CUST_KEY holds the contact's CCM_KEY.
CREATE TABLE CUST_CONTACTMAN_PHONE (
    CMPH_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CMPH_CUST_KEY nvarchar(18) NULL,
    CMPH_PHONE_TYP_CD int NULL,
    CMPH_PHONE_CNTRY nvarchar(100) NULL,
    CMPH_PHONE_AREA_CD nvarchar(100) NULL,
    CMPH_PHONE_NO nvarchar(100) NULL,
    CMPH_PHONE_EXT nvarchar(100) NULL,
    CMPH_CREATE_BY nvarchar(18) NULL,
    CMPH_CREATE_DT datetime NULL,
    CMPH_LST_MAINT_BY nvarchar(18) NULL,
    CMPH_LST_MAINT_DT datetime NULL
)
