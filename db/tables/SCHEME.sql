-- 工作方案 (Studio/SchemeList, SchemeInfo)：参与者记在 MULTI_SELECT ('SCHEME')，附件在 ATTACHMENT (AT_TYPE 0)
CREATE TABLE SCHEME (
    SCH_KEY nvarchar(18) NOT NULL PRIMARY KEY,
    SCH_TITLE nvarchar(200) NULL,
    SCH_START_DT datetime NULL,
    SCH_END_DT datetime NULL,
    SCH_STATUS_CD int NULL,
    SCH_PRIORITY int NULL,
    SCH_CONTENT nvarchar(max) NULL,
    SCH_REMARKS nvarchar(1000) NULL,
    SCH_CREATE_BY nvarchar(18) NULL,
    SCH_CREATE_DT datetime NULL,
    SCH_LST_MAINT_BY nvarchar(18) NULL,
    SCH_LST_MAINT_DT datetime NULL
)
