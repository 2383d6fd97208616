-- 附件 (AttachmentBl, OutlookManager)
CREATE TABLE ATTACHMENT (
    AT_ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AT_FILE_NAME     nvarchar(300) NOT NULL,
    AT_FILE_URL      nvarchar(500) NULL,
    AT_RELATION_KEY  nvarchar(50)  NULL,
    AT_TYPE          int           NOT NULL,
    AT_STATUS        int           NOT NULL DEFAULT 0,
    AT_UPLOAD_BY     nvarchar(20)  NULL,
    AT_UPLOAD_DT     datetime      NOT NULL DEFAULT GETDATE()
)
