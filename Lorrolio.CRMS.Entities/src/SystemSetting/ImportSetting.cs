using System.Collections.Generic;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 客户导入的设置 (ImportConfig 填写，存于 Session["modelIS"]，ImportMapped 读取)
    /// </summary>
    public class ImportSetting
    {
        private readonly List<RepeatItem> listRepeatItem = new List<RepeatItem>();

        /// <summary>上传时的原文件名</summary>
        public string OrgiFile { get; set; }

        /// <summary>存于 UploadFiles\ExcelImport 下的文件名</summary>
        public string RealName { get; set; }

        /// <summary>Excel 第一行为标题</summary>
        public bool ExcleWithTitle { get; set; }

        /// <summary>判断客户重复的栏位</summary>
        public List<RepeatItem> ListRepeatItem { get { return listRepeatItem; } }

        /// <summary>重复的客户是否仍导入 (YESORNO：1 是，0 否)</summary>
        public int ImportRepeated { get; set; }

        /// <summary>重复的比对方式 (MATCH_MODE_CD：1 任一栏位相同，2 全部栏位相同)</summary>
        public int MatchMode { get; set; }

        /// <summary>客户的业务联系人 (员工编号)，未选时为 null</summary>
        public string Owner { get; set; }

        /// <summary>业务联系人的关系 (CER_REL_CD)</summary>
        public int CER_REL_CD { get; set; }

        /// <summary>连续出错达此笔数时中止导入，0 不中止</summary>
        public int ErrorCount { get; set; }

        /// <summary>导入模块 (Import_Module.IM_MODULE_ID)</summary>
        public int IM_MODULE_ID { get; set; }
    }
}
