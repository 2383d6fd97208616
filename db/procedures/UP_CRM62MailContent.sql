-- The rows SendMail_Crm builds reminder mail (@who 0,1,2,4,9,12,13,16) and SMS
-- (@who 3,5,6,7,8,10,11,14,15,17) from, for the day @CurrentDT (midnight).
-- A reminder is due when its date falls within the days ahead set for its reminder type in
-- SETREMID (SR_BEF_DAY, 0 = that day only); memos and activities when their REMIND time has come.
-- Rows already sent are left out: SYS_REMIND keeps a row per reminder type and key
-- (RMD_CUST_KEY, with RMD_EMP_ID for notices to employees) with RMD_RECEIVED_FG for mail and
-- RMD_RECEIVED_SMS_FG for SMS. Reminder types: 1 contact birthday, 2 payment (customer),
-- 3 payment (salesman), 12 appointment, 13 memo, 14 contact cycle, 15 birthday notice to the
-- salesman, 17 order product service (salesman), 18 (customer), 19 activity.
CREATE PROCEDURE UP_CRM62MailContent
    @who int,
    @CurrentDT datetime
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @type int
    DECLARE @sms bit
    DECLARE @bef int
    DECLARE @until datetime

    SET @type = CASE
        WHEN @who IN (0, 6) THEN 1
        WHEN @who IN (1, 7) THEN 2
        WHEN @who IN (2, 8) THEN 3
        WHEN @who IN (4, 5) THEN 12
        WHEN @who IN (9, 10) THEN 13
        WHEN @who = 11 THEN 14
        WHEN @who = 3 THEN 15
        WHEN @who IN (12, 14) THEN 17
        WHEN @who IN (13, 15) THEN 18
        WHEN @who IN (16, 17) THEN 19
        ELSE 0 END
    SET @sms = CASE WHEN @who IN (3, 5, 6, 7, 8, 10, 11, 14, 15, 17) THEN 1 ELSE 0 END
    SET @bef = ISNULL((SELECT TOP 1 SR_BEF_DAY FROM SETREMID WHERE SR_TYPE = @type), 0)
    SET @until = DATEADD(day, @bef + 1, @CurrentDT)

    -- contact birthdays: mail (0) / SMS (6) to the contact
    IF @who IN (0, 6)
        SELECT c.CCM_KEY, c.CCM_NAME, c.CCM_EMAIL, c.CCM_ACCEPT_EMAIL, c.CCM_MOBILE_PHONE, c.CCM_ACCEPT_SMS
        FROM CUST_CONTACTMAN c
        WHERE ISNULL(c.CCM_DEL_FG, 0) = 0 AND c.CCM_DOB IS NOT NULL
          AND ((DATEADD(year, DATEDIFF(year, c.CCM_DOB, @CurrentDT), c.CCM_DOB) >= @CurrentDT
                AND DATEADD(year, DATEDIFF(year, c.CCM_DOB, @CurrentDT), c.CCM_DOB) < @until)
            OR (DATEADD(year, DATEDIFF(year, c.CCM_DOB, @CurrentDT) + 1, c.CCM_DOB) >= @CurrentDT
                AND DATEADD(year, DATEDIFF(year, c.CCM_DOB, @CurrentDT) + 1, c.CCM_DOB) < @until))
          AND NOT EXISTS (SELECT 1 FROM SYS_REMIND r WHERE r.RMD_TYPE = @type AND r.RMD_CUST_KEY = c.CCM_KEY
                          AND ((@sms = 0 AND r.RMD_RECEIVED_FG = 1) OR (@sms = 1 AND r.RMD_RECEIVED_SMS_FG = 1)))

    -- contact birthdays: SMS notice to the customer's salesman
    IF @who = 3
        SELECT c.CCM_KEY, c.CCM_NAME, u.CUS_NM_LINE, e.EMP_EMP_NO, e.EMP_NAME, e.EMP_MOBILE_PHONE_NO
        FROM CUST_CONTACTMAN c
        INNER JOIN CUST u ON u.CUST_KEY = c.CCM_CUST_KEY
        INNER JOIN EMPLOYEE e ON e.EMP_EMP_NO = u.CUS_EMP_ID
        WHERE ISNULL(c.CCM_DEL_FG, 0) = 0 AND c.CCM_DOB IS NOT NULL
          AND ((DATEADD(year, DATEDIFF(year, c.CCM_DOB, @CurrentDT), c.CCM_DOB) >= @CurrentDT
                AND DATEADD(year, DATEDIFF(year, c.CCM_DOB, @CurrentDT), c.CCM_DOB) < @until)
            OR (DATEADD(year, DATEDIFF(year, c.CCM_DOB, @CurrentDT) + 1, c.CCM_DOB) >= @CurrentDT
                AND DATEADD(year, DATEDIFF(year, c.CCM_DOB, @CurrentDT) + 1, c.CCM_DOB) < @until))
          AND NOT EXISTS (SELECT 1 FROM SYS_REMIND r WHERE r.RMD_TYPE = @type AND r.RMD_CUST_KEY = c.CCM_KEY
                          AND r.RMD_EMP_ID = e.EMP_EMP_NO AND r.RMD_RECEIVED_SMS_FG = 1)

    -- appointments: mail (4) / SMS (5) to the employee who made them
    IF @who IN (4, 5)
        SELECT a.SA_KEY, a.SA_CONTACT_DT, u.CUS_NM_LINE, c.CCM_NAME, c.CCM_TEL,
               e.EMP_EMP_NO, e.EMP_NAME, e.EMP_EMAIL, e.EMP_MOBILE_PHONE_NO
        FROM SALES_APPOINTMENT a
        INNER JOIN EMPLOYEE e ON e.EMP_EMP_NO = a.SA_EMP_NO
        LEFT JOIN CUST u ON u.CUST_KEY = a.SA_CUST_KEY
        LEFT JOIN CUST_CONTACTMAN c ON c.CCM_KEY = a.SA_CCM_KEY
        WHERE ISNULL(a.SA_STATUS, 0) = 0
          AND a.SA_CONTACT_DT >= @CurrentDT AND a.SA_CONTACT_DT < @until
          AND NOT EXISTS (SELECT 1 FROM SYS_REMIND r WHERE r.RMD_TYPE = @type AND r.RMD_CUST_KEY = a.SA_KEY
                          AND ((@sms = 0 AND r.RMD_RECEIVED_FG = 1) OR (@sms = 1 AND r.RMD_RECEIVED_SMS_FG = 1)))

    -- contract payments due: to the customer's main contact (1 mail, 7 SMS) and to the
    -- contract's salesman (2 mail, 8 SMS); one row per contract with the number and sum of the items due
    IF @who IN (1, 2, 7, 8)
        SELECT p.SCP_SC_NO AS scp_sc_no, COUNT(*) AS cnt, SUM(p.SCP_PAY_AMT) AS SCP_PAY_AMT,
               MAX(u.CUS_NM_LINE) AS so_cust_name,
               MAX(c.CCM_NAME) AS CCM_NAME, MAX(c.CCM_EMAIL) AS CCM_EMAIL, MAX(c.CCM_ACCEPT_EMAIL) AS CCM_ACCEPT_EMAIL,
               MAX(c.CCM_MOBILE_PHONE) AS CCM_MOBILE_PHONE, MAX(c.CCM_ACCEPT_SMS) AS CCM_ACCEPT_SMS,
               MAX(e.EMP_EMP_NO) AS EMP_EMP_NO, MAX(e.EMP_NAME) AS EMP_NAME, MAX(e.EMP_EMAIL) AS emp_email,
               MAX(e.EMP_MOBILE_PHONE_NO) AS EMP_MOBILE_PHONE_NO
        FROM SALES_CONT_PAY p
        INNER JOIN SALES_CONTRACT s ON s.SC_NO = p.SCP_SC_NO
        LEFT JOIN CUST u ON u.CUST_KEY = s.SC_CUST_KEY
        LEFT JOIN CUST_CONTACTMAN c ON c.CCM_KEY = (SELECT TOP 1 m.CCM_KEY FROM CUST_CONTACTMAN m
                                                    WHERE m.CCM_CUST_KEY = s.SC_CUST_KEY AND ISNULL(m.CCM_DEL_FG, 0) = 0
                                                    ORDER BY m.CCM_CHIEFLY_FG DESC, m.CCM_KEY)
        LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = u.CUS_EMP_ID
        WHERE p.SCP_PAY_DT >= @CurrentDT AND p.SCP_PAY_DT < @until
          AND NOT EXISTS (SELECT 1 FROM SYS_REMIND r WHERE r.RMD_TYPE = @type AND r.RMD_CUST_KEY = p.SCP_SC_NO
                          AND ((@sms = 0 AND r.RMD_RECEIVED_FG = 1) OR (@sms = 1 AND r.RMD_RECEIVED_SMS_FG = 1)))
        GROUP BY p.SCP_SC_NO

    -- memos whose remind time has come: mail (9) / SMS (10) to the employee who wrote them
    IF @who IN (9, 10)
        SELECT m.MEMO_KEY, m.MEMO_TITLE, m.MEMO_DT, m.MEMO_CONTENT,
               e.EMP_EMP_NO, e.EMP_NAME, e.EMP_EMAIL, e.EMP_MOBILE_PHONE_NO
        FROM MEMO m
        INNER JOIN EMPLOYEE e ON e.EMP_EMP_NO = m.MEMO_CREATE_BY
        WHERE m.MEMO_REMIND_FG = 1 AND m.MEMO_DT >= @CurrentDT
          AND EXISTS (SELECT 1 FROM REMIND t WHERE t.RMD_RELATE_TYP_CD = 2 AND t.RMD_RELATE_KEY = m.MEMO_KEY
                      AND t.RMD_RMIND_TIME < @until)
          AND NOT EXISTS (SELECT 1 FROM SYS_REMIND r WHERE r.RMD_TYPE = @type AND r.RMD_CUST_KEY = m.MEMO_KEY
                          AND ((@sms = 0 AND r.RMD_RECEIVED_FG = 1) OR (@sms = 1 AND r.RMD_RECEIVED_SMS_FG = 1)))

    -- customers due for contact by their contact cycle (CUS_CON_CYC_CD 1 day, 2 three days,
    -- 3 a week, 4 a month, 5 three months since the last activity): SMS to the salesman
    IF @who = 11
        SELECT u.CUST_KEY, u.CUS_NM_LINE, c.CCM_NAME, c.CCM_TEL, e.EMP_EMP_NO, e.EMP_NAME, e.EMP_MOBILE_PHONE_NO
        FROM CUST u
        INNER JOIN EMPLOYEE e ON e.EMP_EMP_NO = u.CUS_EMP_ID
        LEFT JOIN CUST_CONTACTMAN c ON c.CCM_KEY = (SELECT TOP 1 m.CCM_KEY FROM CUST_CONTACTMAN m
                                                    WHERE m.CCM_CUST_KEY = u.CUST_KEY AND ISNULL(m.CCM_DEL_FG, 0) = 0
                                                    ORDER BY m.CCM_CHIEFLY_FG DESC, m.CCM_KEY)
        WHERE u.CUS_CON_CYC_CD BETWEEN 1 AND 5
          AND CASE u.CUS_CON_CYC_CD
                WHEN 1 THEN DATEADD(day, 1, ISNULL(u.CUS_LST_ACTIVITY_DT, u.CUS_CREATE_DT))
                WHEN 2 THEN DATEADD(day, 3, ISNULL(u.CUS_LST_ACTIVITY_DT, u.CUS_CREATE_DT))
                WHEN 3 THEN DATEADD(day, 7, ISNULL(u.CUS_LST_ACTIVITY_DT, u.CUS_CREATE_DT))
                WHEN 4 THEN DATEADD(month, 1, ISNULL(u.CUS_LST_ACTIVITY_DT, u.CUS_CREATE_DT))
                ELSE DATEADD(month, 3, ISNULL(u.CUS_LST_ACTIVITY_DT, u.CUS_CREATE_DT)) END < @until
          AND NOT EXISTS (SELECT 1 FROM SYS_REMIND r WHERE r.RMD_TYPE = @type AND r.RMD_CUST_KEY = u.CUST_KEY
                          AND r.RMD_RECEIVED_SMS_FG = 1)

    -- service of products in carried-out orders (SO_ORDER_STATUS 8) ending: to the salesman
    -- (12 mail, 14 SMS) and to the customer's main contact (13 mail, 15 SMS)
    IF @who IN (12, 13, 14, 15)
        SELECT d.SOD_KEY, o.SO_ORDER_NO, o.SO_CUST_NAME, o.SO_SALES_NAME AS SO_Sales_Name, d.SOD_PROD_NO AS PROD_PROD_NO,
               d.SOD_PROD_NAME, d.SOD_PROD_SD, d.SOD_PROD_ED,
               e.EMP_EMP_NO, e.EMP_NAME, e.EMP_EMAIL, e.EMP_MOBILE_PHONE_NO,
               c.CCM_NAME, c.CCM_EMAIL, c.CCM_ACCEPT_EMAIL, c.CCM_MOBILE_PHONE, c.CCM_ACCEPT_SMS
        FROM SALES_ORDER_DETAIL d
        INNER JOIN SALES_ORDER o ON o.SO_ORDER_NO = d.SOD_ORDER_NO
        LEFT JOIN EMPLOYEE e ON e.EMP_EMP_NO = o.SO_SALES_NO
        LEFT JOIN CUST_CONTACTMAN c ON c.CCM_KEY = (SELECT TOP 1 m.CCM_KEY FROM CUST_CONTACTMAN m
                                                    WHERE m.CCM_CUST_KEY = o.SO_CUST_KEY AND ISNULL(m.CCM_DEL_FG, 0) = 0
                                                    ORDER BY m.CCM_CHIEFLY_FG DESC, m.CCM_KEY)
        WHERE o.SO_ORDER_STATUS = 8
          AND d.SOD_PROD_ED >= @CurrentDT AND d.SOD_PROD_ED < @until
          AND NOT EXISTS (SELECT 1 FROM SYS_REMIND r WHERE r.RMD_TYPE = @type AND r.RMD_CUST_KEY = CONVERT(nvarchar(18), d.SOD_KEY)
                          AND ((@sms = 0 AND r.RMD_RECEIVED_FG = 1) OR (@sms = 1 AND r.RMD_RECEIVED_SMS_FG = 1)))

    -- activities whose remind time has come: mail (16) / SMS (17) to the employee it is assigned
    -- to and the employees chosen for it
    IF @who IN (16, 17)
        SELECT a.ACT_KEY, a.ACT_SUBJECT, e.EMP_EMP_NO, e.EMP_NAME, e.EMP_EMAIL, e.EMP_MOBILE_PHONE_NO
        FROM ACTIVITY a
        INNER JOIN EMPLOYEE e ON e.EMP_EMP_NO = a.ACT_ASSIGN_TO
             OR EXISTS (SELECT 1 FROM MULTI_SELECT s WHERE s.MS_RALATION_CLASS = 'Activity'
                        AND s.MS_RALATION_KEY = a.ACT_KEY AND s.MS_SELECT_KEY = e.EMP_EMP_NO)
        WHERE ISNULL(a.ACT_REMIND_FG, 0) = 1 AND ISNULL(a.ACT_STATUS, 0) <> 2
          AND EXISTS (SELECT 1 FROM REMIND t WHERE t.RMD_RELATE_TYP_CD = 1 AND t.RMD_RELATE_KEY = a.ACT_KEY
                      AND t.RMD_RMIND_TIME < @until)
          AND NOT EXISTS (SELECT 1 FROM SYS_REMIND r WHERE r.RMD_TYPE = @type AND r.RMD_CUST_KEY = a.ACT_KEY
                          AND r.RMD_EMP_ID = e.EMP_EMP_NO
                          AND ((@sms = 0 AND r.RMD_RECEIVED_FG = 1) OR (@sms = 1 AND r.RMD_RECEIVED_SMS_FG = 1)))
END
