-- 合同的收款 (回款) 记录 (Reports/PaidDetails, PaidProfile)：SCR_SC_NO 合同号，SCR_PAY_METHOD 为 CODE_DESCR 'PayMethod_CD'，SCR_CREATE_BY 登记人
CREATE TABLE SALES_CONT_REMIT (
    SCR_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SCR_SC_NO nvarchar(50) NOT NULL,
    SCR_REMIT_DT datetime NULL,
    SCR_REMIT_AMT decimal(18,2) NULL,
    SCR_PAY_METHOD int NULL,
    SCR_REMARK nvarchar(500) NULL,
    SCR_CREATE_BY nvarchar(18) NULL,
    SCR_CREATE_DT datetime NULL,
    -- the payment item (SALES_CONT_PAY.SCP_KEY) the remittance pays, and its sequence
    SCR_SCP_KEY int NULL,
    SCR_SEQ int NULL
)
