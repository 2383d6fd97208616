-- 客户服务处理记录 (CustDealServiceData)：CDS_OBJECT_TYPE_CD 1 咨询 (CUST_CONSULTATION)，2 投诉 (CUST_COMPLAINTS)；
-- CDS_OBJECT_NO 为咨询/投诉编号，CDS_DEAL_FG 已处理
CREATE TABLE CUST_DEAL_SERVICE (
    CDS_KEY             int            NOT NULL PRIMARY KEY,
    CDS_CUST_KEY        nvarchar(20)   NULL,
    CDS_OBJECT_TYPE_CD  smallint       NOT NULL,
    CDS_OBJECT_NO       nvarchar(20)   NOT NULL,
    CDS_TITLE           nvarchar(200)  NULL,
    CDS_DEAL_CONTENT    nvarchar(2000) NULL,
    CDS_DEAL_DT         datetime       NULL,
    CDS_DEAL_EMP_NO     nvarchar(20)   NULL,
    CDS_DEAL_FG         bit            NOT NULL DEFAULT 0,
    CDS_EXECUTE_FG      bit            NOT NULL DEFAULT 0,
    CDS_EXECUTE_EMP_NO  nvarchar(20)   NULL,
    CDS_REMARK          nvarchar(500)  NULL,
    CDS_DEFAULT         nvarchar(50)   NULL,
    CDS_CREATE_BY       nvarchar(20)   NULL,
    CDS_CREATE_DT       datetime       NULL,
    CDS_LST_MAINT_BY    nvarchar(20)   NULL,
    CDS_LST_MAINT_DT    datetime       NULL,
    -- 处理时定下的执行：执行方式 (CDE_TYPE_CD)、预计执行日期、解决方案；执行后的日期、内容、结果与执行完毕标记
    CDE_TYPE_CD         smallint       NULL,
    CDE_EXEC_DT         datetime       NULL,
    CDE_SOLUTION        nvarchar(500)  NULL,
    CDE_DO_DT           datetime       NULL,
    CDE_CONTENT         nvarchar(500)  NULL,
    CDE_RESULT          nvarchar(255)  NULL,
    CDE_EXEC_STAT_FG    bit            NOT NULL DEFAULT 0
)
