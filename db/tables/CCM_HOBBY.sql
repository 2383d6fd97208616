-- A contact's interests (LinkManDal.GetLinkManHobbyByKey; written by CreateLinkMan/UpdateLinkMan): CCM_HBY_BO a HOBBY_DEF number.
CREATE TABLE CCM_HOBBY (
    CCM_KEY nvarchar(18) NOT NULL,
    CCM_HBY_BO int NOT NULL,
    PRIMARY KEY (CCM_KEY, CCM_HBY_BO)
)
