-- 知识库文档 (DocDA)：DOC_TYPE 为 CODE_DESCR 'Knowledge_CD' 的代码；DOC_SHARE_FG 1 为共享给所有员工，
-- 否则只有建立人看得到；附件在 ATTACHMENT (AT_TYPE 为 AttachmentType.KNOWLEDGE)
CREATE TABLE DOC (
    DOC_KEY           nvarchar(18)   NOT NULL PRIMARY KEY,
    DOC_TITLE         nvarchar(200)  NOT NULL,
    DOC_TYPE          int            NULL,
    DOC_KEYWORDS      nvarchar(500)  NULL,
    DOC_DESCR         nvarchar(4000) NULL,
    DOC_SOLUTION      nvarchar(4000) NULL,
    DOC_ANALYSE       nvarchar(4000) NULL,
    DOC_SHARE_FG      bit            NOT NULL DEFAULT 0,
    DOC_CREATE_BY     nvarchar(18)   NULL,
    DOC_CREATE_DT     datetime       NULL,
    DOC_LST_MAINT_BY  nvarchar(18)   NULL,
    DOC_LST_MAINT_DT  datetime       NULL
)
