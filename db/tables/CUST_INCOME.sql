-- A customer's incomes (CustomerDA.GetCustTotalIncome, which 023's CustInfoCustPersonalInfo shows as the total).
CREATE TABLE CUST_INCOME (
    CI_CUST_KEY nvarchar(18) NOT NULL,
    CI_INC_TOT_AMT decimal(18,2) NULL
)
