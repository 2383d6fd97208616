-- Telephone recordings of customer calls (files under the folder in SYS_INFO 21).
CREATE TABLE RECORDING (
    RE_KEY int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RE_CUST_KEY nvarchar(18) NULL,
    RE_CCM_KEY nvarchar(18) NULL,
    RE_EMP_NO nvarchar(18) NULL,
    RE_PHONE nvarchar(50) NULL,
    RE_CALL_TIME datetime NULL,
    RE_TYPE int NULL,
    RE_MULTI_FG bit NULL,
    RE_AUDIT int NULL,
    RE_FILE_PATH nvarchar(500) NULL,
    RE_CREATE_BY nvarchar(18) NULL,
    RE_CREATE_DT datetime NULL,
    RE_UPDATE_BY nvarchar(18) NULL,
    RE_UPDATE_DT datetime NULL
)
