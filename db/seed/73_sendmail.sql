-- SendMail_Crm (073): its last-run mark and the seconds between two recipients of a stored bulk mail.
INSERT INTO SYS_INFO (SYS_ID, SYS_VALUE) VALUES (9, NULL)
INSERT INTO SYS_INFO (SYS_ID, SYS_VALUE) VALUES (24, '30')
