-- Activities (ActivityList); ACT_ASSIGN_TO the employee it is assigned to, more employees in
-- MULTI_SELECT ('Activity'); ACT_TYPE ActType_CD; ACT_STATUS ActStatus_CD, 2 closed; with ACT_REMIND_FG a REMIND row (type 1) says when to remind.
CREATE TABLE ACTIVITY (
    ACT_KEY nvarchar(18) NOT NULL PRIMARY KEY,
    ACT_SUBJECT nvarchar(200) NULL,
    ACT_CUS_KEY nvarchar(18) NULL,
    ACT_ASSIGN_TO nvarchar(18) NULL,
    ACT_STATUS int NULL,
    ACT_REMIND_FG bit NULL,
    ACT_PLAN_START_DT datetime NULL,
    ACT_PLAN_END_DT datetime NULL,
    ACT_REAL_START_DT datetime NULL,
    ACT_REAL_END_DT datetime NULL,
    ACT_LEAD_TYPE_CD int NULL,
    ACT_RELATE_MODULE nvarchar(50) NULL,
    ACT_RELATE_KEY nvarchar(50) NULL,
    ACT_CREATE_BY nvarchar(18) NULL,
    ACT_CREATE_DT datetime NULL,
    ACT_UPDATE_BY nvarchar(18) NULL,
    ACT_UPDATE_DT datetime NULL,
    ACT_TYPE int NULL,
    ACT_CCM_KEY nvarchar(18) NULL,
    ACT_CONTACT_DESC nvarchar(500) NULL,
    ACT_REMARKS nvarchar(2000) NULL,
    ACT_DESCRIPTION nvarchar(2000) NULL,
    -- ActivityInfo: contact mode, remind ACT_REMIND_TIME units (ActRmdType_CD) before the planned start
    ACT_CONTACT_MODE int NULL,
    ACT_REMIND_TIME int NULL,
    ACT_REMIND_TYPE int NULL
)
