using System;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SMSSettingBL (短信与邮件的设定、群发邮件的存储)；设定值为 SYS_ID = (int)ConstantEnum.SysConfig 的系统参数
    /// </summary>
    public class SMSSettingBL
    {
        private readonly SMSSettingDA dal = new SMSSettingDA();

        /// <summary>
        /// 邮件的提醒方式 (系统参数 ConstantEnum.SysConfig.CRMConfig_AlertType_Email)：0 (未设时) 不接收群发的联系人不能选，1 可选但先提示
        /// </summary>
        public int GetAlertType_Email()
        {
            return Method.FixToInt(GetSysConfigValue(ConstantEnum.SysConfig.CRMConfig_AlertType_Email));
        }

        /// <summary>
        /// 设定值，未设时为空串
        /// </summary>
        public string GetSysConfigValue(ConstantEnum.SysConfig config)
        {
            SysInfo info = new SysInfoBL().Select((int)config);
            return info == null || info.Sys_Value == null ? string.Empty : info.Sys_Value;
        }

        /// <summary>
        /// 数量上限 (如一次群发的收件人数)，未设时为 0
        /// </summary>
        public int GetMaximum(ConstantEnum.SysConfig config)
        {
            return Method.FixToInt(GetSysConfigValue(config));
        }

        /// <summary>
        /// 存储群发 (交 SendMail_Crm 发送) 是收费的服务：只在已注册的版本可用
        /// </summary>
        public bool IsServiceNormal()
        {
            return RegisterClientBll.ConfigInfo.IsRegister;
        }

        /// <summary>
        /// 存一封群发邮件 (Email，SendMail_Crm 在 Email_Send_Time 之后逐个收件人发出)；sendTime 为 DateTime.MinValue 时立即发；返回其编号
        /// </summary>
        public int StoreMail(string subject, string body, string attachs, string from, string empNo, DateTime sendTime)
        {
            return dal.StoreMail(subject, body, attachs, from, empNo, sendTime == DateTime.MinValue ? DateTime.Now : sendTime);
        }

        /// <summary>
        /// 把联系人 (其邮箱) 加为群发邮件的收件人
        /// </summary>
        public void StorMail_Person(string emailKey, string contactKey)
        {
            dal.StoreMailPerson(Method.FixToInt(emailKey), contactKey);
        }

        /// <summary>
        /// 有启用的短信帐号设定 (SMS_SETTING) 时返回 SqlResult.Success (1)，否则 0
        /// </summary>
        public int IsExistsSetting()
        {
            return dal.ExistsEnabledSetting() ? SqlResult.Success : 0;
        }

        /// <summary>
        /// 短信帐号设定 (SMS_LOGINID, SMS_LOGINPWD, SMS_TYPE, SMS_ENABLE)；读完须关闭
        /// </summary>
        public System.Data.SqlClient.SqlDataReader GetSetting()
        {
            return dal.GetSetting();
        }
    
        /// <summary>
        /// 短信的提醒方式 (系统参数 ConstantEnum.SysConfig.CRMConfig_AlertType_SMS)，同 GetAlertType_Email
        /// </summary>
        public int GetAlertType_SMS()
        {
            return Method.FixToInt(GetSysConfigValue(ConstantEnum.SysConfig.CRMConfig_AlertType_SMS));
        }

        /// <summary>
        /// 保存短信帐号 (SMS_SETTING)
        /// </summary>
        public bool AddOrUpdate(string loginId, string pwd, ConstantEnum.SmsType type, int length, string split)
        {
            return dal.AddOrUpdate(loginId, pwd, (int)type, length, split);
        }
        /// <summary>
        /// 改系统设定 (SYS_INFO) 的值
        /// </summary>
        public void UpdateSysValue(int sysId, string value)
        {
            new SysInfoBL().Update(sysId, value);
        }

        /// <summary>
        /// 短信是否按 70 字一条拆开 (appSettings SwitchSMScontent："on" 拆开)
        /// </summary>
        public string getSwitchSMScontent()
        {
            return System.Configuration.ConfigurationManager.AppSettings["SwitchSMScontent"];
        }
        /// <summary>
        /// 发给员工的客户短信：负责人提醒的短信模板 (SetRemidMsg) 填上客户名称、联系人、地址、电话与邮箱
        /// </summary>
        public string GetSMStemplate(string custName, string contactName, string address, string tel, string email)
        {
            SetRemidMsg msg = new SetRemidMsgBL().GetMsgModel(ConstantEnum.MailTemplateLanguage.OTHERLANGUAGE_NO);
            if (msg == null || msg.SS_SMS_Templet == null)
            {
                return string.Empty;
            }
            return msg.SS_SMS_Templet.Replace("[Customer Name]", custName).Replace("[Contact Name]", contactName)
                .Replace("[Customer Address]", address).Replace("[Contact Tel]", tel).Replace("[Contact Email]", email);
        }

}
}
