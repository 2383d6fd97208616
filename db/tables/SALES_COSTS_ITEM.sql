-- 费用明细 (SalesCostDA)：SCI_KEY 费用单号 (SALES_COSTS.SCS_KEY)，SCI_ID 单内序号，SCI_COSTS_TYPE_CD 费用类型
-- (CODE_DESCR 'SCS_COSTS_TYPE_CD')，SCS_CUST_KEY 客户，SCS_REFF_KEY 销售机会 (SALES_REFERRL.SRF_NO)；SCI_COSTS_DT 发生日期，SCI_SC_NO 合同号 (CostBL 的费用明细，费用类型为 CODE_DESCR 'FeeTpye_CD')
CREATE TABLE SALES_COSTS_ITEM (
    SCI_KEY            nvarchar(18)   NOT NULL,
    SCI_ID             int            NOT NULL,
    SCI_COSTS_CONTENT  nvarchar(500)  NULL,
    SCI_COSTS_TYPE_CD  smallint       NULL,
    SCI_COSTS_AMT      money          NULL,
    SCI_REMARK         nvarchar(500)  NULL,
    SCI_DEFAULT        nvarchar(50)   NULL,
    SCS_CUST_KEY       nvarchar(20)   NULL,
    SCS_REFF_KEY       nvarchar(18)   NULL,
    SCI_COSTS_DT       datetime       NULL,
    SCI_SC_NO          nvarchar(50)   NULL,
    PRIMARY KEY (SCI_KEY, SCI_ID)
)
