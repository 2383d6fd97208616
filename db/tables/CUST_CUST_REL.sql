-- 客户与客户的关系 (CustCustRelData 的栏位；相关客户 RelatonCustGrid、MoreCustRelList)：CCR_REL_TYP_CD 代码 RELATIONSHIP_CD
CREATE TABLE CUST_CUST_REL (
    CCR_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CCR_CUST_KEY nvarchar(18) NOT NULL,
    CCR_REL_CUST_KEY nvarchar(18) NOT NULL,
    CCR_REL_TYP_CD int NULL,
    CCR_REL_MEMO nvarchar(500) NULL,
    CCR_EFFECTIVE_DT datetime NULL,
    CCR_LST_MAINT_DT datetime NULL
)
