-- System settings by number (read by SendMail_Crm and the settings screens):
-- 7 SMS switch, 9 last run of SendMail_Crm, 13 discount type, 14 customer follow-up cycle (days), 15 most customers per salesman, 26 customer status may change,
-- 21 recording folder, 22 recording keep (days), 24 seconds between two bulk mail recipients.
CREATE TABLE SYS_INFO (
    SYS_ID int NOT NULL PRIMARY KEY,
    SYS_NAME nvarchar(100) NULL,
    SYS_VALUE nvarchar(500) NULL
)
