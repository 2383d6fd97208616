-- A customer's incomes (CustomerDA.GetCustTotalIncome, which CustInfoCustPersonalInfo shows as the total;
-- CustIncomeManager lists them, AddCustIncome enters and edits one: CustIncomeDA).
CREATE TABLE CUST_INCOME (
    CI_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CI_CUST_KEY nvarchar(18) NOT NULL,
    CI_INC_TYP_CD smallint NULL,
    CI_INC_TOT_AMT decimal(18,2) NULL,
    CI_INC_HIGH_AMT decimal(18,2) NULL,
    CI_INC_LOW_AMT decimal(18,2) NULL,
    CI_INC_SRC_CD smallint NULL,
    CI_INC_EFF_DT datetime NULL,
    CI_LST_MAINT_DT datetime NULL,
    CI_LST_MAINT_BY nvarchar(20) NULL,
    CI_CREATE_BY nvarchar(20) NULL,
    CI_CREATE_DT datetime NULL
)
