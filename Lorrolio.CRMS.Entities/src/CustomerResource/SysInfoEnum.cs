namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 系统设定编号 (SYS_INFO.SYS_ID)
    /// </summary>
    public static class SysInfoEnum
    {
        /// <summary>录音文件路径</summary>
        public const int RecordingPath = 30;
    }
}
