-- 订单签核意见 (旧版 OrderDA：复核 ODCK_TYPE 0、审批 1；ViewCheckRecord 显示最新两笔)：ODCK_EMP 签核员工编号，
-- ODCK_PASS_FG 是否通过
CREATE TABLE ORDER_CHECK_RECORD (
    ODCK_KEY      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ODCK_OD_NO    nvarchar(18)   NOT NULL,
    ODCK_TYPE     smallint       NULL,
    ODCK_DT       datetime       NULL,
    ODCK_EMP      nvarchar(20)   NULL,
    ODCK_TEXT     nvarchar(500)  NULL,
    ODCK_PASS_FG  bit            NULL
)
