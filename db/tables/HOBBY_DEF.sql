-- The interests to choose from (PersonalCustomerInfo.GetInterInterestByParentID, the entity HobbyDefData):
-- the groups have HBY_PARENT_NO 0, an interest names its group.
CREATE TABLE HOBBY_DEF (
    HBY_NO int NOT NULL PRIMARY KEY,
    HBY_PARENT_NO int NOT NULL DEFAULT 0,
    HBY_TEXT nvarchar(100) NULL,
    HBY_FIX_FG smallint NULL
)
