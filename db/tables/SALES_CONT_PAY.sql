-- The payment items of a sales contract (ContractDA, OrderDA in Lorrolio.CRMS.DAL): share in percent, amount, due day.
CREATE TABLE SALES_CONT_PAY (
    SCP_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SCP_SC_NO nvarchar(50) NOT NULL,
    SCP_SEQ int NULL,
    SCP_PAY_PERC float NULL,
    SCP_PAY_AMT decimal(18,2) NULL,
    SCP_PAY_DT datetime NULL,
    -- 1 once the item is marked paid in full with a remittance (ContractRemitInfo)
    SCP_END_FG int NULL
)
