namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 查询结果 (IsExistsSetting returns 1 when an enabled setting exists, 0 when none).
    /// </summary>
    public static class SqlResult
    {
        public const int Success = 1;
    }
}
