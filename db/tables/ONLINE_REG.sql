-- 在线版注册信息 (OnlineInfo / 实体 OnlineReg)；没有种子数据
CREATE TABLE ONLINE_REG (
    OR_ACCESS_INDEX        nvarchar(20)  NOT NULL PRIMARY KEY,
    OR_VER_CD              int           NOT NULL DEFAULT 1,
    OR_STATUS_CD           int           NOT NULL DEFAULT 1,
    OR_COMPANY_NM          nvarchar(200) NULL,
    OR_USER_COUNT          int           NULL,
    OR_EXPIRY              datetime      NULL,
    OR_EMAIL_ActiveStatus  int           NOT NULL DEFAULT 0,
    OR_CONTACT             nvarchar(50)  NULL,
    OR_TEL                 nvarchar(50)  NULL,
    OR_FAX                 nvarchar(50)  NULL,
    OR_ZIP                 nvarchar(20)  NULL,
    OR_EMAIL               nvarchar(100) NULL,
    OR_HOMEPAGE            nvarchar(200) NULL,
    OR_ADDR                nvarchar(200) NULL,
    OR_REG_INIT_FG         bit           NOT NULL DEFAULT 0,
    OR_LOGIN_NM            nvarchar(50)  NULL,
    OR_LOGIN_PWD           nvarchar(100) NULL,
    OR_APPLY_DT            datetime      NULL,
    OR_LAST_LOGIN_DT       datetime      NULL
)
