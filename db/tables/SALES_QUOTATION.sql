-- 报价单 (QuotationBL, 实体 QUOTION)：QUOT_REF_KEY 销售机会 SALES_REFERRL.SRF_KEY，QUOT_SALES_NO 业务员，
-- 客户名称取自 CUST (QUOT_CUST_KEY)
CREATE TABLE SALES_QUOTATION (
    QUOT_NO            nvarchar(50)   NOT NULL PRIMARY KEY,
    QUOT_DATE          datetime       NULL,
    QUOT_CUST_KEY      nvarchar(18)   NULL,
    QUOT_SALES_NO      nvarchar(20)   NULL,
    QUOT_REF_KEY       nvarchar(20)   NULL,
    QUOT_CONTACT_MAN   nvarchar(100)  NULL,
    QUOT_ADDR          nvarchar(500)  NULL,
    QUOT_CCM_EMAIL     nvarchar(200)  NULL,
    QUOT_TOTAL_AMT     decimal(18,2)  NULL,
    QUOT_INVOICE_TYPE  int            NULL,
    QUOT_STATUS        int            NULL,
    QUOT_STATUS_CD     int            NULL,
    QUOT_AUDIT_STATUS  int            NULL,
    QUOT_IMPORT_FG     bit            NULL,
    QUOT_REMARK        nvarchar(1000) NULL,
    QUOT_CREATE_BY     nvarchar(20)   NULL,
    QUOT_CREATE_DT     datetime       NULL,
    QUOT_LST_MAINT_BY  nvarchar(20)   NULL,
    QUOT_LST_MAINT_DT  datetime       NULL
)
