-- Running numbers for the keys (AutoIDDA, the procedure GenUniqueID): per class (IDGenerator.GetID's type,
-- e.g. '1' the contacts) its prefix, the last number given (AID_ID) and the day it was given.
CREATE TABLE AUTOID (
    AID_CLASS nvarchar(20) NOT NULL,
    AID_PER nvarchar(20) NOT NULL,
    AID_ID nvarchar(20) NULL,
    AID_DATE datetime NULL,
    AID_DEFAULT nvarchar(100) NULL,
    PRIMARY KEY (AID_CLASS, AID_PER)
)
