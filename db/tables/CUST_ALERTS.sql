-- A customer's alerts (CustAlertsList, CustAlertInfo and CustomerHead.Master's alert image: CustAlertsDA).
CREATE TABLE CUST_ALERTS (
    CAL_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CAL_CUST_KEY nvarchar(18) NOT NULL,
    CAL_ALER_IND smallint NULL,
    CAL_ALER_TYP_CD smallint NULL,
    CAL_ALER_EXPLAIN nvarchar(500) NULL,
    CAL_LST_MAINT_DT datetime NULL,
    CAL_LST_MAINT_BY nvarchar(20) NULL,
    CAL_CREATE_DT datetime NULL,
    CAL_CREATE_BY nvarchar(20) NULL
)
