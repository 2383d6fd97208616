-- 联系人的其他联系方式 (070 的 OtherContactInfo、ContactsInfo)：COC_TYPE_CD 代码 LINK_TYPE_CD
CREATE TABLE CUST_OTHER_CONTACT (
    COC_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    COC_CCM_KEY nvarchar(18) NOT NULL,
    COC_TYPE_CD int NULL,
    COC_VALUE nvarchar(200) NULL
)
