-- Attached files of any record (AT_TYPE says which; 11 stored bulk mail, AT_RELATION_KEY its Email_Key).
CREATE TABLE ATTACHMENT (
    AT_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AT_FILE_NAME nvarchar(200) NULL,
    AT_FILE_URL nvarchar(500) NULL,
    AT_RELATION_KEY nvarchar(50) NULL,
    AT_TYPE int NULL,
    AT_UPLOAD_BY nvarchar(18) NULL,
    AT_UPLOAD_DT datetime NULL,
    AT_STATUS int NULL
)
