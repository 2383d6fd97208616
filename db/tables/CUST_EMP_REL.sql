-- 客户与员工的关系 (CustOwnerBL, 导入)：CER_REL_CD 关系类型
CREATE TABLE CUST_EMP_REL (
    CER_CUST_KEY      nvarchar(20) NOT NULL,
    CER_EMP_NO        nvarchar(20) NOT NULL,
    CER_REL_CD        int          NOT NULL DEFAULT 0,
    CER_LST_MAINT_BY  nvarchar(20) NULL,
    CER_LST_MAINT_DT  datetime     NULL,
    PRIMARY KEY (CER_CUST_KEY, CER_EMP_NO)
)
