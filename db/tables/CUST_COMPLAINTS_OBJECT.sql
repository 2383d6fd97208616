-- 投诉对象 (CustComplaintsObjectData)：CMO_OBJECT_TYPE 1 产品 (PRODUCT.PROD_PROD_CD)，2 员工 (EMPLOYEE.EMP_EMP_NO)
CREATE TABLE CUST_COMPLAINTS_OBJECT (
    CMO_KEY          nvarchar(20)   NOT NULL PRIMARY KEY,
    CMO_CMP_NO       nvarchar(20)   NOT NULL,
    CMO_OBJECT_TYPE  smallint       NOT NULL,
    CMO_OBJECT_ID    nvarchar(50)   NULL
)
