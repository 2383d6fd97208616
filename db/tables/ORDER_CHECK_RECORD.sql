-- 订单审核/审批记录 (旧版 OrderDA.updateOrderCheck/updateOrderAudi 写入，GetOrderOpinion 读出)：
-- ODCK_TYPE 0 审核、1 审批；ODCK_PASS_FG 是否通过
CREATE TABLE ORDER_CHECK_RECORD (
    ODCK_ID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ODCK_OD_NO    nvarchar(18)   NOT NULL,
    ODCK_TYPE     smallint       NOT NULL,
    ODCK_DT       datetime       NULL,
    ODCK_EMP      nvarchar(20)   NULL,
    ODCK_TEXT     nvarchar(500)  NULL,
    ODCK_PASS_FG  bit            NULL
);
