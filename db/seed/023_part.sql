-- 023: the name types a customer's name is shown under on the detail controls (CustomerDA.GetCustName joins the
-- customer's CUS_NM_TYP_CD, 0 where none is set): CN_CUS_NM_TYP_CD of a person, CN_CUS_NM_TYP_CD2 of a business.
INSERT INTO CODE_DESCR (CDE_INT_TYP_CD, CDE_CODE, CDE_CODE_NUM, CDE_CODE_DESCR) SELECT N'CN_CUS_NM_TYP_CD', N'0', 0, N'本名' WHERE NOT EXISTS (SELECT 1 FROM CODE_DESCR WHERE CDE_INT_TYP_CD = N'CN_CUS_NM_TYP_CD' AND CDE_CODE = N'0')
INSERT INTO CODE_DESCR (CDE_INT_TYP_CD, CDE_CODE, CDE_CODE_NUM, CDE_CODE_DESCR) SELECT N'CN_CUS_NM_TYP_CD2', N'0', 0, N'法定名称' WHERE NOT EXISTS (SELECT 1 FROM CODE_DESCR WHERE CDE_INT_TYP_CD = N'CN_CUS_NM_TYP_CD2' AND CDE_CODE = N'0')
-- The reminder switches CustomerCustBusinessInfo's save reads (SysRemind.GenerateRemindMessage; SetRemidDA.GetModel gives
-- null for a type with no row): founding date (CustomerBirthday = 0), anniversary (ImportantAlert = 5), contact cycle (CircleAlertMessage = 6);
-- their reminders (RMD_KEY the customer's key) open the customer (RemindMsgList's 打开 through RemindMsgRedirector).
INSERT INTO SETREMID (SR_ID, SR_TYPE, SR_FG, SR_BEF_DAY, SR_URL) SELECT 2301, 0, 1, 0, N'~/CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}' WHERE NOT EXISTS (SELECT 1 FROM SETREMID WHERE SR_ID = 2301 OR SR_TYPE = 0)
INSERT INTO SETREMID (SR_ID, SR_TYPE, SR_FG, SR_BEF_DAY, SR_URL) SELECT 2302, 5, 1, 0, N'~/CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}' WHERE NOT EXISTS (SELECT 1 FROM SETREMID WHERE SR_ID = 2302 OR SR_TYPE = 5)
INSERT INTO SETREMID (SR_ID, SR_TYPE, SR_FG, SR_BEF_DAY, SR_URL) SELECT 2303, 6, 1, 0, N'~/CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}' WHERE NOT EXISTS (SELECT 1 FROM SETREMID WHERE SR_ID = 2303 OR SR_TYPE = 6)
