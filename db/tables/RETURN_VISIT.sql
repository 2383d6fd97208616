-- 咨询、投诉的处理与回访记录 (ReturnVisit)：REV_TYPE 1 咨询、2 投诉，REV_ADV_CLP_KEY 其编号；REV_RESULT_TYPE 处理方式 (COMP_PROCESS_TYPE：1 处理，2 回访，3 产品更换)
CREATE TABLE RETURN_VISIT (
    REV_ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    REV_ADV_CLP_KEY  nvarchar(20)   NULL,
    REV_TYPE         int            NULL,
    REV_DEALWITH_DT  datetime       NULL,
    REV_DEALWITH_BY  nvarchar(20)   NULL,
    REV_RESULT       nvarchar(1000) NULL,
    REV_RESULT_TYPE  int            NULL,
    REV_CUST_SATIS   int            NULL,
    REV_NEXT_ACTION  int            NULL,
    REV_WAIT_EMP_NO  nvarchar(20)   NULL,
    REV_COMPLETE_FG  bit            NOT NULL DEFAULT 0,
    REV_CREAT_DT     datetime       NULL
)
