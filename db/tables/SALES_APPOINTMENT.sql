-- Appointments with a customer's contact (the entity AppointmentData of the SalesBehavior screens):
-- SA_EMP_NO the employee who keeps it, SA_CONTACT_DT when, SA_STATUS set once done.
CREATE TABLE SALES_APPOINTMENT (
    SA_KEY nvarchar(18) NOT NULL PRIMARY KEY,
    SA_SRF_KEY nvarchar(18) NULL,
    SA_CUST_KEY nvarchar(18) NULL,
    SA_CCM_KEY nvarchar(18) NULL,
    SA_CONTACT_TYPE int NULL,
    SA_CONTACT_TITLE nvarchar(200) NULL,
    SA_CONTACT_CONTENT nvarchar(max) NULL,
    SA_CONTACT_DT datetime NULL,
    SA_REMIND_FG bit NULL,
    SA_STATUS bit NULL,
    SA_EMP_NO nvarchar(18) NULL,
    SA_CREATE_BY nvarchar(18) NULL,
    SA_CREATE_DT datetime NULL,
    SA_LST_MAINT_BY nvarchar(18) NULL,
    SA_LST_MAINT_DT datetime NULL
)
