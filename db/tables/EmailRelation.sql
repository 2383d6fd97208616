-- Recipients of a stored mail: ER_EmailType 1 to, 4 copy.
CREATE TABLE EmailRelation (
    ER_Key int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ER_Email_Key int NOT NULL,
    ER_EmailType int NOT NULL,
    ER_EmailAddress nvarchar(200) NULL,
    ER_Cust_Key nvarchar(18) NULL,
    ER_CustCCM_Key nvarchar(18) NULL,
    ER_Cust_Name nvarchar(200) NULL,
    ER_CCM_Name nvarchar(100) NULL,
    ER_Current_Update bit NULL
)
