-- SendMail_Crm: its last-run mark and the seconds between two recipients of a stored bulk mail.
INSERT INTO SYS_INFO (SYS_ID, SYS_VALUE) VALUES (9, NULL)
INSERT INTO SYS_INFO (SYS_ID, SYS_VALUE) VALUES (24, '30')
-- 其提醒消息模板 (SET_REMID_MSG，SS_Class_ID 为 Enums.MailTemplateLanguage 之值)：RemaidMail 的 mailFunc / SMSFunc 读取的各类，
-- 主旨、内容与短信中的方括号栏位为该类所替换者；开关 0 (初始)，2 为该类不发的通道 (15 的短信随 1 的短信开关)；邮件以纯文本发出，内容的换行即字符串中的换行
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 1, N'客户生日关怀', 0, 0, N'[Contact Name]，生日快乐', N'尊敬的[Contact Name]：
祝您生日快乐！
[Company Name] [Send Date]', N'尊敬的[Contact Name]：祝您生日快乐！[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 1)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 7, N'收款通知客户', 0, 0, N'[Company Name] 收款通知', N'尊敬的[Contact Name]：
已收到您[Pay Items]笔付款，共[Amount]，谢谢！
[Company Name] [Send Date]', N'尊敬的[Contact Name]：已收到您[Pay Items]笔付款，共[Amount]，谢谢！[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 7)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 8, N'收款通知业务员', 0, 0, N'[Customer Name] 的付款已收到', N'[Employee Name]：
客户[Customer Name]的[Pay Items]笔付款已收到，共[Amount]。
[Company Name] [Send Date]', N'客户[Customer Name]的[Pay Items]笔付款已收到，共[Amount]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 8)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 12, N'客户约会提醒', 0, 0, N'[Company Name] 客户约会提醒', N'[Employee Name]：
您与客户[Customer Name]的联系人[Contact Name] (电话[Contact Tel]) 约在[Time]。
[Company Name] [Send Date]', N'约会：[Time] 客户[Customer Name]，联系人[Contact Name] [Contact Tel]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 12)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 13, N'备忘录提醒', 0, 0, N'备忘录：[Title]', N'[Employee Name]：
备忘录“[Title]”，时间[Time]：
[Content]
[Company Name] [Send Date]', N'备忘录：[Title] [Time]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 13)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 14, N'客户联系周期提醒', 2, 0, NULL, NULL, N'请联系客户[Customer Name]：[Contact Name] [Contact Tel]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 14)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 15, N'客户生日通知业务员 (随客户生日关怀的短信开关)', 2, 2, NULL, NULL, N'今天是客户[Customer Name]的联系人[Contact Name]的生日' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 15)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 17, N'签单产品服务到期通知业务员', 0, 0, N'订单[Order No]的产品服务提醒', N'[Salesman]：
客户[Customer Name]的订单[Order Number]中产品[Product Number] [Product Name]的服务期为[Service StartDate]至[Service EndDate]。
[Company Name] [Send Date]', N'客户[Cust Name]的订单[Order Number]的产品服务即将到期' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 17)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 18, N'签单产品服务到期通知客户', 0, 0, N'订单[Order No]的产品服务提醒', N'尊敬的[Contact Name]：
您购买的[Product Name]的服务期为[Service StartDate]至[Service EndDate]。
[Company Name] [Send Date]', N'尊敬的[Contact Name]：您购买的[Product Name]的服务即将到期。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 18)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 37, N'活动提醒', 0, 0, N'活动[ActivityNo]提醒', N'[Employee Name]：
活动[ActivityNo] ([ActivitySubject]) 即将开始。
[Company Name] [Send Date]', N'活动提醒：[ActivitySubject]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 37)
