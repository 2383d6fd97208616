-- 客户 (CustBLL: 跟进周期、按权限取列表)；CUS_EMP_ID 为空即公共客户
CREATE TABLE CUST (
    CUST_KEY             nvarchar(20)  NOT NULL PRIMARY KEY,
    CUS_NM_LINE          nvarchar(200) NOT NULL,
    CUS_EMP_ID           nvarchar(20)  NULL,
    CUS_TYP_CD           int           NULL,
    CUS_STAT_CD          int           NULL,
    CUS_LST_ACTIVITY_DT  datetime      NULL,
    CUS_CREATE_BY        nvarchar(20)  NULL,
    CUS_CREATE_DT        datetime      NOT NULL DEFAULT GETDATE(),
    CUS_LST_MAINT_BY     nvarchar(20)  NULL,
    CUS_LST_MAINT_DT     datetime      NULL
)
