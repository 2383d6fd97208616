-- 订单明细 (旧版 OrderDA、ContractDA；PrintOrder、PrintContract)：ODIT_DIS 折扣 (乘数)，ODIT_STOT 小计
CREATE TABLE ORDERITEM (
    ODIT_NO       nvarchar(18)  NOT NULL,
    ODIT_SEQ      int           NOT NULL,
    ODIT_QUOT_NO  nvarchar(18)  NULL,
    ODIT_SKNO     nvarchar(18)  NULL,
    ODIT_SKNAME   nvarchar(60)  NULL,
    ODIT_SPEC     nvarchar(60)  NULL,
    ODIT_PRICE    money         NULL,
    ODIT_UNIT     nvarchar(20)  NULL,
    ODIT_QTY      int           NULL,
    ODIT_UNIT_FG  bit           NULL,
    ODIT_DIS      float         NULL,
    ODIT_STOT     money         NULL,
    PRIMARY KEY (ODIT_NO, ODIT_SEQ)
)
