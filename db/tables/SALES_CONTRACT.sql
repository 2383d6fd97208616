-- Sales contracts (ContractDA); SC_SIGNED_EMP_NAME holds the signing employee's number,
-- SC_CONT_STATUS_CD 1 in force; SC_STATUS (ContractStatus_CD) 1 following, 4 put in force, 2 won, 3 stopped;
-- SC_AUDIT_STATUS 0 not submitted, 2 auditing, 1 passed, 3 rejected.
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
    SC_AUDIT_STATUS int NULL,
    -- the newer generation's contract form (ContractInfo): the signer's employee number (SC_SIGNED_EMP_NAME then holds
    -- his name), contact, remark, invoice type (InvoiceType_CD) and the day it took effect; its subject is SC_CONT_NAME
    SC_SIGNED_EMP_NO nvarchar(50) NULL,
    SC_CONTACT nvarchar(100) NULL,
    SC_REMARK nvarchar(1000) NULL,
    SC_INVOICE_TYPE int NULL,
    SC_EFFE_DT datetime NULL
)
