-- Sales contracts (ContractDA, 077); SC_SIGNED_EMP_NAME holds the signing employee's number,
-- SC_CONT_STATUS_CD 1 in force; SC_STATUS 1 edit, 2 auditing, 3 passed, 4 rejected; SC_AUDIT_STATUS FlowAudit_Audit_CD.
CREATE TABLE SALES_CONTRACT (
    SC_NO nvarchar(50) NOT NULL PRIMARY KEY,
    SC_CONT_NAME nvarchar(200) NULL,
    SC_SIGNED_DT datetime NULL,
    SC_SIGNED_EMP_NAME nvarchar(50) NULL,
    SC_CONT_EFFE_DT datetime NULL,
    SC_SIGNED_AUTH_EMP_NAME nvarchar(50) NULL,
    SC_CUST_KEY nvarchar(18) NULL,
    SC_SIGNED_ADDR nvarchar(200) NULL,
    SC_REF_NO nvarchar(50) NULL,
    SC_ORDER_NO nvarchar(50) NULL,
    SC_TOTAL_AMT decimal(18,2) NULL,
    SC_CONT_CONTENT nvarchar(max) NULL,
    SC_CONT_STATUS_CD int NULL,
    SC_CREATE_DT datetime NULL,
    SC_CREATE_BY nvarchar(50) NULL,
    SC_LST_MAINT_DT datetime NULL,
    SC_LST_MAINT_BY nvarchar(50) NULL,
    SC_STATUS int NULL,
    SC_AUDIT_STATUS int NULL
)
