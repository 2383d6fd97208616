-- The company (one row) and its registration (RegisterClientBll: CP_SERVICE_NO, CP_MACHINE_CODE, CP_REG_CODE).
CREATE TABLE COMPANY_INFO (
    CP_NAME nvarchar(200) NULL,
    CP_ADDR nvarchar(500) NULL,
    CP_TEL nvarchar(50) NULL,
    CP_FAX nvarchar(50) NULL,
    CP_ZIP nvarchar(20) NULL,
    CP_EMAIL nvarchar(200) NULL,
    CP_HOMEPAGE nvarchar(200) NULL,
    CP_SERVICE_NO nvarchar(50) NULL,
    CP_LOGO varbinary(max) NULL,
    CP_LOGO_URL nvarchar(500) NULL,
    CP_INFO nvarchar(64) NULL,
    CP_BANK_NAME nvarchar(200) NULL,
    CP_PAYMENT_ACCOUNT nvarchar(100) NULL,
    CP_MACHINE_CODE nvarchar(50) NULL,
    CP_REG_CODE nvarchar(200) NULL
)
