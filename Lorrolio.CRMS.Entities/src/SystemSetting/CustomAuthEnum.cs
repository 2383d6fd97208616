namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 客户数据权限范围：无 -> 自己 -> 相关 -> 全部 (数值越大范围越大)
    /// </summary>
    public enum CustomAuthEnum
    {
        None = 0,
        Own = 1,
        Re = 2,
        Or = 3
    }
}
