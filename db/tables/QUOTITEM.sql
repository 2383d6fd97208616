-- 报价单明细 (旧版 QuotationDA、QuotitemData；PrintQuot)：QUIT_PAYMODE/QUIT_PAYTERM 付款方式/条件
-- (CODE_DESCR PAYMODE/PAYTERM)，QUIT_STOT 小计
CREATE TABLE QUOTITEM (
    QUIT_NO       nvarchar(50)   NOT NULL,
    QUIT_SEQ      int            NOT NULL,
    QUIT_SKNO     nvarchar(18)   NULL,
    QUIT_SKNAME   nvarchar(60)   NULL,
    QUIT_SPEC     nvarchar(60)   NULL,
    QUIT_PRICE    money          NULL,
    QUIT_UNIT     nvarchar(20)   NULL,
    QUIT_QTY      float          NULL,
    QUIT_UNIT_FG  bit            NULL,
    QUIT_DIS      smallint       NULL,
    QUIT_STOT     money          NULL,
    QUIT_REMARK   nvarchar(500)  NULL,
    QUIT_PAYMODE  smallint       NULL,
    QUIT_PAYTERM  smallint       NULL,
    QUIT_WHSE     nvarchar(50)   NULL,
    QUIT_DEFUALT  nvarchar(50)   NULL,
    PRIMARY KEY (QUIT_NO, QUIT_SEQ)
)
