-- The comments kept on a customer (CustomerComments DAL; CustomerComments list, NewCustomerComments):
-- CCO_CUST_KEY the customer.
CREATE TABLE CUST_COMMENTS (
    CCO_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CCO_CUST_KEY nvarchar(18) NULL,
    CCO_CMNT_LINE nvarchar(500) NULL,
    CCO_CMNT_DATE datetime NULL,
    CCO_EFF_FRM_DT datetime NULL,
    CCO_EFF_TO_DT datetime NULL,
    CCO_CREATE_DT datetime NULL,
    CCO_CREATE_BY nvarchar(18) NULL,
    CCO_LST_MAINT_DT datetime NULL,
    CCO_LST_MAINT_BY nvarchar(18) NULL,
    CCO_REMARK nvarchar(500) NULL,
    CCO_DEFAULT nvarchar(100) NULL,
    CCO_FILE_PATH nvarchar(500) NULL
)
