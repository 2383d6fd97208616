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

        /// <summary>导入模块</summary>
        public int IMN_MODULE_ID { get; set; }

        /// <summary>上传时的原文件名</summary>
        public string IMN_ATTA_ORIG_NAME { get; set; }

        /// <summary>存档的文件名</summary>
        public string IMN_ATTA_FILENAME { get; set; }

        /// <summary>状态：1 完成，2 已撤消，3 因错误中止</summary>
        public int IMN_STATUS { get; set; }

        /// <summary>总笔数</summary>
        public int IMN_TOTAL_COUNT { get; set; }

        /// <summary>成功笔数</summary>
        public int IMN_SUCCESS_COUNT { get; set; }

        /// <summary>失败笔数</summary>
        public int IMN_FAIL_COUNT { get; set; }

        /// <summary>导入人</summary>
        public string IMR_CREATE_BY { get; set; }

        /// <summary>导入时间</summary>
        public System.DateTime IMR_CREATE_DT { get; set; }
    }
}
