-- 群发的接收人 (EmailBLL：CustomerService/MailReceiverList、SMSReceiverList)：每个员工的接收人，RCV_TYPE 1 邮件、2 短信；
-- RCV_ADDRESS 为邮件地址或手机号，RCV_ACCEPT_TYPE 为是否接收 (逗号分隔)
CREATE TABLE RECEIVER (
    RCV_KEY          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RCV_EMP_NO       nvarchar(20)  NOT NULL,
    RCV_CUST_KEY     nvarchar(18)  NOT NULL,
    RCV_CUST_NAME    nvarchar(200) NULL,
    RCV_CCM_KEY      nvarchar(18)  NOT NULL,
    RCV_CCM_NAME     nvarchar(100) NULL,
    RCV_TYPE         int           NOT NULL,
    RCV_ADDRESS      nvarchar(200) NULL,
    RCV_ACCEPT_TYPE  nvarchar(20)  NULL,
    RCV_REMARK       nvarchar(200) NULL,
    RCV_CREATE_DT    datetime      NULL
)
