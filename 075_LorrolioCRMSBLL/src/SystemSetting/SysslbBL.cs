namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SysslbBL (系统参数 SYSSLB)，成员同 Sysslb
    /// </summary>
    public class SysslbBL : Sysslb
    {
    }
}
