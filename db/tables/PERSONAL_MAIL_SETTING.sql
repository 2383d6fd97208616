-- 员工个人的发信服务器 (PersonalMailSettingBL，SystemSetting/UserInfo)：一个员工一行
CREATE TABLE PERSONAL_MAIL_SETTING (
    EMP_EMP_NO nvarchar(20) NOT NULL PRIMARY KEY,
    DISPLAYNAME nvarchar(100) NULL,
    HOST nvarchar(100) NULL,
    PORT int NULL,
    LOGIN nvarchar(100) NULL,
    PASSOWORD nvarchar(100) NULL,
    REPLYADDRESS nvarchar(100) NULL
)
