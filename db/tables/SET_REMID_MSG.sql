-- Reminder message templates by class (Enums.MailTemplateLanguage), with their mail and SMS switches.
CREATE TABLE SET_REMID_MSG (
    SS_Class_ID smallint NOT NULL PRIMARY KEY,
    SS_Class_Name nvarchar(100) NULL,
    SS_SMS_FG int NULL,
    SS_Mail_FG int NULL,
    SS_Content_Edit_FG int NULL,
    SS_SMS_Content nvarchar(1000) NULL,
    SS_SMS_Templet nvarchar(1000) NULL,
    SS_SMS_Config nvarchar(1000) NULL,
    SS_Mail_Subject nvarchar(200) NULL,
    SS_Mail_SubjectTemplet nvarchar(200) NULL,
    SS_Mail_SubjectConfig nvarchar(200) NULL,
    SS_Mail_BodyContent nvarchar(max) NULL,
    SS_Mail_BodyTemplet nvarchar(max) NULL,
    SS_Mail_BodyConfig nvarchar(max) NULL
)
