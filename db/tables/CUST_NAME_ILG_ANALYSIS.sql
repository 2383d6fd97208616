-- Keywords left out of customer names when names are compared (e.g. a company-form suffix); CUST.CUS_NAME_KEY is the name without them.
CREATE TABLE CUST_NAME_ILG_ANALYSIS (
    CNIA_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CNIA_NAME_KEY nvarchar(100) NULL
)
