namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 ImportModule (可导入的模块 Import_Module)
    /// </summary>
    public class ImportModule
    {
        /// <summary>模块编号</summary>
        public int IM_MODULE_ID { get; set; }

        /// <summary>模块名称 (如 CUST)</summary>
        public string IM_MODULE_NAME { get; set; }
    }
}
