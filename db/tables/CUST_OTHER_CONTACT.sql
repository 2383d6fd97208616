-- Further ways to reach a contact (ContactsInfo and OtherContactInfo, entity CustOtherContact):
-- COC_CCM_KEY holds CUST_CONTACTMAN.CCM_KEY, COC_TYPE_CD a code of the dictionary LINK_TYPE_CD.
CREATE TABLE CUST_OTHER_CONTACT (
    COC_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    COC_CCM_KEY nvarchar(18) NULL,
    COC_TYPE_CD int NULL,
    COC_VALUE nvarchar(200) NULL
)
