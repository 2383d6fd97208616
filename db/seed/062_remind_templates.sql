-- 提醒消息模板 (SET_REMID_MSG)：ConstantEnum.MailTemplateLanguage 的每一类 (SS_Class_ID 为其值，40 起；1–37 为 SendMail_Crm 的各类，见 73_sendmail.sql)，名称、邮件与短信开关 (1 提醒，0 不提醒 (初始)，2 不支持)、
-- 主旨、内容与短信模板 (方括号内为各读取程序替换的栏位)；EmailNoteInfo 列出并修改开关；40–50 的邮件以 HTML 发出，内容以 <br/> 分行，51–68 的由 AuditRemind 以纯文本发出，内容的换行即字符串中的换行；
-- 其中 51、54、57、60、63、66 (各单据的提交人配置，AuditRemind 的类型 1 及 1–3 以外的类型) 在提交审核时发给第一节点的审核人、反审核时发给该节点及此前各节点的审核人 (反审核人除外) 与提交人、审核通过最后一关时发给提交人，故只说该单据的审核进度有更新、请查看
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 40, N'市场推广通知', 0, 2, N'[Company Name] 推广活动', N'尊敬的[Main contact name]：<br/>[Start Date]至[End Date]推广：[product information]。<br/>负责人 [Esc. Owner]，电话 [Telephone]<br/>[Company Name] [Send Date]', NULL WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 40)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 41, N'订单完成通知', 0, 2, N'订单已完成', N'[Employee Name]：<br/>客户[Customer Name]的订单[Order Number] ([Order Date]，业务员[Salesman]) 已完成。<br/>[Company Name] [Send Date]', NULL WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 41)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 42, N'订单完成通知 (免审核)', 0, 2, N'订单已完成', N'[Employee Name]：<br/>客户[Customer Name]的订单[Order Number] ([Order Date]，业务员[Salesman]) 已完成，无需审核。<br/>[Company Name] [Send Date]', NULL WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 42)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 43, N'订单待审核提醒 (订单复核)', 0, 2, N'订单待审核', N'[Employee Name]：<br/>客户[Customer Name]的订单[Order Number] ([Order Date]，业务员[Salesman]) 等待审核。<br/>[Company Name] [Send Date]', NULL WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 43)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 44, N'紧急订单提醒', 0, 2, N'紧急订单', N'[Employee Name]：<br/>客户[Customer Name]的紧急订单[Order Number] ([Order Date]，业务员[Salesman]) 请尽快处理，审核人[audit]。<br/>[Company Name] [Send Date]', NULL WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 44)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 45, N'未审核紧急订单提醒', 0, 2, N'未审核的紧急订单', N'[Employee Name]：<br/>客户[Customer Name]的紧急订单[Order Number] ([Order Date]，业务员[Salesman]) 尚未审核，审核人[audit]。<br/>[Company Name] [Send Date]', NULL WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 45)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 46, N'客户分配给员工', 0, 0, N'分配给您的客户', N'[Employee Name]：<br/>[Creator]把客户[Customer Name]分配给您，联系人[Contact Name]，电话[Contact Tel]，邮箱[Contact Email]。<br/>[Company Name] [Send Date]', N'[Company Name]：客户[Customer Name]已分配给您，联系人[Contact Name] [Contact Tel]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 46)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 47, N'通知联系人新负责人', 0, 0, N'您的[RelationDescr_CN]', N'尊敬的[Contact Name]：<br/>您的[RelationDescr_CN]是[Employee Name]，电话[Employee Tel]，邮箱[Employee Email]。<br/>[Company Name] [Send Date]', N'尊敬的[Contact Name]：您的[RelationDescr_CN]是[Employee Name]，电话[Employee Tel]。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 47)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 48, N'通知联系人负责人变更', 0, 0, N'您的[RelationDescr_CN]已变更', N'尊敬的[Contact Name]：<br/>您的[RelationDescr_CN]由[Old Name]改为[Employee Name]，电话[Employee Tel]，邮箱[Employee Email]。<br/>[Company Name] [Send Date]', N'尊敬的[Contact Name]：您的[RelationDescr_CN]由[Old Name]改为[Employee Name]，电话[Employee Tel]。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 48)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 49, N'负责人提醒', 0, 0, N'您负责的客户', N'[Employee Name]：<br/>[Creator]把客户[Customer Name]交给您负责，联系人[Contact Name]，电话[Contact Tel]，邮箱[Contact Email]。<br/>[Company Name] [Send Date]', N'客户[Customer Name]，联系人[Contact Name]，电话[Contact Tel]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 49)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 50, N'联系人提醒', 0, 0, N'您的[RelationDescr_CN]', N'尊敬的[Contact Name]：<br/>您的[RelationDescr_CN]是[Employee Name]，电话[Employee Tel]，邮箱[Employee Email]。<br/>[Company Name] [Send Date]', N'尊敬的[Contact Name]：您的[RelationDescr_CN]是[Employee Name]，电话[Employee Tel]。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 50)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 51, N'订单审核进度通知', 0, 0, N'订单审核进度有更新', N'[Employee Name]：
客户[Customer Name]的订单[Order Number] ([Order Date]，业务员[Salesman]) 的审核进度有更新，请查看。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的订单[Order Number] 的审核进度有更新，请查看。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 51)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 52, N'订单待审核提醒 (流程审批)', 0, 0, N'订单等待您审核', N'[Employee Name]：
客户[Customer Name]的订单[Order Number] ([Order Date]，业务员[Salesman]) 等待您审核。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的订单[Order Number] 等待您审核。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 52)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 53, N'订单审核退回通知', 0, 0, N'订单已被退回', N'[Employee Name]：
客户[Customer Name]的订单[Order Number] ([Order Date]，业务员[Salesman]) 已被退回。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的订单[Order Number] 已被退回。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 53)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 54, N'合同审核进度通知', 0, 0, N'合同审核进度有更新', N'[Employee Name]：
客户[Customer Name]的合同[Contract Number] ([Contract Date]，业务员[Salesman]) 的审核进度有更新，请查看。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的合同[Contract Number] 的审核进度有更新，请查看。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 54)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 55, N'合同待审核提醒', 0, 0, N'合同等待您审核', N'[Employee Name]：
客户[Customer Name]的合同[Contract Number] ([Contract Date]，业务员[Salesman]) 等待您审核。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的合同[Contract Number] 等待您审核。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 55)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 56, N'合同审核退回通知', 0, 0, N'合同已被退回', N'[Employee Name]：
客户[Customer Name]的合同[Contract Number] ([Contract Date]，业务员[Salesman]) 已被退回。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的合同[Contract Number] 已被退回。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 56)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 57, N'报价单审核进度通知', 0, 0, N'报价单审核进度有更新', N'[Employee Name]：
客户[Customer Name]的报价单[Quotation Number] ([Quotation Date]，业务员[Salesman]) 的审核进度有更新，请查看。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的报价单[Quotation Number] 的审核进度有更新，请查看。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 57)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 58, N'报价单待审核提醒', 0, 0, N'报价单等待您审核', N'[Employee Name]：
客户[Customer Name]的报价单[Quotation Number] ([Quotation Date]，业务员[Salesman]) 等待您审核。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的报价单[Quotation Number] 等待您审核。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 58)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 59, N'报价单审核退回通知', 0, 0, N'报价单已被退回', N'[Employee Name]：
客户[Customer Name]的报价单[Quotation Number] ([Quotation Date]，业务员[Salesman]) 已被退回。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的报价单[Quotation Number] 已被退回。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 59)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 60, N'费用审核进度通知', 0, 0, N'费用审核进度有更新', N'[Employee Name]：
费用[Fee Number] ([Fee Date]，业务员[Salesman]) 的审核进度有更新，请查看。
[Company Name] [Send Date]', N'[Employee Name]：费用[Fee Number] 的审核进度有更新，请查看。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 60)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 61, N'费用待审核提醒', 0, 0, N'费用等待您审核', N'[Employee Name]：
费用[Fee Number] ([Fee Date]，业务员[Salesman]) 等待您审核。
[Company Name] [Send Date]', N'[Employee Name]：费用[Fee Number] 等待您审核。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 61)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 62, N'费用审核退回通知', 0, 0, N'费用已被退回', N'[Employee Name]：
费用[Fee Number] ([Fee Date]，业务员[Salesman]) 已被退回。
[Company Name] [Send Date]', N'[Employee Name]：费用[Fee Number] 已被退回。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 62)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 63, N'外出审核进度通知', 0, 0, N'外出审核进度有更新', N'[Employee Name]：
客户[Customer Name]的外出[Out Number] ([Out Date]，业务员[Salesman]) 的审核进度有更新，请查看。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的外出[Out Number] 的审核进度有更新，请查看。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 63)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 64, N'外出待审核提醒', 0, 0, N'外出等待您审核', N'[Employee Name]：
客户[Customer Name]的外出[Out Number] ([Out Date]，业务员[Salesman]) 等待您审核。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的外出[Out Number] 等待您审核。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 64)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 65, N'外出审核退回通知', 0, 0, N'外出已被退回', N'[Employee Name]：
客户[Customer Name]的外出[Out Number] ([Out Date]，业务员[Salesman]) 已被退回。
[Company Name] [Send Date]', N'[Employee Name]：客户[Customer Name]的外出[Out Number] 已被退回。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 65)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 66, N'市场活动审核进度通知', 0, 0, N'市场活动审核进度有更新', N'[Employee Name]：
市场活动[Activity Number] ([Activity Subject]) 的审核进度有更新，请查看。
[Company Name] [Send Date]', N'[Employee Name]：市场活动[Activity Number] 的审核进度有更新，请查看。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 66)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 67, N'市场活动待审核提醒', 0, 0, N'市场活动等待您审核', N'[Employee Name]：
市场活动[Activity Number] ([Activity Subject]) 等待您审核。
[Company Name] [Send Date]', N'[Employee Name]：市场活动[Activity Number] 等待您审核。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 67)
INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) SELECT 68, N'市场活动审核退回通知', 0, 0, N'市场活动已被退回', N'[Employee Name]：
市场活动[Activity Number] ([Activity Subject]) 已被退回。
[Company Name] [Send Date]', N'[Employee Name]：市场活动[Activity Number] 已被退回。[Company Name]' WHERE NOT EXISTS (SELECT 1 FROM SET_REMID_MSG WHERE SS_Class_ID = 68)
