namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 ImportMain (客户导入批次 Import_Main)
    /// </summary>
    public class ImportMain
    {
        /// <summary>批次号</summary>
        public int IMN_MAINID { get; set; }

        /// <summary>导入日志 (出错的行)</summary>
        public string IMN_REMARK { get; set; }
    }
}
