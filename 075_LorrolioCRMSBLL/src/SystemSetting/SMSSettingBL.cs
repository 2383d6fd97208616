using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SMSSettingBL (短信与邮件的设定)
    /// </summary>
    public class SMSSettingBL
    {
        /// <summary>
        /// 邮件的提醒方式 (系统参数 ConstantEnum.SysConfig.CRMConfig_AlertType_Email)：0 (未设时) 不接收群发的联系人不能选，1 可选但先提示
        /// </summary>
        public int GetAlertType_Email()
        {
            SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysConfig.CRMConfig_AlertType_Email);
            return info == null ? 0 : Method.FixToInt(info.Sys_Value);
        }
    }
}
