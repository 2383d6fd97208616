-- 外出拜访客户 (TrackContactOutBL)：SLO_EMP_NO 拜访人，参与人在 MULTI_SELECT (MS_RALATION_CLASS 'TrackContactOutJoin')
CREATE TABLE TRACK_CONTACT_OUT (
    SLO_KEY            nvarchar(50)   NOT NULL PRIMARY KEY,
    SLO_CUST_KEY       nvarchar(18)   NULL,
    SLO_CCM_NAME       nvarchar(100)  NULL,
    SLO_CCM_PHONE      nvarchar(50)   NULL,
    SLO_ADDRESS        nvarchar(500)  NULL,
    SLO_EMP_NO         nvarchar(20)   NULL,
    SLO_LEAD_DT        datetime       NULL,
    SLO_SUBJECT        nvarchar(200)  NULL,
    SLO_REMARK         nvarchar(2000) NULL,
    SLO_STATUS         int            NULL,
    SLO_AUDIT_STATUS   int            NULL,
    SLO_CREATE_BY      nvarchar(20)   NULL,
    SLO_CREATE_DT      datetime       NULL,
    SLO_LST_MAINT_BY   nvarchar(20)   NULL,
    SLO_LST_MAINT_DT   datetime       NULL
)
