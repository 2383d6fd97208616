-- 061 销售：上级意见 (ActivityOpinion)、机会流失 (LostReason)、需求、销售目标、任务计划、接触记录、相关活动、机会选择：
-- 菜单 (6140-6169，销售模块 3 之下)、字典与画面所显示的字串
INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'SalesOppor_LostFailed', 2052, N'设为流失失败！' WHERE NOT EXISTS (SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'SalesOppor_LostFailed' AND Lan_ID = 2052)
